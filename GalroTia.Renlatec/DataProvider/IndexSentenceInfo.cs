/*
 * Holds one sentence's text with its own id and the id and path of its document.
 */
using System;

namespace GalroTia.Renlatec.DataProvider
{
    public class IndexSentenceInfo
    {   
        public Int32 DocumentId = 0;
        public Int32 SentenceId = 0;
        public string Text = string.Empty;
        public string DocumentPath = string.Empty;
    }
}
