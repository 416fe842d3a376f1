namespace GalroTia.Renlatec.NamedEntityRecognition
{
    /// <summary>
    /// Represents the named entity as a named entity of UNKNOWN type.
    /// </summary>
    public sealed class Word
    {
        /// <summary>
        /// Holds a native word pointer without owning or releasing it.
        /// </summary>
        internal unsafe Word(NsSemSDK.INERWord* w)
        {
            word = w;
        }
		
		private unsafe NsSemSDK.INERWord* word;
    }
}
