// Stand-in for the SDK's Firebird category driver ("FBCategoryDriver"): the project database, a
// project's categories and model documents in its own database file, and the categorizer that
// compares a document's words with those of each category's model documents. Files are read as
// plain text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace NsSemSDK
{
    public unsafe struct IProjectManager
    {
        private IntPtr handle;
        private Table T { get { return (Table)GCHandle.FromIntPtr(handle).Target; } }

        /// <summary>
        /// Opens the project database file, made empty when absent. The stand-in has only the file driver.
        /// </summary>
        public static int Open(string driverName, string file, out IProjectManager* manager)
        {
            Table table = new Table(file);
            int result = table.Load();
            manager = result == 0 ? Sem.New<IProjectManager>(table) : null;
            return result;
        }

        /// <summary>
        /// Rows of id, name, path.
        /// </summary>
        public string[][] GetProjects() { return T.Of("P"); }

        public int AddProject(string name, string path, out int id)
        {
            Table t = T;
            id = t.NextId("P");
            t.Rows.Add(new[] { "P", id.ToString(), name, path });
            return t.Save();
        }

        /// <summary>
        /// Removes the project and its category database file.
        /// </summary>
        public int RemoveProject(int id)
        {
            Table t = T;
            string[] row = t.Find("P", id);
            if (row == null) return Sem.Fail(Sem.NotFound, "No project " + id + ".");
            t.Rows.Remove(row);
            int result = t.Save();
            return result != 0 ? result : Sem.Io(() => File.Delete(ICategoryManager.FileOf(row[3], id)));
        }
    }

    internal sealed class CategoryDb
    {
        internal Table Table;
        internal HashSet<string> Stop;
    }

    public unsafe struct ICategoryManager
    {
        private IntPtr handle;
        private CategoryDb D { get { return (CategoryDb)GCHandle.FromIntPtr(handle).Target; } }

        internal static string FileOf(string folder, int projectId) { return Path.Combine(Sem.Local(folder), "project" + projectId + ".fdb"); }

        private static int NoCategory(int id) { return Sem.Fail(Sem.NotFound, "No category " + id + "."); }

        /// <summary>
        /// Opens the category database of a project, made empty when absent; words are taken with the indexer database.
        /// </summary>
        public static int Open(IIndexerDB* indexerDB, string folder, int projectId, out ICategoryManager* manager)
        {
            CategoryDb db = new CategoryDb { Table = new Table(FileOf(folder, projectId)), Stop = (HashSet<string>)Sem.Target(indexerDB) };
            int result = db.Table.Load();
            manager = result == 0 ? Sem.New<ICategoryManager>(db) : null;
            return result;
        }

        /// <summary>
        /// Rows of id, name, description, special info.
        /// </summary>
        public string[][] GetCategories() { return D.Table.Of("C"); }

        public int AddCategory(string name, string description, string info, out int id)
        {
            Table t = D.Table;
            id = t.NextId("C");
            t.Rows.Add(new[] { "C", id.ToString(), name, description, info });
            return t.Save();
        }

        public int UpdateCategory(int id, string name, string description, string info)
        {
            Table t = D.Table;
            string[] row = t.Find("C", id);
            if (row == null) return NoCategory(id);
            row[2] = name; row[3] = description; row[4] = info;
            return t.Save();
        }

        /// <summary>
        /// Removes the category with its model documents.
        /// </summary>
        public int RemoveCategory(int id)
        {
            Table t = D.Table;
            if (t.Find("C", id) == null) return NoCategory(id);
            string key = id.ToString();
            t.Rows.RemoveAll(r => r[0] == "C" && r[1] == key || r[0] == "D" && r[2] == key);
            return t.Save();
        }

        /// <summary>
        /// Rows of id, category, path, special info, then the words as word:count.
        /// </summary>
        public int GetDocuments(int categoryId, out string[][] rows)
        {
            string key = categoryId.ToString();
            rows = D.Table.Of("D", r => r[2] == key);
            return D.Table.Find("C", categoryId) == null ? NoCategory(categoryId) : 0;
        }

        /// <summary>
        /// Reads the file at path and keeps its words as a model document of the category.
        /// </summary>
        public int AddDocument(int categoryId, string path, string info, out int id)
        {
            CategoryDb d = D;
            id = 0;
            if (d.Table.Find("C", categoryId) == null) return NoCategory(categoryId);
            string text = null;
            int result = Sem.Io(() => text = File.ReadAllText(Sem.Local(path)));
            if (result != 0) return result;
            id = d.Table.NextId("D");
            d.Table.Rows.Add(new[] { "D", id.ToString(), categoryId.ToString(), path, info }
                .Concat(Sem.Words(text, d.Stop).Select(w => w.Key + ":" + w.Value)).ToArray());
            return d.Table.Save();
        }

        public int RemoveDocument(int id, int categoryId)
        {
            Table t = D.Table;
            string[] row = t.Find("D", id);
            if (row == null || row[2] != categoryId.ToString()) return NoDocument(id, categoryId);
            t.Rows.Remove(row);
            return t.Save();
        }

        public int MoveDocument(int id, int categoryId, int newCategoryId)
        {
            Table t = D.Table;
            string[] row = t.Find("D", id);
            if (row == null || row[2] != categoryId.ToString()) return NoDocument(id, categoryId);
            if (t.Find("C", newCategoryId) == null) return NoCategory(newCategoryId);
            row[2] = newCategoryId.ToString();
            return t.Save();
        }

        private static int NoDocument(int id, int categoryId) { return Sem.Fail(Sem.NotFound, "No model document " + id + " in category " + categoryId + "."); }
    }

    internal sealed class Categorizing
    {
        internal CategoryDb Db;
        internal HashSet<string> Stop;
        internal int Proximity, Similar;

        // Word weights: BySimilarExp (0) saturates as 1 - e^-n, BySimilarOccurs (1) counts every occurrence.
        private Dictionary<string, double> Weigh(IEnumerable<KeyValuePair<string, int>> words)
        {
            return words.ToDictionary(w => w.Key, w => Similar == 0 ? 1 - Math.Exp(-w.Value) : w.Value);
        }

        private static double Cosine(Dictionary<string, double> a, Dictionary<string, double> b)
        {
            double dot = a.Where(w => b.ContainsKey(w.Key)).Sum(w => w.Value * b[w.Key]);
            return dot == 0 ? 0 : dot / Math.Sqrt(a.Values.Sum(v => v * v) * b.Values.Sum(v => v * v));
        }

        // Proximity to every category, closest first: 0 where the text shares no word with its model documents
        // (a category without any shares nothing). OneToAll (0) takes the model documents as one, OneToMax (1)
        // the closest, OneToMean (2) their mean, Combined (3) the mean of these.
        internal List<KeyValuePair<int, double>> Categorize(string text)
        {
            Dictionary<string, double> doc = Weigh(Sem.Words(text, Stop));
            List<KeyValuePair<int, double>> result = new List<KeyValuePair<int, double>>();
            foreach (string[] category in Db.Table.Of("C"))
            {
                List<Dictionary<string, int>> models = Db.Table.Of("D", r => r[2] == category[0])
                    .Select(r => r.Skip(4).Select(w => w.Split(':')).ToDictionary(w => w[0], w => int.Parse(w[1]))).ToList();
                List<double> each = models.Select(m => Cosine(doc, Weigh(m))).DefaultIfEmpty(0).ToList();
                double all = Cosine(doc, Weigh(models.SelectMany(m => m).GroupBy(w => w.Key).ToDictionary(g => g.Key, g => g.Sum(w => w.Value))));
                double[] by = { all, each.Max(), each.Average() };
                double proximity = Proximity < 3 ? by[Proximity] : by.Average();
                result.Add(new KeyValuePair<int, double>(int.Parse(category[0]), proximity));
            }
            return result.OrderByDescending(p => p.Value).ToList();
        }
    }

    public unsafe struct ICategorizer
    {
        private IntPtr handle;
        private Categorizing C { get { return (Categorizing)GCHandle.FromIntPtr(handle).Target; } }

        public static ICategorizer* Create(IIndexerDB* indexerDB, ICategoryManager* categoryDB)
        {
            return Sem.New<ICategorizer>(new Categorizing { Db = (CategoryDb)Sem.Target(categoryDB), Stop = (HashSet<string>)Sem.Target(indexerDB) });
        }

        /// <summary>
        /// proximity: OneToAll, OneToMax, OneToMean, Combined; similar: BySimilarExp, BySimilarOccurs (as numbered there).
        /// </summary>
        public void SetAlgorithm(int proximity, int similar)
        {
            C.Proximity = proximity;
            C.Similar = similar;
        }

        /// <summary>
        /// Categorizes the text, or the file at path when text is null.
        /// </summary>
        public void Categorize(byte[] text, string path, out int[] ids, out double[] proximities)
        {
            List<KeyValuePair<int, double>> result = C.Categorize(text == null ? File.ReadAllText(Sem.Local(path)) : Encoding.UTF8.GetString(text));
            ids = result.Select(p => p.Key).ToArray();
            proximities = result.Select(p => p.Value).ToArray();
        }
    }

    /// <summary>
    /// The native indexer; the built wrapper only releases it.
    /// </summary>
    public struct IIndexer
    {
        private IntPtr handle;
    }
}
