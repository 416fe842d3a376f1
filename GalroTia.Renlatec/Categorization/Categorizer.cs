using System;
using System.Collections;
using NsSemSDK;

namespace GalroTia.Renlatec.Categorization
{
    /// <summary>
    ///		Provides methods for Categorization documents process
    /// </summary>
    public sealed partial class Categorizer : IDisposable
    {
        #region Fields

        private unsafe ICategorizer* categorizer;
        #endregion

        /// <summary>
        /// Categorizes into the categories of categoryDB, taking words with the linguistic database.
        /// </summary>
        public unsafe Categorizer(LinguisticDatabase linguisticDatabase, ICategoryDB categoryDB)
        {
            this.categorizer = ICategorizer.Create((IIndexerDB*)linguisticDatabase.GetIndexerDB(),
                (ICategoryManager*)categoryDB.GetCategoryDB().ToPointer());
        }

        /// <summary>
        /// Categorizes the file at documentPath.
        /// </summary>
        public Queue Categorize(String documentPath)
        {
            return Categorize(null, documentPath);
        }

        /// <summary>
        /// A CategoryProximity for each category that shares words with the document, closest
        /// first. A null buffer means the file at documentPath is read.
        /// </summary>
        public unsafe Queue Categorize(byte[] buffer, String documentPath)
        {
            int[] ids;
            double[] proximities;
            this.categorizer->Categorize(buffer, documentPath, out ids, out proximities);
            Queue result = new Queue();
            for (int i = 0; i < ids.Length; i++)
            {
                result.Enqueue(new CategoryProximity(ids[i], proximities[i]));
            }
            return result;
        }

        public unsafe void SetCategorizingAlgorithm(ProximityAlgorithm proximityAlgorithm, FindSimilarAlgorithm findSimilarAlgorithm)
        {
            this.categorizer->SetAlgorithm((int)proximityAlgorithm, (int)findSimilarAlgorithm);
        }

        private unsafe void Dispose(bool disposing)
        {
            if (this.categorizer != null)
            {
                Sem.Release(this.categorizer);
                this.categorizer = null;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Cleanup has already run here, so finalization is suppressed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
