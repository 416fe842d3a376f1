using System.Collections;

namespace GalroTia.Renlatec.MultiDocumentSummarization
{
    /// <summary>
    /// Represents related concept.
    /// </summary>
    public sealed class RelatedConcept
    {
        /// <summary>
        /// Gets the string, representing text of the RelatedConcept.
        /// </summary>
        public string Text 
        {
            get
            {
                return text;
            }
        }

        /// <summary>
        /// Gets the number, representing freauency of the RelatedConcept.
        /// </summary>
        public double Weight
        {
            get
            {
                return weight;
            }
        }

        /// <summary>
        /// Gets the number, representing quantity of related facts, which contains this
        /// concept.
        /// </summary>
        public int RelatedFactsCount
        {
            // Counts the entries of itemList, which are taken to be related facts; throws if
            // itemList was never assigned.
            get
            {
                return itemList.Count;
            }
        }

        private string text;
        private double weight;
        /// <summary>
        /// This list is what RelatedFactsCount counts.
        /// </summary>
        private ArrayList itemList;
    }
}
