/*
 * A row and column compared by value. == and Equals match when both fields match, and GetHashCode
 * mixes the two so that equal points hash alike. The fields are public, so changing a point
 * already used as a key breaks its lookup.
 */
namespace EduUtils.GameUtil
{
    /// <summary>
    /// A row and a column of a grid; two points are equal when both match.
    /// </summary>
    public class GridPoint
    {
        public int row;
        public int column;

        public GridPoint(int row, int column)
        {
            this.row = row;
            this.column = column;
        }

        public static bool operator ==(GridPoint a, GridPoint b)
        {
            // Same reference, including both null, counts as equal.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null || b is null)
            {
                return false;
            }
            return a.row == b.row && a.column == b.column;
        }

        public static bool operator !=(GridPoint a, GridPoint b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is GridPoint point && this == point;
        }

        public override int GetHashCode()
        {
            // Multiplication binds before XOR, so (1, 2) hashes to 397 ^ 2 = 399; collisions are
            // possible, and Equals decides.
            return row * 397 ^ column;
        }
    }
}
