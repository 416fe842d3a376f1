using System;
using GalroTia.Renlatec.Properties;
using NsSemSDK;

namespace GalroTia.Renlatec.Summarization
{
    /// <summary>
    ///		Provides set of methods for pay with source text
    /// </summary>
    public sealed partial class Summarizer : IDisposable
    {
        #region Fields

        private unsafe ISummarizer* summarizer;
        private SummarizerMode mode;
        #endregion

        /// <summary>
        /// The finalizer is a backstop for when Dispose was never called.
        /// </summary>
        ~Summarizer()
        {
            this.DoDispose();
        }

        /// <summary>
        /// Gets the mode of getting results.
        /// </summary>
        public unsafe SummarizerMode Mode
        {
            get
            {
                // When the native summarizer pointer is null, the stored mode is not returned; an
                // RenlatecException is thrown instead.
                if (this.summarizer == null)
                {
                    throw new RenlatecException("Summarizer object is not initialized correctly.");
                }
                return mode;
            }            
        }
      
        #region Private methods

        /// <summary>
        /// Both branches call DoDispose.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DoDispose();
            }
            else
            {
                DoDispose();
            }
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion		
    }
}
