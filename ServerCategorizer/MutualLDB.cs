/*
 * Shares one LinguisticDatabase among callers through a process-wide singleton with a client
 * count. GetInstance returns the single MutualLDB. GetLDB opens the database on first use, after
 * pointing License at a file under the database path, and counts every caller. Release lowers the
 * count and disposes the database when it reaches zero, so each GetLDB should be matched by one
 * Release.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using GalroTia.Renlatec;

namespace ServerCategorizer
{
    class MutualLDB
    {
        private static MutualLDB instance;
        private static readonly Object synchronizationInstance = new Object();
        private readonly Object synchronization = new Object();
        private LinguisticDatabase linguisticDatabase;
        /// <summary>
        /// Number of GetLDB calls not yet matched by Release, guarded by synchronization.
        /// </summary>
        private int countClients;

        public string pathLdb { get; private set; }
        public string pathPlugins { get; private set; }

        delegate void FunctionDll(FunctionDotNet val);
        delegate void FunctionDotNet([MarshalAs(UnmanagedType.LPWStr)]string val);

        private MutualLDB(){}

        internal static MutualLDB GetInstance()
        {
            // The lock ensures concurrent first calls create only one instance.
            lock (synchronizationInstance)
            {
                if (instance == null)
                {
                    instance = new MutualLDB();
                }
            }
            return instance;
        }

        internal LinguisticDatabase GetLDB()
        {
            lock (synchronization)
            {
                if (linguisticDatabase == null)
                {
                    // Paths are read only when the database is opened, so later changes apply only
                    // after a full release and reopen.
                    pathLdb = gl.pathLdb;
                    pathPlugins = gl.pathPlugins;
                    try{
                        License.SetPath(pathLdb + @"\ISDK_License.xml");
                        linguisticDatabase = new LinguisticDatabase(pathLdb, pathPlugins, LinguisticDatabases.Preformatting | LinguisticDatabases.Indexing);
                    }
                    catch (Exception err)
                    {
                        throw err;
                    }
                }
                // Counted on every call, including the one that opened the database.
                countClients++;
            }
            return linguisticDatabase;
        }

        internal void Release()
        {
            lock (synchronization)
            {
                if ((--countClients) <= 0)
                {
                    try{
                        linguisticDatabase.Dispose();
                    }
                    catch (System.Exception)
                    {
                    }
                    // Cleared so the next GetLDB opens a fresh database.
                    linguisticDatabase = null;
                }
            }
        }

        
    }
}
