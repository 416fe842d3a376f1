/*
 * Appends text lines to log files whose names end in the run-wide suffix from FileNaming, with
 * LogCommon.PrepareMessage adding the time and memory prefix. Error text goes to one file in the
 * current working directory, while WriteLog keeps one file per process name in a Logs folder
 * beside the assembly. Every I/O failure is swallowed, so logging never throws to callers.
 */
using System;
using System.IO;
using System.Reflection;
using GalroTia.Indexing.Common.Helpers;


namespace GalroTia.Indexing.Common.Logging
{
    public static class FileLog
    {
        private static readonly object _syncRoot = new object();

        public static void WriteException(Exception ex)
        {
            WriteError(ex.ToString());
        }

        public static void WriteError(string msg)
        {
            lock (_syncRoot)
            {
                try
                {
                    // The path is relative, so this file lands in the current working directory
                    // rather than the Logs folder.
                    using (TextWriter tw = new StreamWriter("Errors_" + FileNaming.UniquePrefix + ".txt", true))
                    {
                        tw.WriteLine();
                        tw.WriteLine("Error date" + DateTime.Now);
                        tw.WriteLine(LogCommon.PrepareMessage(string.Empty, string.Empty, msg));
                        tw.WriteLine(msg);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Takes the folder of the assembly's first module and appends Logs, joined with a
        /// backslash.
        /// </summary>
        private static string GetDirectoryModule()
        {
            Module module = Assembly.GetExecutingAssembly().GetModules()[0];
            string fullyQualifiedName = module.FullyQualifiedName;
            return Path.GetDirectoryName(fullyQualifiedName)+"\\Logs";
        }

        public static void WriteLog(string functionName, string processName, string message)
        {
            try
            {
                string dirPath = GetDirectoryModule();
                // Creating the folder first keeps StreamWriter from failing on a missing
                // directory.
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                // One file per process name per run; the lock WriteError takes lets concurrent
                // writers to the same file take turns.
                lock (_syncRoot)
                using (TextWriter tw = new StreamWriter(dirPath + "\\" + "LOG_" + processName + "_" + FileNaming.UniquePrefix + ".txt", true))
                {
                    tw.WriteLine(LogCommon.PrepareMessage(functionName, processName, message));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An empty function name makes PrepareMessage leave out the bracketed function part.
        /// </summary>
        public static void WriteLog(string processName, string message)
        {
            WriteLog(string.Empty, processName, message);
        }

    }
}
