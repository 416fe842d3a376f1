/*
 * Holds a native comparator pointer. Disposal goes through DoDispose however it is triggered.
 */
namespace GalroTia.Renlatec.Comparison
{
    using System;
    using GalroTia.Renlatec.Properties;
    using NsSemSDK;

    /// <summary>
    ///		Provides methods for comparison documents with Semantic algorithms 
    /// </summary>
    public sealed partial class Comparator : IDisposable
    {
        #region Fields

        private unsafe IComparator* comparator;

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Suppressing finalization after cleanup keeps the garbage collector from repeating the
        /// work.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private methods

        protected void Dispose(bool disposing)
        {
            // Both branches call DoDispose, so explicit disposal and any finalizer path do the
            // same work.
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
    }
}
