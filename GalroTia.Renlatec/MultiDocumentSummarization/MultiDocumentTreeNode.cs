namespace GalroTia.Renlatec.MultiDocumentSummarization
{
    /// <summary>
    /// Represents a node of multi-document abstract.
    /// </summary>
    internal sealed class MultiDocumentTreeNode : IMultiDocumentTreeNode
    {
        /// <summary>
        /// Adapts a native multi-document summary node to IMultiDocumentTreeNode; the pointer is
        /// not owned.
        /// </summary>
        internal unsafe MultiDocumentTreeNode(NsSemSDK.IMDSumTreeNode* treeNode)
        {
            this.treeNode = treeNode;
        }


        private unsafe NsSemSDK.IMDSumTreeNode* treeNode;
    }
}
