/*
 * Wraps a serialized MultiDimensionalArray as a grid of cells. Rows may differ in length, so each
 * bound check reads the length of the row it is testing. Every has and get method first finds the
 * cell with a row-major linear scan, so each call costs a pass over the grid. A cell not in the
 * grid makes that scan return null, and the methods then throw on it. The get methods check no
 * bounds, so callers test the matching has method first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// The grid of cells the scene gives: rows outer, columns inner, row 0 at the top.
    /// Cells are found by their place in the array.
    /// </summary>
    public class GridRepGenereic<T, TArray> : MonoBehaviour, IEnumerable<T> where TArray : MultiDimensionalArray<T>
    {
        public TArray grid;

        /// <summary>
        /// A row index outside 0 to Length - 1 throws.
        /// </summary>
        public MultiDimensionalArray<T>.Row this[int row]
        {
            get { return grid.rows[row]; }
        }

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int Length
        {
            get { return grid.rows.Length; }
        }

        /// <summary>
        /// Row and column of the cell, or null when it is not in the grid.
        /// </summary>
        public GridPoint getPositionOfDirectChild(T cell)
        {
            // The first match in row-major order wins, so a cell placed twice always resolves to
            // its topmost, then leftmost, place.
            for (int row = 0; row < Length; row++)
            {
                for (int column = 0; column < this[row].Length; column++)
                {
                    // object.Equals also lets a null cell match a null entry.
                    if (object.Equals(this[row][column], cell))
                    {
                        return new GridPoint(row, column);
                    }
                }
            }
            return null;
        }

        public bool hasToRight(T cell)
        {
            GridPoint p = getPositionOfDirectChild(cell);
            // Reads the cell's own row length, since rows may differ in length.
            return p.column + 1 < this[p.row].Length;
        }

        public T getToRight(T cell)
        {
            GridPoint p = getPositionOfDirectChild(cell);
            // Reads the next column without a check; at the last column it throws.
            return this[p.row][p.column + 1];
        }

        public bool hasToLeft(T cell)
        {
            return getPositionOfDirectChild(cell).column > 0;
        }

        public T getToLeft(T cell)
        {
            GridPoint p = getPositionOfDirectChild(cell);
            return this[p.row][p.column - 1];
        }

        public bool hasAbove(T cell)
        {
            return getPositionOfDirectChild(cell).row > 0;
        }

        public T getAbove(T cell)
        {
            GridPoint p = getPositionOfDirectChild(cell);
            return this[p.row - 1][p.column];
        }

        public bool hasBelow(T cell)
        {
            return getPositionOfDirectChild(cell).row + 1 < Length;
        }

        public T getBelow(T cell)
        {
            GridPoint p = getPositionOfDirectChild(cell);
            return this[p.row + 1][p.column];
        }

        /// <summary>
        /// The points beside point inside the grid, never point itself; diagonals adds the four
        /// corners.
        /// </summary>
        public GridPoint[] getNeighbors(GridPoint point, bool diagonals)
        {
            List<GridPoint> neighbors = new List<GridPoint>();
            for (int dRow = -1; dRow <= 1; dRow++)
            {
                for (int dColumn = -1; dColumn <= 1; dColumn++)
                {
                    // Skips the centre, and without diagonals also skips the four corners; for (0,
                    // 0) in a 3x3 grid this yields (0, 1) and (1, 0), and with diagonals also (1,
                    // 1).
                    if ((dRow == 0 && dColumn == 0) || (!diagonals && dRow != 0 && dColumn != 0))
                    {
                        continue;
                    }
                    int row = point.row + dRow;
                    int column = point.column + dColumn;
                    // Checks the column against the neighbour row's own length, so a shorter row
                    // drops points that lie past its end.
                    if (row >= 0 && row < Length && column >= 0 && column < this[row].Length)
                    {
                        neighbors.Add(new GridPoint(row, column));
                    }
                }
            }
            return neighbors.ToArray();
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int row = 0; row < Length; row++)
            {
                for (int column = 0; column < this[row].Length; column++)
                {
                    // Yields lazily in row-major order, row 0 first.
                    yield return this[row][column];
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
