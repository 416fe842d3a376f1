// Stand-in for the SDK's linguistic databases and preformatting: the preformatting database (topics
// and their words, from Topics/topics_config.txt in the linguistic database folder), the indexer
// database (stop words, from Indexer/stopwords.txt there), the preformator that weighs a document's
// topics, and the topic configuration reader (CSemTopicConfig). Documents are read as plain text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace NsSemSDK
{
    public unsafe struct IPrefDB
    {
        private IntPtr handle;

        public static IPrefDB* Create(string pathLdb)
        {
            return Sem.New<IPrefDB>(Sem.Topics(Path.Combine(Sem.Local(pathLdb), "Topics", "topics_config.txt")));
        }
    }

    public unsafe struct IIndexerDB
    {
        private IntPtr handle;

        public static IIndexerDB* Create(string pathLdb)
        {
            string stop = File.ReadAllText(Path.Combine(Sem.Local(pathLdb), "Indexer", "stopwords.txt"));
            return Sem.New<IIndexerDB>(new HashSet<string>(stop.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
        }
    }

    public unsafe struct IPreformator
    {
        private IntPtr handle;

        // The preformator owns the documents it made.
        private sealed class State
        {
            internal List<KeyValuePair<string, string[]>> Topics;
            internal List<IntPtr> Documents = new List<IntPtr>();
        }

        public static IPreformator* Create(IPrefDB* prefDB)
        {
            return Sem.New<IPreformator>(new State { Topics = (List<KeyValuePair<string, string[]>>)Sem.Target(prefDB) });
        }

        /// <summary>
        /// Reads the document and, unless skipped, weighs each topic as the share of its words that
        /// are words of the topic; topics it has none of are left out, the heaviest come first.
        /// </summary>
        public IPrefDocument* Process(string path, bool skipTopics)
        {
            State s = (State)GCHandle.FromIntPtr(handle).Target;
            Dictionary<string, int> words = Sem.Words(File.ReadAllText(Sem.Local(path)), new string[0]);
            double total = words.Values.Sum();
            List<KeyValuePair<string, double>> topics = skipTopics ? new List<KeyValuePair<string, double>>() : s.Topics
                .Select(t => new KeyValuePair<string, double>(t.Key, t.Value.Sum(w => words.TryGetValue(w, out int n) ? n : 0) / total))
                .Where(t => t.Value > 0).OrderByDescending(t => t.Value).ToList();
            IPrefDocument* document = Sem.New<IPrefDocument>(topics);
            s.Documents.Add((IntPtr)document);
            return document;
        }

        public static void Release(IPreformator* preformator)
        {
            foreach (IntPtr document in ((State)Sem.Target(preformator)).Documents) Sem.Release((void*)document);
            Sem.Release(preformator);
        }
    }

    public unsafe struct IPrefDocument
    {
        private IntPtr handle;
        private List<KeyValuePair<string, double>> Topics { get { return (List<KeyValuePair<string, double>>)GCHandle.FromIntPtr(handle).Target; } }

        public int GetTopicsCount() { return Topics.Count; }

        public string GetTopic(int index, out double weight)
        {
            weight = Topics[index].Value;
            return Topics[index].Key;
        }
    }

    public unsafe struct CSemTopicConfig
    {
        private IntPtr handle;
        private List<KeyValuePair<string, string[]>> Topics { get { return (List<KeyValuePair<string, string[]>>)GCHandle.FromIntPtr(handle).Target; } }

        /// <summary>
        /// Reads a topics file; 0 is success.
        /// </summary>
        public static int Load(string file, out CSemTopicConfig* config)
        {
            List<KeyValuePair<string, string[]>> topics = null;
            int result = Sem.Io(() => topics = Sem.Topics(file));
            config = result == 0 ? Sem.New<CSemTopicConfig>(topics) : null;
            return result;
        }

        public uint Count { get { return (uint)Topics.Count; } }

        public string GetTopic(uint id) { return Topics[(int)id].Key; }
    }

    // Types of LinguisticDatabase fields for parts that are not built; nothing makes them here.
    public struct ILanguageRecognizerLDB { }
    public struct IQueryLDB { }
    public struct IDestructible { }
    public struct INERDB { }
    public struct ISumDB { }
    public struct IClustyDB { }
    public struct INLBDB { }
    public struct IQueryCmpDB { }
    public struct ISentimentDB { }
}
