using System;
using NsSemSDK;

namespace GalroTia.Renlatec.Summarization
{
    /// <summary>
    ///	This class encapsulate summarizer result.
    ///	It allows obtain different data about summary and manage it
    /// </summary>
    public sealed partial class Summary: IDisposable
    {
        #region Constructors

        /// <summary>
        ///		To create object Summary
        /// </summary>
        /// <param name="summary">Defines summary source object, which is created from ISummarizer object</param>
        internal unsafe Summary(ISummary* summary)
        {
            // The native summary produced by the summarizer is stored as given, with no null
            // check.
            this.summary = summary;
        }

        #endregion

        #region Fields

        private unsafe ISummary* summary;
        #endregion
        #region Internal methods

        /// <summary>
        /// This returns the same native pointer this wrapper holds, so it is shared and not copied.
        /// </summary>
        internal unsafe ISummary* GetNativeSummary()
        {
            return summary;
        }
        #endregion
        #region IDisposable Members

        #region Destructors

        /// <summary>
        /// The finalizer is a backstop that releases the native summary when Dispose was never
        /// called.
        /// </summary>
        ~Summary()
        {
            this.DoDispose();
        }

        #endregion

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

        /// <summary>
        /// SuppressFinalize keeps DoDispose from running a second time in the finalizer.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion		
    }
}
