using System.Windows.Forms;
using IComparer = System.Collections.IComparer;

namespace ClientCategorizer.Helpers
{
    /// <summary>
    /// Wrapper class used to provide sort of ListView's subItems
    /// </summary>
    public class SortWrapper
    {
        /// <summary>
        /// SortWrapper constructor
        /// </summary>
        /// <param name="Item">ListView item</param>
        /// <param name="iColumn">Column to be sorted</param>
        public SortWrapper(ListViewItem Item, int iColumn)
        {
            sortItem = Item;
            sortColumn = iColumn;
        }

        public string Text
        {
            get { return sortItem.SubItems[sortColumn].Text; }
        }

        /// <summary>
        /// SortComparer sorts SortWrapper contents.
        /// </summary>
        public class SortComparer : IComparer
        {
            bool ascending;

            /// <summary>
            /// Constructor for SortComparer
            /// </summary>
            /// <param name="asc">Ascending or Descending sort</param>
            public SortComparer(bool asc)
            {
                ascending = asc;
            }
            /// <summary>
            /// Compares the chosen column's text as strings, so numbers sort as text, e.g. "10"
            /// before "9". Both arguments must be SortWrapper; a null argument or an out-of-range
            /// column throws.
            /// </summary>
            public int Compare(object x, object y)
            {
                var wx = (SortWrapper)x;
                var wy = (SortWrapper)y;

                var sx = wx.sortItem.SubItems[wx.sortColumn].Text;
                var sy = wy.sortItem.SubItems[wy.sortColumn].Text;

                // Negating the result reverses the order for descending sorts.
                return sx.CompareTo(sy) * (ascending ? 1 : -1);

            }
        }
        internal ListViewItem sortItem;
        internal int sortColumn;
    };

}
