using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace Zenvodor.Controls
{
    /// <summary>
    /// Orders nodes by one field, ascending or descending. Ties are broken on the other fields in
    /// index order, using the same direction.
    /// </summary>
    public class NodeComparer : IComparer<Node>
    {
        #region Fields

        readonly int field;
        readonly SortOrder order = SortOrder.Ascending;

        #endregion

        public NodeComparer(SortOrder order, int field)
        {
            this.order = order;
            this.field = field;
        }



        /// <summary>
        /// Compares two nodes.
        /// </summary>
        /// <param name="x">The first node.</param>
        /// <param name="y">The second node.</param>
        /// <returns>Returns an integer indicating the sort order of the 
        /// nodes.</returns>
        public int Compare(Node x, Node y)
        {
            // Nulls sort first in both orders, because this check runs before the direction is
            // applied.
            if (x == null)
            {
                if (y == null) return 0;
                return -1;
            }
            else if (y == null)
                return 1;

            int result; // result of node comparison

            // Descending swaps the operands instead of negating the result.
            if (order == SortOrder.Ascending)
                result = x.CompareTo(y, field);
            else
                result = y.CompareTo(x, field);
            if (result != 0)
                return result;

            // Tie-break fields are counted from x. When y runs out first, x sorts after y in
            // either order. When x runs out first with all fields equal, x sorts before y.
            for (int i = 0; i < x.Fields; ++i)
            {
                //
                // The sort field is equal; compare the remaining fields.
                //
                if (i != field)
                {
                    //
                    // The opposite node has no more fields; wins by default.
                    //
                    if (i >= y.Fields) return 1;

                    if (order == SortOrder.Ascending)
                        result = x.CompareTo(y, i);
                    else
                        result = y.CompareTo(x, i);
                    if (result != 0) break;
                }
            }

            // Return comparison result.
            if (result == 0 && x.Fields < y.Fields) return -1;
            return result;
        }
    }
}
