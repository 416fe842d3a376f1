/*
 * Holds sentiment analysis settings, native sentiment and ontology database pointers, and an
 * ontology table for each instance beside a table shared by all instances. The two boolean options
 * are plain flags stored and read through properties. Disposal, whether explicit or by the
 * finalizer, calls DoDispose, which has an empty body, so no native pointer is released here.
 */
using System;
using NsSemSDK;


namespace GalroTia.Renlatec.SentimentAnalysis
{
    public sealed class SentimentAnalyzer: IDisposable
    {
        public const string ClassifierOther = "Other";

        #region Class members

        /// <summary>
        /// The field is static, so one lock object serves every instance. It sits beside the static
        /// _ontologiesCache.
        /// </summary>
        private static object _cacheLock = new object();

        #endregion

        #region Fields

        private bool _ignoreNonEnglish;
        private bool _filterRelations;

        private unsafe ISentimentDB* _db;
        private unsafe ISentimentOntologyDB* _ontologyDb;

        private readonly System.Collections.Hashtable _ontologies;

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Obtains or sets whether to ignore non-english words
        /// </summary>
        public bool IgnoreNonEnglish
        {
            get
            {
                return _ignoreNonEnglish;
            }
            set
            {
                _ignoreNonEnglish = value;
            }
        }

        /// <summary>
        /// Obtains or sets whether to filter relations with equal argument
        /// </summary>
        public bool FilterRelations
        {
            get
            {
                return _filterRelations;
            }
            set
            {
                _filterRelations = value;
            }
        }

        #endregion

        #region Private methods

        private void DoDispose()
        {

        }

        ~SentimentAnalyzer()
        {
            this.DoDispose();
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

        #region Class members

        /// <summary>
        /// This table is static and shared by every SentimentAnalyzer, unlike the per-instance
        /// _ontologies.
        /// </summary>
        private static System.Collections.Hashtable _ontologiesCache = new System.Collections.Hashtable();

        #endregion
    }
}
