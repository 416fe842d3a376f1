/*
 * Wraps a native named-entity pointer, stored as given by assembly-internal code.
 */
namespace GalroTia.Renlatec.NamedEntityRecognition
{
    public sealed class NamedEntity
    {
        internal unsafe NamedEntity(NsSemSDK.INEREntity* entity)
        {
            namedEntity = entity;
        }


        private unsafe NsSemSDK.INEREntity* namedEntity;
    }
}
