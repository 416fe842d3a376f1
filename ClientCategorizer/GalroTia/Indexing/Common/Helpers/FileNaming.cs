/*
 * Computes one timestamp string the first time it is read and returns that same value afterwards,
 * so every log file a run creates shares one suffix.
 */
using System;

namespace GalroTia.Indexing.Common.Helpers
{
    public static class FileNaming
    {
        private static readonly object _syncRoot = new object();
        private static string uniquePrefix = null;
        public static string UniquePrefix
        {
            get
            {
                if (uniquePrefix == null)
                {
                    lock (_syncRoot)
                    {
                        if (uniquePrefix == null)
                        {
                            // Colons become hyphens so the value can sit in a file name.
                            uniquePrefix = String.Format("{0:s}", DateTime.Now).Replace(":", "-");
                        }
                    }
                }
                return uniquePrefix;
            }

        }
    }
}
