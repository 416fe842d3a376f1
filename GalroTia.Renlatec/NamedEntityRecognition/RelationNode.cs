/*
 * Wraps a native named-entity relation node pointer, stored as given by assembly-internal code.
 */
namespace GalroTia.Renlatec.NamedEntityRecognition
{
    public sealed class RelationNode
    {
        internal unsafe RelationNode(NsSemSDK.INERRelationNode* node)
        {
            relationNode = node;
        }


        private unsafe NsSemSDK.INERRelationNode* relationNode;
    }
}
