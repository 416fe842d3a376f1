/*
 * Wraps a native multi-document summary-tree pointer in the multi-document tree interface, storing
 * it as given.
 */
namespace GalroTia.Renlatec.MultiDocumentSummarization
{
    internal sealed class MultiDocumentTree : IMultiDocumentTree
    {
        internal unsafe MultiDocumentTree(NsSemSDK.IMDSumTree* tree)
        {
            this.tree = tree;
        }
        

        private unsafe NsSemSDK.IMDSumTree* tree;
    }
}
