using GalroTia.Renlatec.Summarization;

namespace GalroTia.Renlatec.MultiDocumentSummarization
{
    /// <summary>
    /// Represents a part of a multi-document summary from some source document.
    /// </summary>
    public class MultiDocumentPhraseLocation : PhraseLocation
    {
        /// <summary>
        /// Gets or sets the number, representing the document ID.
        /// </summary>
        public int DocumentID
        {
            get
            {
                return iDocumentID;
            }
            set
            {
                // The value is not checked against the set of known documents.
                iDocumentID = value;
            }
        }


        private int iDocumentID;
    }
}
