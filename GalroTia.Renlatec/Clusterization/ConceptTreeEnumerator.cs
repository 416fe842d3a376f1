namespace GalroTia.Renlatec.Clusterization
{
    using global::System;
    using global::System.Collections.Generic;
    using NsSemSDK;

    /// <summary>
    /// Represents an enumerator of a nodes into concept tree
    /// </summary>
    public sealed partial class ConceptTreeEnumerator : IDisposable
    {
        #region Fields
        private unsafe NsSemSDK.IRelTree.IIt* treeIterator;
        private int treeSize;
        private ConceptTree conceptTree; // referrence on tree, because the treeIterator depends on conceptTree
        #endregion

        #region Construction
        /// <summary>
        /// The iterator points into the tree, so the tree is held here to keep it reachable for as
        /// long as this enumerator lives.
        /// </summary>
        internal unsafe ConceptTreeEnumerator(ConceptTree tree, IRelTree.IIt* iterator, int size)
        {
            // This stores the last valid position, not the count. A size of 5 gives 4, and a size
            // of 0 gives -1.
            this.treeSize = size - 1;
            this.conceptTree = tree;
            this.treeIterator = iterator;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
