/*
 * Owns a native indexer pointer and releases it once, whether through Dispose or the finalizer.
 */
using System;
using NsSemSDK;

namespace GalroTia.Renlatec.Indexing
{
    /// <summary>	
    ///		Provides a set of functions to maintain the index process.
    /// </summary>
    public sealed partial class Indexer : IDisposable
    {
        ~Indexer()
        {
            this.DoDispose();
        }


        #region Fields
        private unsafe IIndexer* indexer;
        #endregion

        #region private methods

        private unsafe void DoDispose()
        {
            // Because the pointer is nulled after release, a second call finds null and does
            // nothing, so the native indexer is never released twice.
            if (this.indexer != null)
            {
                Sem.Release(this.indexer);
                this.indexer = null;
            }
        }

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
            // Without this call the finalizer would still run later, though DoDispose would then
            // find the pointer already null.
            GC.SuppressFinalize(this);
        }
    }
    #endregion	
}
