using System;

using GalroTia.Renlatec.Indexing;
using GalroTia;
using NsSemSDK;

namespace GalroTia.Renlatec.DataProvider
{
    public partial class IndexManager : GalroTia.Renlatec.Indexing.IIndex
    {
        private unsafe IIndexManager* index;

        private Indexer indexer;        
        /// <summary>
        /// Wraps the same native address in an IntPtr, so callers share this instance's native
        /// index.
        /// </summary>
        public unsafe virtual IntPtr GetIndex()
        {
            unsafe { return new IntPtr(index); }
        }
        /// <summary>
        /// The finalizer calls DoDispose directly. Dispose suppresses finalization, so after
        /// Dispose only that path runs.
        /// </summary>
        ~IndexManager()
        {
            unsafe
            {
                DoDispose();
            }
        }

         ///  <summary>
         ///      Please use Dispose(bool disposing) as it cleans 
         ///      up all resources used by this instance
         ///      including managed ones.
         ///  </summary>
         protected virtual void Dispose(bool disposing)
         {
             // Both branches run the same DoDispose. It must tolerate repeat calls because Dispose
             // can be invoked twice.
             if (disposing)
             {
                 DoDispose();
             }
             else
             {
                 DoDispose();
             }
         }

        /// <summary>
        ///     Please do NOT override this method as it suppresses
        ///     resource clean-up of any derived classes.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            
            /// Since Dispose(bool disposing) has done the clean-up
            // This call is to let the GC know that it does not have 
            /// to call the object's finalizer.
            GC.SuppressFinalize(this);
        }}
}
