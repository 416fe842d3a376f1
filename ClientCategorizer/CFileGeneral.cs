/*
 * Keeps a file's path and its file name, taken from the path with Path.GetFileName.
 * CFileViewResults links that file to a ListView item and tracks two groups: the one set by
 * SetGroup and the one it is in now. Call SetGroup first and MoveToGroup later, so that
 * InOriginalGroup can report whether the item has been moved.
 */
using System.IO;
using System.Windows.Forms;

namespace ClientCategorizer
{
    public class CFileGeneral
    {
        public string Name { get; set; }
        private string path;
        public CFileGeneral(string path_)
        {
            this.path = path_;
            this.Name = System.IO.Path.GetFileName(path_);
        }

        public string Path
        {
            get
            {
                return this.path;
            }
        }
    }

    public class CFileViewResults : CFileGeneral
    {
        private ListViewItem itemListView;
        private ListViewGroup groupOriginal;
        private ListViewGroup groupCurrent;

        public CFileViewResults(string path, ListViewItem itemListView_)
            : base(path)
        {
            this.itemListView = itemListView_;
        }

        /// <summary>
        /// The path is read from the item's ToolTipText, so the item must already hold the full
        /// path there.
        /// </summary>
        public CFileViewResults(ListViewItem itemListView_)
            : base(itemListView_.ToolTipText)
        {
            this.itemListView = itemListView_;
        }

        public ListViewItem ItemListView
        {
            get
            {
                return this.itemListView;
            }

        }

        /// <summary>
        /// Compares group references. Before any SetGroup both groups are null, so this returns
        /// true.
        /// </summary>
        public bool InOriginalGroup
        {
            get
            {
                return this.groupOriginal == this.groupCurrent;
            }
        }

        /// <summary>
        /// Sets both the original and the current group, which resets the baseline that later moves
        /// are checked against.
        /// </summary>
        public void SetGroup(ListViewGroup group)
        {
            this.groupOriginal = group;
            this.groupCurrent = group;
            this.itemListView.Group = group;
        }

        /// <summary>
        /// Leaves the original group unchanged. Moving back to that group makes InOriginalGroup
        /// true again.
        /// </summary>
        public void MoveToGroup(ListViewGroup group)
        {
            this.groupCurrent = group;
            this.itemListView.Group = group;
        }
    }
}
