namespace GalroTia.Renlatec.Categorization
{
    /// <summary>
    /// How the similarities of a document to a category's model documents make the category's proximity.
    /// </summary>
    public enum ProximityAlgorithm
    {
        OneToAll,
        OneToMax,
        OneToMean,
        Combined
    }

    /// <summary>
    /// How the shared words are weighed: saturating with their occurrences, or by every occurrence.
    /// </summary>
    public enum FindSimilarAlgorithm
    {
        BySimilarExp,
        BySimilarOccurs
    }
}
