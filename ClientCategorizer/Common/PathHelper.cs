using System.Linq;

namespace Common
{
    public static class PathHelper
    {
        /// <summary>
        /// Characters Windows does not allow in a file or folder name (project and category
        /// names become folder names); control characters count too.
        /// </summary>
        internal static bool IsBadPathChar(char c)
        {
            return c < ' ' || "\\/:*?\"<>|".IndexOf(c) >= 0;
        }

        public static string TrimBadPathChars(string name)
        {
            return new string(name.Where(c => !IsBadPathChar(c)).ToArray());
        }
    }
}
