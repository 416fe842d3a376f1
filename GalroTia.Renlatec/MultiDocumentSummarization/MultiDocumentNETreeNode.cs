namespace GalroTia.Renlatec.MultiDocumentSummarization
{
    /// <summary>
    /// Represents a node of multi-document abstract.
    /// </summary>
    internal sealed class MultiDocumentNETreeNode : IMultiDocumentTreeNode
    {
        /// <summary>
        /// Adapts a native ISumTreeNode to the same node interface as MultiDocumentTreeNode.
        /// </summary>
        internal unsafe MultiDocumentNETreeNode(NsSemSDK.ISumTreeNode* treeNode)
        {
            this.treeNode = treeNode;
        }


        private unsafe NsSemSDK.ISumTreeNode* treeNode;
    }
}
