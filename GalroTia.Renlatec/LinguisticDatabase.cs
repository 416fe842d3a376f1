/*
 * Loads selected parts of a native linguistic database and hands their raw pointers to the
 * processors that need them. For example, Categorizer passes the result of GetIndexerDB to
 * ICategorizer.Create. The constructor creates only the parts whose flags are set in databases,
 * and pointers it does not create stay null, so their getters return null. The instance releases
 * what it creates in DoDispose, which runs from Dispose or the finalizer. After disposal the
 * pointers handed out no longer refer to live databases.
 */
namespace GalroTia.Renlatec
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using NsSemSDK;

    /// <summary> 
    ///   Represents a linguistic database.
    ///   Use this object when you are going to work with linguistic processes.
    /// </summary>
    public sealed partial class LinguisticDatabase : IDisposable
    {
        #region Fields
        private string linguisticDatabasePath;
        private string plgnsPath;
        private unsafe ILanguageRecognizerLDB* m_piLanguageRecognizerLDB;
        private bool m_bOwnLanguageRecognizerLDB;
        private unsafe IPrefDB* m_piPrefDB;
        /// <summary>
        /// The constructor sets this field and m_piPrefDB to the same new pointer. DoDispose
        /// releases the preformatting database through this field, not through m_piPrefDB.
        /// </summary>
        private unsafe IPrefDB* m_piCreatedPrefDB;
        private unsafe IIndexerDB* m_indexerDB;
        private unsafe IQueryLDB* m_queryDB;
        private unsafe IDestructible* m_spellCheckerDB;
        private unsafe INERDB* m_pNERDB;
        private unsafe ISumDB* m_summarizerDB;
        private unsafe IClustyDB* m_clusterizerDB;
        private unsafe INLBDB* m_pNL2BoolDB;
        private unsafe IQueryCmpDB* m_pQueryCmpDB;
        private unsafe ISentimentDB* m_pSentimentDB;
        #endregion

        /// <summary>
        /// Loads the parts of the linguistic database at pathLdb that databases names.
        /// </summary>
        public unsafe LinguisticDatabase(string pathLdb, string pathPlugins, LinguisticDatabases databases)
        {
            this.linguisticDatabasePath = pathLdb;
            this.plgnsPath = pathPlugins;
            // databases is a flag set. Preformatting | Indexing creates both databases, while
            // Indexing alone leaves both preformatting fields null.
            if ((databases & LinguisticDatabases.Preformatting) != 0)
                this.m_piPrefDB = this.m_piCreatedPrefDB = IPrefDB.Create(pathLdb);
            if ((databases & LinguisticDatabases.Indexing) != 0)
                this.m_indexerDB = IIndexerDB.Create(pathLdb);
        }

        /// <summary>
        /// If Dispose was never called, the finalizer releases the native databases.
        /// </summary>
        ~LinguisticDatabase()
        {
            this.DoDispose();
        }

        /// <summary>
        /// Gets the linguistic database path
        /// </summary>
        public string LinguisticDatabasePath { get { return this.linguisticDatabasePath; } }
        /// <summary>
        /// Gets the plugins path
        /// </summary>
        public string PluginsPath { get { return this.plgnsPath; } }

        #region Private methods

        internal unsafe ILanguageRecognizerLDB* GetLanguageRecognizerDB()
        {
            return this.m_piLanguageRecognizerLDB;
        }

        internal unsafe IPrefDB* GetPrefDB()
        {
            return this.m_piPrefDB;
        }

        /// <summary>
        /// The return type is void* rather than IIndexerDB*, and Categorizer casts it back to
        /// IIndexerDB* before use. This instance still releases the pointer in DoDispose.
        /// </summary>
        internal unsafe void* GetIndexerDB()
        {
            return this.m_indexerDB;
        }

        internal unsafe IQueryLDB* GetQueryProcessorDB()
        {
            return this.m_queryDB;
        }

        internal unsafe IDestructible* GetSpellCheckerDB()
        {
            return this.m_spellCheckerDB;
        }

        internal unsafe ISumDB* GetSummarizerDB()
        {
            return this.m_summarizerDB;
        }

        internal unsafe IClustyDB* GetClusterizerDB()
        {
            return this.m_clusterizerDB;
        }

        internal unsafe INLBDB* GetNL2BoolDB()
        {
            return this.m_pNL2BoolDB;
        }

        internal unsafe INERDB* GetNERDB()
        {
            return this.m_pNERDB;
        }

        internal unsafe IQueryCmpDB* GetQueryCmpDB()
        {
            return this.m_pQueryCmpDB;
        }

        internal unsafe ISentimentDB* GetSentimentDB()
        {
            return this.m_pSentimentDB;
        }

        /// <summary>
        /// Both branches call DoDispose, so cleanup is the same whether it comes from Dispose or
        /// from the finalizer.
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

        /// <summary>
        /// Releases the databases this instance loaded; safe to call again.
        /// </summary>
        private unsafe void DoDispose()
        {
            if (this.m_piCreatedPrefDB != null) Sem.Release(this.m_piCreatedPrefDB);
            if (this.m_indexerDB != null) Sem.Release(this.m_indexerDB);
            // Nulling after release lets DoDispose run again, from the finalizer or a second
            // Dispose, without releasing the same pointer twice.
            this.m_piPrefDB = this.m_piCreatedPrefDB = null;
            this.m_indexerDB = null;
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
