/*
 * Wraps a native multi-document summarizer pointer together with the mode it runs in; the mode is
 * readable only while the pointer is set, and every cleanup route, whether EndClass, EndInterface
 * or Dispose, goes through DoDispose.
 */
using System;
using NsSemSDK;
using GalroTia.Renlatec.QuestionAnswering;
using System.Runtime.InteropServices;
using GalroTia.Renlatec.Summarization;

namespace GalroTia.Renlatec.MultiDocumentSummarization
{
	public sealed partial class MultiDocumentSummarizer : IDisposable
	{
		private unsafe IMDSummarizer* summarizer;

        /// <summary>
        /// Kept apart from the native object, so this field holds a value even when summarizer is
        /// null; the Mode getter hides it in that case.
        /// </summary>
        private SummarizerMode mode;


		private void EndClass()
		{
			DoDispose();
		}

		private void EndInterface()
		{
			DoDispose();
		}

        /// <summary>
        /// Throws RenlatecException while the native summarizer pointer is null, so a mode is
        /// reported only for an initialized object.
        /// </summary>
        public unsafe SummarizerMode Mode
        {
            get
            {
                if (this.summarizer != null) return this.mode;
                else throw new RenlatecException("Multi-document summarizer object is not initialized correctly.");
            }
        }

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                 DoDispose();
            }
            else
            {
                DoDispose();
            }
        }

        public void Dispose() 
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
