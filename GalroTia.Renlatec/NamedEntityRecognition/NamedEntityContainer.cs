namespace GalroTia.Renlatec.NamedEntityRecognition
{
    /// <summary>
    /// Represents the container of named entities.
    /// </summary>
    public sealed partial class NamedEntityContainer
    {
        /// <summary>
        /// Wraps a native container; the pointer must stay valid while this object is used.
        /// </summary>
        internal unsafe NamedEntityContainer(NsSemSDK.INEREntityContainer* container)
        {
            namedEntityContainer = container;
        }
		
		/// <summary>
        /// Gets the item that is located at the specified index in the container.
        /// </summary>
        public NamedEntity this[int index]
        {
            get 
            {
                // GetItem is in the other part of this partial class; index handling happens
                // there.
                return GetItem(index);
            }
        }


        private unsafe NsSemSDK.INEREntityContainer* namedEntityContainer;
    }
}
