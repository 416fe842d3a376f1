namespace GalroTia.Renlatec.MultiDocumentSummarization
{
    /// <summary>
    /// Represents related fact.
    /// </summary>
    public sealed class RelatedFact
    {
        /// <summary>
        /// Copy constructor that copies all four fields; text is the same string reference.
        /// </summary>
        internal RelatedFact(RelatedFact fact)
        {
            this.text = fact.text;
            this.weight = fact.weight;
            this.rank = fact.rank;
            this.documentID = fact.documentID;
        }

        /// <summary>
        /// Gets the string, representing text of the RelatedFact.
        /// </summary>
        public string Text 
        {
            // The fields are set only by the copy constructor, so a fact cannot change after
            // construction.
            get
            {
                return text;
            }
        }

        /// <summary>
        /// Gets the number, representing weight of related fact.
        /// </summary>
        public double Weight
        {
            get
            {
                return weight;
            }
        }

        /// <summary>
        /// Gets the number, representing rank of the RelatedFact.
        /// </summary>
        public int Rank
        {
            get
            {
                return rank;
            }
        }

        /// <summary>
        ///  Gets the number, representing identifier of the document, 
        ///  which contains this RelatedFact.
        /// </summary>
        public int DocumentID
        {
            // Refers to the source document of this fact in the multi-document set.
            get
            {
                return documentID;
            }
        }

        /// <summary>
        /// There is no public constructor, so instances are made only inside this assembly.
        /// </summary>
        private string text;
        private double weight;
        private int rank;
        private int documentID;
    }
}
