using System;

using NsSemSDK;


namespace GalroTia.Renlatec.DataProvider
{
    public partial class ProjectManager : IDisposable
    {

        /// <summary>
        /// Native project store, released only through DoDispose.
        /// </summary>
        private unsafe IProjectManager* projectManager;
        /// <summary>
        /// The finalizer calls DoDispose directly. Dispose suppresses finalization, so after
        /// Dispose only that path runs.
        /// </summary>
        ~ProjectManager()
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
             // Both branches run the same DoDispose, which must tolerate repeated Dispose calls.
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
        }
   }
}
