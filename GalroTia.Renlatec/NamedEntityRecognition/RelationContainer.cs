namespace GalroTia.Renlatec.NamedEntityRecognition
{
    public sealed partial class RelationContainer
    {
        /// <summary>
        /// Wraps a native relation container; the pointer must outlive this object.
        /// </summary>
        internal unsafe RelationContainer(NsSemSDK.INERRelationContainer* container)
        {
            relationContainer = container;
        }

        /// <summary>
        /// Gets the item that is located at the specified index in the container.
        /// </summary>
        public RelationNode this[int index]
        {
            get 
            {
                // Bounds checking is left to GetItem in the other part of this partial class.
                return GetItem(index);
            }
        }


        private unsafe NsSemSDK.INERRelationContainer* relationContainer;
    }
}
