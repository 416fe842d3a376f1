/*
 * Wraps a WinForms TreeNodeCollection so that a single CountNodesChanged event reports changes in
 * node count, both in this collection and, through the CountChanged events of TreeNodeEff
 * children, in their subtrees. The adding methods subscribe a node before inserting it, and the
 * removal methods unsubscribe it before removing it. Each of these raises the event after the
 * underlying collection has changed, so handlers see the new Count. The remaining members pass
 * straight through to the wrapped collection.
 */
using System;
using System.Windows.Forms;

namespace ClientCategorizer
{
    internal class TreeViewCollection
    {
        private System.Windows.Forms.TreeNodeCollection colNodes;

        public event System.EventHandler CountNodesChanged;

        internal TreeViewCollection(System.Windows.Forms.TreeNodeCollection coll)
        {
            colNodes = coll;
        }

        private void RaiseCountNodesChanged()
        {
            if (CountNodesChanged != null)
                CountNodesChanged(this, new System.EventArgs());
        }

        private void OnChildCountChanged(object sender, System.EventArgs e)
        {
            RaiseCountNodesChanged();
        }

        // A node that leaves the collection reports to it no more.
        private void Unsubscribe(TreeNode node)
        {
            // Plain TreeNodes and null, which the key indexer returns for an unknown key, fall
            // through here; detaching with a new delegate works because delegates compare equal by
            // target and method.
            TreeNodeEff nodeEff = node as TreeNodeEff;
            if (nodeEff != null)
                nodeEff.CountChanged -= new EventHandler(OnChildCountChanged);
        }

        #region ICollection Members

        public int Count
        {
            get { return colNodes.Count; }
        }

        public bool IsReadOnly
        {
            get { return colNodes.IsReadOnly; }
        }

        #endregion

        #region IList Members
        public virtual System.Windows.Forms.TreeNode this[int index]
        {
            get { return colNodes[index]; }
            // Replacing a node this way neither subscribes it nor raises CountNodesChanged.
            set { colNodes[index] = value; }
        }

        public virtual System.Windows.Forms.TreeNode this[string key]
        {
            get { return colNodes[key]; }
        }

        #endregion

        public virtual TreeNodeEff Add(string text)
        {
            TreeNodeEff node = new TreeNodeEff(text);
            // Subscribing before the insert lets changes in the new node's subtree reach this
            // collection's listeners.
            node.CountChanged += new EventHandler(OnChildCountChanged);
            colNodes.Add(node);
            RaiseCountNodesChanged();
            return node;
        }

        public virtual int Add(TreeNodeEff node)
        {
            node.CountChanged += new EventHandler(OnChildCountChanged);
            int i = colNodes.Add(node);
            RaiseCountNodesChanged();
            return i;
        }

        public virtual void Clear()
        {
            // Handlers are detached while the nodes can still be enumerated; after Clear they
            // could no longer be reached.
            foreach (TreeNode node in colNodes)
                Unsubscribe(node);
            colNodes.Clear();
            // Clear raises the event even when the collection was already empty.
            RaiseCountNodesChanged();
        }

        public bool Contains(TreeNode node)
        {
            return colNodes.Contains(node);
        }

        public virtual bool ContainsKey(string key)
        {
            return colNodes.ContainsKey(key);
        }

        public void CopyTo(Array dest, int index)
        {
            colNodes.CopyTo(dest, index);
        }

        public TreeNode[] Find(string key, bool searchAllChildren)
        {
            return colNodes.Find(key, searchAllChildren);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return colNodes.GetEnumerator();
        }

        public int IndexOf(TreeNode node)
        {
            return colNodes.IndexOf(node);
        }

        public virtual int IndexOfKey(string key)
        {
            return colNodes.IndexOfKey(key);
        }

        public void Remove(TreeNode node)
        {
            Unsubscribe(node);
            colNodes.Remove(node);
            RaiseCountNodesChanged();
        }

        public virtual void RemoveAt(int index)
        {
            // An index out of range fails at this lookup, before anything is removed or raised.
            Unsubscribe(colNodes[index]);
            colNodes.RemoveAt(index);
            RaiseCountNodesChanged();
        }
        public virtual void RemoveByKey(string key)
        {
            Unsubscribe(colNodes[key]);
            colNodes.RemoveByKey(key);
            RaiseCountNodesChanged();
        }
    }
}
