/*
 * Wraps a native named-entity cluster node pointer, stored as given by assembly-internal code.
 */
namespace GalroTia.Renlatec.NamedEntityRecognition
{
    public sealed class ClusterNode
    {
        internal unsafe ClusterNode(NsSemSDK.INERClusterNode* node)
        {
            clusterNode = node;
        }


        private unsafe NsSemSDK.INERClusterNode* clusterNode;
    }
}
