using System;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// Tree node whose children sit in a TreeViewCollection, so count changes of the children are
    /// raised as CountChanged.
    /// </summary>
    internal class TreeNodeEff : TreeNode
    {
        private TreeViewCollection colNodes;

        public event EventHandler CountChanged;

        public TreeNodeEff(string text) : base(text)
        {
            colNodes = new TreeViewCollection(base.Nodes);
            colNodes.CountNodesChanged += (sender, e) => { if (CountChanged != null) CountChanged(this, e); };
        }

        public new TreeViewCollection Nodes
        {
            get { return colNodes; }
        }

        public new TreeNodeEff Parent
        {
            get { return base.Parent as TreeNodeEff; }
        }
    }

    /// <summary>
    /// Drag data of a model document node dragged inside the category tree.
    /// </summary>
    internal class CDataDragTree
    {
        internal CDataDragTree(ServerInterface.IModelDoc docModel_, TreeNodeEff node_)
        {
            docModel = docModel_;
            node = node_;
        }

        internal ServerInterface.IModelDoc docModel { get; private set; }
        internal TreeNodeEff node { get; private set; }
    }
}
