/*
 * Shows categories as top-level tree nodes and their model documents as child nodes, and lets a
 * document be dragged onto another category. Each node's Tag holds its CCategory or IModelDoc, and
 * every lookup finds nodes by the ident in that Tag. During a drag, OnDragOver selects the node
 * under the pointer, and OnDragDrop reads that selection to pick the target category and sends the
 * change to gl.server. OnDragDrop moves no node itself; nodes move through methods such as
 * ModelDocChangeCategory. Nodes is replaced by a TreeViewCollection wrapper whose count changes
 * surface as CountChanged, and AfterSelect surfaces as SelectionChanged.
 */
namespace ClientCategorizer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using ClientCategorizer.Commands;
    using Common;

    internal class TreeViewEff : TreeView, ITreeCategory
    {
        /// <summary>
        /// Keys into listIcons; each node uses the same key for ImageKey and SelectedImageKey, so
        /// its icon stays the same when selected.
        /// </summary>
        private const string iconCategory = "iconCategory";
        private const string iconModelDoc = "iconModelDoc";

        /// <summary>
        /// Raised from AfterSelect, and with a null node when a removal leaves the tree empty.
        /// </summary>
        public event EventHandler SelectionChanged;
        /// <summary>
        /// Raised when the wrapped node collection reports CountNodesChanged.
        /// </summary>
        public event EventHandler CountChanged;

        //----------------------------------------------------------------
        #region Fields
        private Cursor _Cursor;
        private ImageList listIcons;
        #endregion

        //----------------------------------------------------------------
        #region Contructor

        public TreeViewEff()
        {
            listIcons = new ImageList();
            ImageList = listIcons;
            listIcons.Images.Add(iconCategory, Properties.Resources.category2);
            listIcons.Images.Add(iconModelDoc, Properties.Resources.documentModel1);

            // impliment interface "ITreeCategory"
            InitializeITreeCategory();
        }
        #endregion

        //-------------------------------------------------------------
        #region Events

        protected override void OnDragDrop(DragEventArgs e)
        {
            // Only tree-to-tree drags are handled here; other data, such as CDataDragList, goes
            // only to base.OnDragDrop, which raises the DragDrop event. The early returns below
            // skip the base call.
            if (e.Data.GetDataPresent(typeof(CDataDragTree)))
            {
                CCategory categoryDest;
                // The target is the category selected by OnDragOver, or the parent of a selected
                // document node.
                if (!GetCategorySelectedPlus(out categoryDest))
                {
                    return;
                }
                CDataDragTree oDocModel = e.Data.GetData(typeof(CDataDragTree)) as CDataDragTree;
                if (oDocModel == null)
                {
                    gl.Assert(false);
                    return;
                }
                ServerInterface.IModelDoc docModel = oDocModel.docModel;
                // Dropping onto the document's own category does nothing.
                if (docModel.idCategory == categoryDest.ident)
                {
                    return;
                }
                // Only the server is asked to move the document; no node is moved here.
                gl.server.DocModelChangeCategory(docModel, categoryDest.ident);
            }
            base.OnDragDrop(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // set node for drop
            TreeNodeEff node;
            // Drag coordinates are in screen space, so they are converted before the hit test.
            // Selecting the hovered node is what makes it the drop target; over empty space the
            // previous selection stays.
            Point p = PointToClient(new Point(e.X, e.Y));
            node = GetNodeAt(p.X, p.Y);
            if (node == null)
            {
                return;
            }
            SelectedNode = node;
            Focus();
        }
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // No drag starts while the server is disconnected, matching OnDragEnter, which refuses
            // drops then.
            if (!gl.server.IsConnected)
            {
                return;
            }
            base.OnItemDrag(e);
            TreeNodeEff node = e.Item as TreeNodeEff;
            if (node == null)
            {
                return;
            }
            // Only document nodes can be dragged; category nodes carry a CCategory and stop here.
            ServerInterface.IModelDoc docModel = node.Tag as ServerInterface.IModelDoc;
            if (docModel == null)
            {
                return;
            }
            CDataDragTree oDragData = new CDataDragTree(docModel, node);
            // Kept for OnGiveFeedback, which shows the node text as the cursor during the drag.
            // The last drag's cursor goes first.
            if (_Cursor != null)
            {
                _Cursor.Dispose();
            }
            _Cursor = CursorCreate(node.Text);
            // DoDragDrop returns only when the drag ends.
            DoDragDrop(oDragData, DragDropEffects.Move);
            
        }
        protected override void OnDragEnter(DragEventArgs e)
        {
            if (!gl.server.IsConnected)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Tree documents are moved, list items are copied, and anything else is left to the
            // base class.
            if (e.Data.GetDataPresent(typeof(CDataDragTree)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent(typeof(CDataDragList)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                base.OnDragEnter(e);
            }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs eventArg)
        {
            base.OnGiveFeedback(eventArg);
            if (_Cursor == null)
            {
                return;
            }
            // When no drop is allowed, the default cursors stay, so the user sees the no-drop
            // cursor instead of the node text.
            if (eventArg.Effect == DragDropEffects.None)
            {
                return;
            }
            eventArg.UseDefaultCursors = false;
            Cursor.Current = _Cursor;
        }

        #endregion

        //-------------------------------------------------------------
        #region Cursor
        private Cursor CursorCreate(string nameFile)
        {
            // Measures the text on a throwaway 1x1 bitmap, then draws it in black on a bitmap
            // rounded up to whole pixels. Example: text measuring 52.3 by 13.8 gives a 53 by 14
            // image.
            SizeF size;
            using (Bitmap b = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    size = g.MeasureString(nameFile, DefaultFont);
                }
            }
            int width = (int)Math.Ceiling(size.Width);
            int height = (int)Math.Ceiling(size.Height);
            Bitmap b2 = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b2))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                g.DrawString(nameFile, DefaultFont, Brushes.Black, 0, 0);
            }
            Cursor cursor = gl.CreateCursor(b2, 0, 0);
            b2.Dispose();
            return cursor;
        }
        #endregion

        //-------------------------------------------------------------
        #region Methods

        internal void DeleteSelectedNode()
        {
            Nodes.Remove(SelectedNode);
            // When the tree becomes empty, listeners are told there is no selection.
            if (Nodes.Count <= 0)
            {
                RaiseSelectionChanged(this, new TreeViewEventArgs(null));
            }
        }


        /// <summary>
        /// Renames and re-tooltips the selected category node from category, which must be the same
        /// instance as the node's Tag; Tag is an object, so the comparison is by reference. A
        /// mismatch or a non-category selection is flagged with gl.Assert(false) and returns false.
        /// </summary>
        internal bool UpdateCategorySelected(CCategory category)
        {
            if (SelectedNode == null)
            {
                gl.Assert(false);
                return false;
            }
            if (SelectedNode.Level != 0)
            {
                gl.Assert(false);
                return false;
            }
            if (SelectedNode.Tag != category)
            {
                gl.Assert(false);
                return false;
            }
            SelectedNode.Text = category.name;
            SelectedNode.ToolTipText = category.description;
            // The node is held across Sort and reselected, so the renamed category stays selected
            // at its new position.
            TreeNodeEff node = SelectedNode;
            Sort();
            SelectedNode = node;
            return true;
        }

        internal bool GetCategorySelectedPlus(out CCategory category)
        {
            category = null;
            if (SelectedNode == null)
            {
                gl.Assert(false);
                return false;
            }
            // A document node's parent is its category, so this works at either level; an
            // unexpected Tag yields false.
            TreeNodeEff nodeCategory = (SelectedNode.Level == 0) ? SelectedNode : SelectedNode.Parent;
            category = nodeCategory.Tag as CCategory;
            if (category == null)
            {
                gl.Assert(false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike GetCategorySelectedPlus, this fails when a document node is selected.
        /// </summary>
        internal bool GetCategorySelected(out CCategory category)
        {
            category = null;
            if (SelectedNode == null)
            {
                gl.Assert(false);
                return false;
            }
            if (SelectedNode.Level != 0)
            {
                gl.Assert(false);
                return false;
            }
            CCategory cat = SelectedNode.Tag as CCategory;
            if (cat == null)
            {
                gl.Assert(false);
                return false;
            }
            category = cat;
            return true;
        }

        /// <summary>
        /// Succeeds only for a level-1 node whose Tag is an IModelDoc; on failure docModel stays
        /// null.
        /// </summary>
        internal bool GetModelDocSelected(out ServerInterface.IModelDoc docModel)
        {
            docModel = null;
            if (SelectedNode == null)
            {
                gl.Assert(false);
                return false;
            }
            if (SelectedNode.Level != 1)
            {
                gl.Assert(false);
                return false;
            }
            docModel = SelectedNode.Tag as ServerInterface.IModelDoc;
            if (docModel == null)
            {
                gl.Assert(false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// docModel.idCategory must already hold the new category and idCategoryPrev the old one.
        /// Example: moving document 7 from category 2 to 5 passes idCategoryPrev = 2 with
        /// docModel.idCategory = 5; the node for 7 is taken from under category 2 and appended to
        /// category 5. A missing old category is asserted, while a missing document node or new
        /// category returns silently.
        /// </summary>
        internal void ModelDocChangeCategory(ServerInterface.IModelDoc docModel, int idCategoryPrev)
        {
            TreeNodeEff nodeCategoryPrev;
            if (!GetCategoryNodeByID(idCategoryPrev, out nodeCategoryPrev))
            {
                gl.Assert(false);
                return;
            }
            TreeNodeEff nodeCategory, nodeDocModel;
            if (!GetModelDocNodeByID(nodeCategoryPrev, docModel.ident, out nodeDocModel))
            {
                return;
            }
            if (!GetCategoryNodeByID(docModel.idCategory, out nodeCategory))
            {
                return;
            }
            nodeCategoryPrev.Nodes.Remove(nodeDocModel);
            nodeCategory.Nodes.Add(nodeDocModel);
        }

        /// <summary>
        /// Looks for the document under the category in docModel.idCategory; if it is not there,
        /// nothing changes.
        /// </summary>
        internal void ModelDocDelete(ServerInterface.IModelDoc docModel)
        {
            TreeNodeEff nodeCategory;
            if (!GetCategoryNodeByID(docModel.idCategory, out nodeCategory))
            {
                gl.Assert(false);
                return;
            }
            ModelDocDelInner(nodeCategory, docModel);
        }

        /// <summary>
        /// Appends a node under the category in docModel.idCategory; nothing is re-sorted here.
        /// </summary>
        internal void ModelDocAdd(ServerInterface.IModelDoc docModel)
        {
            TreeNodeEff nodeCategory;
            if (!GetCategoryNodeByID(docModel.idCategory, out nodeCategory))
            {
                gl.Assert(false);
                return;
            }
            ModelDocAddInner(nodeCategory, docModel);
        }

        /// <summary>
        /// Replaces every document node of one category with nodes for the documents in coll.
        /// </summary>
        internal void ModelDocAdd(int idCategory, IEnumerable<ServerInterface.IModelDoc> coll)
        {
            TreeNodeEff nodeCategory;
            bool isExpanded = false;
            if (!GetCategoryNodeByID(idCategory, out nodeCategory))
            {
                gl.Assert(false);
                return;
            }
            // Clearing the children loses the expanded state, so it is remembered here and
            // restored after refilling.
            if (nodeCategory.IsExpanded)
            {
                isExpanded = true;
            }
            nodeCategory.Nodes.Clear();
            foreach (ServerInterface.IModelDoc docModel in coll)
            {
                ModelDocAddInner(nodeCategory, docModel);
            }
            if (isExpanded)
            {
                nodeCategory.Expand();
            }
        }

        internal void Clear()
        {
            // BeginUpdate and EndUpdate suppress repainting while the nodes are removed.
            BeginUpdate();
            Nodes.Clear();
            EndUpdate();
        }

        /// <summary>
        /// Rebuilds the whole tree, each category with its documents, and sorts once at the end
        /// instead of once per category. A null list leaves the tree empty, and EndUpdate is called
        /// on both paths so drawing resumes.
        /// </summary>
        internal void Initialize(List<CCategory> colCategory)
        {
            BeginUpdate();
            Nodes.Clear();
            if (colCategory == null)
            {
                EndUpdate();
                return;
            }
            foreach (CCategory category in colCategory)
            {
                CategoryAddInner(category);
            }
            Sort();
            EndUpdate();
        }

        /// <summary>
        /// Adds an empty category node and re-sorts; unlike CategoryAddInner, it does not load the
        /// category's documents.
        /// </summary>
        internal void CategoryAdd(CCategory category)
        {
            TreeNodeEff node = new TreeNodeEff(category.name);
            node.Tag = category;
            node.ToolTipText = category.description;
            node.ImageKey = iconCategory;
            node.SelectedImageKey = iconCategory;
            Nodes.Add(node);
            Sort();
        }

        /// <summary>
        /// Returns whether the removed category's node held model documents.
        /// </summary>
        internal bool CategoryDelete(CCategory category)
        {
            // A category not in the tree also returns false, the same as one with no documents.
            TreeNodeEff node;
            if (!GetCategoryNodeByID(category.ident, out node))
            {
                return false;
            }
            Nodes.Remove(node);
            if (Nodes.Count <= 0)
            {
                RaiseSelectionChanged(this, new TreeViewEventArgs(null));
            }
            // The removed node keeps its children, so their count still tells whether it held
            // documents.
            return node.Nodes.Count > 0;
        }

        /// <summary>
        /// Does not sort; callers such as Initialize sort after adding all categories.
        /// </summary>
        protected TreeNodeEff CategoryAddInner(CCategory category)
        {
            TreeNodeEff nodeParent = Nodes.Add(category.name);
            nodeParent.Tag = category;
            nodeParent.ToolTipText = category.description;
            nodeParent.ImageKey = iconCategory;
            nodeParent.SelectedImageKey = iconCategory;
            List<ServerInterface.IModelDoc> coll =  category.GetColModelDoc();
            foreach (ServerInterface.IModelDoc docModel in coll)
            {
                ModelDocAddInner(nodeParent, docModel);
            }
            return nodeParent;
        }

        /// <summary>
        /// Linear search of the top-level nodes by category ident; the first match wins, and a node
        /// without a CCategory Tag is asserted and skipped.
        /// </summary>
        protected bool GetCategoryNodeByID(int idCategory, out TreeNodeEff node_)
        {
            foreach (TreeNodeEff node in Nodes)
            {
                CCategory category = node.Tag as CCategory;
                if (category == null)
                {
                    gl.Assert(false);
                    continue;
                }
                if (category.ident == idCategory)
                {
                    node_ = node;
                    return true;
                }
            }
            node_ = null;
            return false;
        }

        /// <summary>
        /// The same search one level down, among the document nodes of nodeCategory.
        /// </summary>
        protected bool GetModelDocNodeByID(TreeNodeEff nodeCategory, int idModelDoc, out TreeNodeEff nodeModelDoc)
        {
            foreach (TreeNodeEff node in nodeCategory.Nodes)
            {
                ServerInterface.IModelDoc docModel = node.Tag as ServerInterface.IModelDoc;
                if (docModel == null)
                {
                    gl.Assert(false);
                    continue;
                }
                if (docModel.ident == idModelDoc)
                {
                    nodeModelDoc = node;
                    return true;
                }
            }
            nodeModelDoc = null;
            return false;
        }

        protected void ModelDocDelInner(TreeNodeEff nodeCategory, ServerInterface.IModelDoc docModel)
        {
            TreeNodeEff nodeModelDoc;
            if (!GetModelDocNodeByID(nodeCategory, docModel.ident, out nodeModelDoc))
            {
                return;
            }
            nodeCategory.Nodes.Remove(nodeModelDoc);
        }

        private void ModelDocAddInner(TreeNodeEff nodeParent, ServerInterface.IModelDoc docModel)
        {
            TreeNodeEff child = nodeParent.Nodes.Add(docModel.name);
            child.Tag = docModel;
            child.ToolTipText = docModel.path;
            child.ImageKey = iconModelDoc;
            child.SelectedImageKey = iconModelDoc;
        }
        #endregion

        //-------------------------------------------------------------
        #region interface ITreeCategory (event handler)

        private void InitializeITreeCategory()
        {
            // wire up event handler
            AfterSelect += RaiseSelectionChanged;
            // Nodes returns this wrapper, so it is null until this line runs; the constructor
            // calls this method after setting up the icons.
            colNodes = new TreeViewCollection(base.Nodes);
            colNodes.CountNodesChanged += RaiseCountChanged;
        }
        // ----------------------
        public bool IsCategoryPresent()
        {
            return (Nodes.Count > 0);
        }
        // ----------------------
        public bool IsModelDocPresent()
        {
            // True as soon as any category node has a child.
            foreach (TreeNodeEff node in Nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }


        // ----------------------
        private void RaiseSelectionChanged(object sender, TreeViewEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }

        private void RaiseCountChanged(object sender, EventArgs e)
        {
            if (CountChanged != null)
            {
                CountChanged(sender, e);
            }
        }
        // ----------------------

        public bool IsSelectedNode()
        {
            return !(SelectedNode == null);
        }
        public bool IsSelectedCategory()
        {
            if (SelectedNode == null)
            {
                return false;
            }
            return SelectedNode.Level == 0;
        }
        // -------------------

        public bool IsSelectedModelDoc()
        {
            if (SelectedNode == null)
            {
                return false;
            }
            return SelectedNode.Level == 1;
        }

        #endregion

        //--------------------------------------------------------------
        #region New Properties

        private TreeViewCollection colNodes;
        /// <summary>
        /// Hides TreeView.Nodes with new, so code holding a plain TreeView reference gets the
        /// unwrapped collection and bypasses CountNodesChanged.
        /// </summary>
        public new TreeViewCollection Nodes
        {
            get 
            {
                return colNodes;
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected node is not a TreeNodeEff.
        /// </summary>
        public new TreeNodeEff SelectedNode
        {
            get
            {
                return base.SelectedNode as TreeNodeEff;
            }
            set
            {
                base.SelectedNode = value;
            }
        }
        #endregion

        //--------------------------------------------------------------
        #region New Methods
        public new TreeNodeEff GetNodeAt(int x, int y)
        {
            // Returns null for empty space and for a node that is not a TreeNodeEff.
            return base.GetNodeAt(x, y) as TreeNodeEff;
        }
        #endregion
    }
}
