/*
 * Wraps a native index data provider, hands its address out as an IntPtr through GetIndex, and
 * runs DoDispose from both Dispose and the finalizer.
 */
using System;

namespace GalroTia.Renlatec.Indexing
{
    public partial class Index : IIndex
    {
        ~Index()
        {
            this.DoDispose();
        }

        private unsafe NsSemSDK.IIndexDataProvider* index;

        #region Protected methods

        public virtual unsafe IntPtr GetIndex()
        {
            return new IntPtr(index);
        }

        /// <summary>
        /// The method is virtual, so a derived class can extend cleanup. Both branches call
        /// DoDispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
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
