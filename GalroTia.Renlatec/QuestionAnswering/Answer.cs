/*
 * Holds one answer candidate: relation, sentence and document ids plus a proximity score, all
 * readable and writable through public properties.
 */
namespace GalroTia.Renlatec.QuestionAnswering
{
    /// <summary>
    /// Represents information about answer candidate.
    /// </summary>
    public class Answer
    {
        public int RelationId
        {
            get
            {
                return this.iRelationId;
            }
            set
            {
                this.iRelationId = value;
            }
        }

        public int SentenceId
        {
            get
            {
                return this.iSentenceId;
            }
            set
            {
                this.iSentenceId = value;
            }
        }

        public int DocumentId
        {
            get
            {
                return this.iDocumentId;
            }
            set
            {
                this.iDocumentId = value;
            }
        }

		/// <summary>
		/// Stored exactly as given; no range is enforced on the score.
		/// </summary>
		public double Proximity
		{
			get
            {
                return this.dProximity;
            }
            set
            {
                this.dProximity = value;
            }
		}
		

        /// <summary>
        /// Fills all four fields in one step; only code in the same assembly can call it.
        /// </summary>
        internal Answer(int relationId,
                        int sentenceId,
                        int documentId,
                        double proximity)
        {
            this.iRelationId = relationId;
            this.iSentenceId = sentenceId;
            this.iDocumentId = documentId;
            this.dProximity = proximity;
        }

        /// <summary>
        /// Leaves every id at 0 and Proximity at 0.0, so an id of 0 cannot be told apart from an
        /// unset one until the setters assign values.
        /// </summary>
        internal Answer()
        {
        }

        private int iRelationId;
        private int iSentenceId;
        private int iDocumentId;
        private double dProximity;
    }
}
