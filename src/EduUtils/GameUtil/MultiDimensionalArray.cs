using System;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Rows of cells, which Unity can serialize where it cannot a jagged array. The scene fills
    /// each row.
    /// </summary>
    [Serializable]
    public class MultiDimensionalArray<T>
    {
        public Row[] rows;

        public MultiDimensionalArray(int rows)
        {
            this.rows = new Row[rows];
            for (int i = 0; i < rows; i++)
            {
                this.rows[i] = new Row();
            }
        }

        [Serializable]
        public class Row
        {
            public T[] cells;

            public int Length
            {
                get { return cells.Length; }
            }

            public T this[int column]
            {
                get { return cells[column]; }
            }
        }
    }
}
