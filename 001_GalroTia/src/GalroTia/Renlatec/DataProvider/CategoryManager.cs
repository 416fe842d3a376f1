using System;
using System.Collections;
using System.Collections.Generic;
using GalroTia.Renlatec.Categorization;
using NsSemSDK;

namespace GalroTia.Renlatec.DataProvider
{
    public partial class CategoryManager : ICategoryDB
    {
        private unsafe ICategoryManager* categoryDB;
        private Categorizer categorizer;
        private GalroTia.Renlatec.Indexing.Indexer indexer;

        /// <summary>
        /// Wraps the same native address in an IntPtr, so callers share this instance's native
        /// category database.
        /// </summary>
        public unsafe virtual IntPtr GetGategoryDB()
        {
            unsafe { return new IntPtr(categoryDB); }
        }
        /// <summary>
        /// The finalizer calls DoDispose directly. Dispose suppresses finalization, so after
        /// Dispose only that path runs.
        /// </summary>
        ~CategoryManager()
        {
            unsafe
            {
                DoDispose();
            }
        }

        /// <summary>
        /// Categorizes an in-memory document. The path is passed along with the buffer, not read
        /// from disk here.
        /// </summary>
        public Queue Categorize(byte[] buffer, String documentPath)
        {
            return categorizer.Categorize(buffer, documentPath);
        }
        /// <summary>
        /// Categorizes the document found at documentPath.
        /// </summary>
        public Queue Categorize(String documentPath)
        {
            return categorizer.Categorize(documentPath);
        }
        /// <summary>
        /// Both Categorize overloads use this categorizer, so this affects later calls from either.
        /// </summary>
        public void SetCategorizingAlgorithm(ProximityAlgorithm proximityAlgorithm, FindSimilarAlgorithm findSimilarAlgorithm)
        {
            categorizer.SetCategorizingAlgorithm(proximityAlgorithm, findSimilarAlgorithm);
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
