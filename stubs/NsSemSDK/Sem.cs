// Stand-in for the native SDK's runtime (NsSemSDK): native objects, error codes, licence setup,
// word splitting and the database file its Firebird driver kept. Each NsSemSDK struct is a block
// of unmanaged memory that holds only a GCHandle to the managed object doing the work.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace NsSemSDK
{
    public static unsafe class Sem
    {
        /// <summary>
        /// Result codes: the Firebird driver's I/O and privilege errors, and the stand-in's "no such item".
        /// </summary>
        public const int IoError = 335544344, NoPrivilege = 335544352, NotFound = 1001;

        /// <summary>
        /// Message of the last failed call on this thread.
        /// </summary>
        [ThreadStatic] public static string LastError;

        internal static T* New<T>(object target) where T : unmanaged
        {
            T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
            *(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return p;
        }

        internal static object Target(void* p) { return GCHandle.FromIntPtr(*(IntPtr*)p).Target; }

        /// <summary>
        /// Destroys a native object made by the stand-in.
        /// </summary>
        public static void Release(void* p)
        {
            GCHandle.FromIntPtr(*(IntPtr*)p).Free();
            Marshal.FreeHGlobal((IntPtr)p);
        }

        internal static int Fail(int code, string message) { LastError = message; return code; }

        // File work, with I/O failures turned into the driver's codes.
        internal static int Io(Action action)
        {
            try { action(); return 0; }
            catch (UnauthorizedAccessException e) { return Fail(NoPrivilege, e.Message); }
            catch (IOException e) { return Fail(IoError, e.Message); }
        }

        // The SDK was given Windows paths.
        internal static string Local(string path) { return path.Replace('\\', Path.DirectorySeparatorChar); }

        // Lower-case words of a text with their counts, less the stop words.
        internal static Dictionary<string, int> Words(string text, ICollection<string> stop)
        {
            Dictionary<string, int> words = new Dictionary<string, int>();
            foreach (Match m in Regex.Matches(text.ToLowerInvariant(), @"\w+"))
                if (!stop.Contains(m.Value)) words[m.Value] = words.TryGetValue(m.Value, out int n) ? n + 1 : 1;
            return words;
        }

        // Topics file: one "Name: word word ..." line per topic.
        internal static List<KeyValuePair<string, string[]>> Topics(string file)
        {
            return File.ReadAllLines(Local(file)).Where(l => l.Contains(':')).Select(l => new KeyValuePair<string, string[]>(
                l.Substring(0, l.IndexOf(':')).Trim(), l.Substring(l.IndexOf(':') + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))).ToList();
        }
    }

    /// <summary>
    /// Stand-in for the SDK's licence setup. It has no licensing of its own: it keeps what it is given.
    /// </summary>
    public static class License
    {
        public static string Path, Buffer;
    }

    // The driver's database file: one row per line, fields split by tabs, kind and id first.
    internal sealed class Table
    {
        internal readonly string File;
        internal List<string[]> Rows = new List<string[]>();

        internal Table(string file) { File = Sem.Local(file); }

        internal int Load()
        {
            return Sem.Io(() =>
            {
                if (!System.IO.File.Exists(File)) System.IO.File.WriteAllText(File, "");
                Rows = System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToList();
            });
        }

        internal int Save() { return Sem.Io(() => System.IO.File.WriteAllLines(File, Rows.Select(r => string.Join("\t", r)))); }

        internal string[] Find(string kind, int id) { return Rows.FirstOrDefault(r => r[0] == kind && r[1] == id.ToString()); }

        internal int NextId(string kind) { return Rows.Where(r => r[0] == kind).Select(r => int.Parse(r[1])).DefaultIfEmpty(0).Max() + 1; }

        // Rows of a kind, without the kind field.
        internal string[][] Of(string kind, Func<string[], bool> where = null)
        {
            return Rows.Where(r => r[0] == kind && (where == null || where(r))).Select(r => r.Skip(1).ToArray()).ToArray();
        }
    }
}
