/*
 * Wraps a native summary-tree pointer in the multi-document tree interface, storing the pointer as
 * given.
 */
namespace GalroTia.Renlatec.MultiDocumentSummarization
{
    internal sealed class MultiDocumentNETree : IMultiDocumentTree
    {
        internal unsafe MultiDocumentNETree(NsSemSDK.ISumTree* tree)
        {
            this.tree = tree;
        }
        

        private unsafe NsSemSDK.ISumTree* tree;
    }
}
