/*
 * These tests run against a real server process from the ServerProcess fixture, reached over
 * remoting. Sink is a MarshalByRefObject that the server calls back into: it adds each event to
 * Events under a lock and pulses waiters, so Wait<T> blocks until the n-th event of an exact type
 * arrives. Each test opens its own categorizer through Open, which attaches a sink before
 * ConnectionOpen. Most tests then make a GUID-named project with NewProject and categories with
 * WriteCategories before calling server methods and checking results and events. Names are unique
 * because all tests in the class share one server and database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ServerInterface;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// Receives the server's events over the callback channel and keeps them in order.
    /// </summary>
    public class Sink : MarshalByRefObject
    {
        /// <summary>
        /// Events holds the events in arrival order. Locking the list guards it and also serves as
        /// the monitor that Wait sleeps on.
        /// </summary>
        public readonly List<object> Events = new List<object>();
        /// <summary>When Gate is set up, a categorize event signals Entered and waits on Gate (the worker stays busy).</summary>
        public ManualResetEvent Gate, Entered = new ManualResetEvent(false);

        /// <summary>
        /// A null lease keeps this callback object alive however long a test runs, so the server's
        /// calls into it do not fail.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        /// <summary>
        /// PulseAll wakes every Wait that is blocked on the list.
        /// </summary>
        public void On(EventArgs_Base e) { lock (Events) { Events.Add(e); Monitor.PulseAll(Events); } }

        public void OnCategorize(EventArgs_Base e)
        {
            // Entered is set before blocking, so a test knows the worker has reached an item
            // callback. With Gate null the event is recorded at once; otherwise it is recorded
            // only after Gate opens.
            Entered.Set();
            if (Gate != null) Gate.WaitOne();
            On(e);
        }

        /// <summary>The n-th event of exactly type T.</summary>
        public T Wait<T>(int n = 1)
        {
            // Monitor.Wait releases the lock while sleeping, so On can add events meanwhile.
            lock (Events)
            {
                DateTime end = DateTime.Now.AddSeconds(30);
                while (true)
                {
                    List<T> found = Of<T>();
                    // n counts from 1: Wait<T>(2) returns the second event of type T.
                    if (found.Count >= n) return found[n - 1];
                    // After 30 seconds with fewer than n matches the assertion fails with "no" and
                    // the type name.
                    Assert.True(DateTime.Now < end, "no " + typeof(T).Name);
                    // The 500 ms timeout makes the deadline get checked even when no event pulses
                    // the list.
                    Monitor.Wait(Events, 500);
                }
            }
        }

        public List<T> Of<T>()
        {
            // Only the exact runtime type counts, so Wait<EventArgs_Base> ignores events of
            // derived classes. The result is a copy taken under the lock.
            lock (Events) return Events.Where(e => e.GetType() == typeof(T)).Cast<T>().ToList();
        }

        public void Attach(ICategorizerInterface server)
        {
            // The server calls these handlers through the client channel that GetCategorizer
            // registers.
            server.eventConnection_Open += On;
            server.eventConnection_Close += On;
            // Only the per-item categorize events go through OnCategorize and can be held by Gate;
            // all others are recorded directly.
            server.eventCategorize_ItemCategorized += OnCategorize;
            server.eventCategorize_ItemError += OnCategorize;
            server.eventCategorize_Completed += On;
            server.eventDatabase_Completed += On;
            server.eventDatabase_ErrorItemAdd += On;
            server.eventDatabase_ItemAdded += On;
            server.eventDatabase_ItemDeleted += On;
            server.eventDatabase_ItemMoved += On;
        }
    }

    public class ServerTests : IClassFixture<ServerProcess>, IDisposable
    {
        readonly ServerProcess server;
        /// <summary>
        /// xunit makes a new instance for each test, so each test gets its own folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "ServerTests-" + Guid.NewGuid().ToString("N"));

        public ServerTests(ServerProcess server_) { server = server_; Directory.CreateDirectory(folder); }

        /// <summary>
        /// The folder and everything the test wrote into it are deleted.
        /// </summary>
        public void Dispose() { Directory.Delete(folder, true); }

        string File_(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        ICategorizerInterface2 Open(out Sink sink)
        {
            ICategorizerInterface2 obj = server.GetCategorizer();
            sink = new Sink();
            sink.Attach(obj);
            // The sink is attached before ConnectionOpen so the open event is not missed. The
            // first plain EventArgs_Base must carry no error.
            obj.ConnectionOpen();
            Assert.Null(sink.Wait<EventArgs_Base>().Error);
            return obj;
        }

        IProject2 NewProject(ICategorizerInterface2 obj, TYPE_PROJECT type)
        {
            IProject2 project;
            // The GUID name keeps projects apart on the shared server.
            Assert.True(obj.ProjectWrite("p" + Guid.NewGuid().ToString("N"), type, out project));
            // Opened as read back from the database, so its type is the one parsed from its name.
            project = obj.ReadColProjectEx().Single(p => p.name == project.name);
            Assert.True(obj.ProjectOpen(project));
            return project;
        }

        /// <summary>Writes the categories with one model document each (text), waits for the batch.</summary>
        List<ICategory> WriteCategories(ICategorizerInterface2 obj, Sink sink, params string[] nameAndText)
        {
            List<CategoryInfo> col = new List<CategoryInfo>();
            // nameAndText holds pairs: each even index is a category name and the next item is its
            // text. "sport", "football" gives category sport with the file sport.txt holding
            // "football".
            for (int i = 0; i < nameAndText.Length; i += 2)
            {
                // Each category gets the description "d" and one model document.
                CategoryInfo info = new CategoryInfo(nameAndText[i], "d", "");
                info.ModelDocAdd(new[] { new ModelDocInfo(File_(nameAndText[i] + ".txt", nameAndText[i + 1]), 0) });
                col.Add(info);
            }
            bool busy;
            // The busy flag is not checked; the test relies on the completion event instead.
            obj.CategoryWrite(col, out busy);
            // With the default n this returns the first completion ever recorded on the sink, so
            // it waits for a batch only the first time it is called on a sink.
            sink.Wait<EventArgs_Database_Completed>();
            // Categories are taken from ItemAdded events in event order; the model documents from
            // the same batch are filtered out.
            return sink.Of<EventArgs_Database_ItemAdded>().Select(e => e.item).OfType<ICategory>().ToList();
        }

        [Fact]
        public void ConnectionOpensAndCloses()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            obj.ConnectionClose();
            // The second plain EventArgs_Base is the close event.
            sink.Wait<EventArgs_Base>(2);
        }

        [Fact]
        public void ProjectsAreWrittenListedOpenedAndDeleted()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            IProject2 user, topic;
            Assert.True(obj.ProjectWrite("user" + Guid.NewGuid().ToString("N"), TYPE_PROJECT.USER, out user));
            Assert.True(obj.ProjectWrite("topic" + Guid.NewGuid().ToString("N"), TYPE_PROJECT.TOPIC, out topic));

            // The topic project reopens as a topic project, filled with the stand-in topics.
            IProject2 topicRead = obj.ReadColProjectEx().Single(p => p.name == topic.name);
            // A project written as TOPIC reads back as INIT_VIA_TOPICS, and one written as USER
            // reads back as FILES.
            Assert.Equal(TYPE_PROJECT.INIT_VIA_TOPICS, topicRead.type);
            Assert.Equal(TYPE_PROJECT.FILES, obj.ReadColProjectEx().Single(p => p.name == user.name).type);
            Assert.True(obj.ProjectOpen(topicRead));
            // The category names must equal the part before ':' on each line of topics_config.txt,
            // in the same order.
            Assert.Equal(TopicsFile().Select(l => l.Split(':')[0]), obj.ReadColCategory().Select(c => c.name));
            // The active project is closed before the user project is deleted.
            obj.ProjectActiveClose_Sync();

            Assert.True(obj.ProjectDelete(user));
            Assert.DoesNotContain(obj.ReadColProjectEx(), p => p.name == user.name);
            // ReadColProject lists the topic project under its name followed by '#', while
            // ReadColProjectEx gives the plain name.
            Assert.Contains(obj.ReadColProject(), p => p.name.StartsWith(topic.name + "#"));
        }

        [Fact]
        public void ProjectNameWithHashIsReadBackWithItsType()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            IProject2 topic;
            Assert.True(obj.ProjectWrite("C# " + Guid.NewGuid().ToString("N"), TYPE_PROJECT.TOPIC, out topic));
            // The '#' in the name must not change the type read back, since the type is taken from
            // the stored name.
            Assert.Equal(TYPE_PROJECT.INIT_VIA_TOPICS, obj.ReadColProjectEx().Single(p => p.name == topic.name).type);
        }

        [Fact]
        public void CategoriesAndModelDocumentsAreWrittenChangedMovedAndDeleted()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            NewProject(obj, TYPE_PROJECT.USER);
            List<ICategory> cats = WriteCategories(obj, sink, "sport", "football match goal team", "cooking", "recipe soup oven");
            Assert.Equal(2, cats.Count);
            // Both model documents from the batch also raise ItemAdded.
            Assert.Equal(2, sink.Of<EventArgs_Database_ItemAdded>().Count(e => e.item is IModelDoc));

            ICategory sport = cats[0];
            sport.name = "sports";
            // The rename is made on the category object the client holds, then sent back with
            // UpdateCategory.
            Assert.True(obj.UpdateCategory(sport));
            Assert.Contains(obj.ReadColCategory(), c => c.name == "sports");

            IModelDoc doc = obj.ReadColModelDoc(sport.ident).Single();
            obj.DocModelChangeCategory(doc, cats[1].ident);
            // The moved-event reports the category the document left; cooking then holds two
            // documents.
            Assert.Equal(sport.ident, sink.Wait<EventArgs_Database_ItemMoved>().idCategoryPrev);
            Assert.Empty(obj.ReadColModelDoc(sport.ident));
            Assert.Equal(2, obj.ReadColModelDoc(cats[1].ident).Count);

            obj.DeleteModelDoc(obj.ReadColModelDoc(cats[1].ident)[0]);
            sink.Wait<EventArgs_Database_ItemDeleted>();
            Assert.Single(obj.ReadColModelDoc(cats[1].ident));
            obj.DeleteCategory(sport);
            // n is 2 because the ItemDeleted event for the document is already in the list.
            sink.Wait<EventArgs_Database_ItemDeleted>(2);
            Assert.DoesNotContain(obj.ReadColCategory(), c => c.ident == sport.ident);
        }

        [Fact]
        public void ObjectsTheClientKeeps_HoldNoLeaseThatRunsOut()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            IProject2 project = NewProject(obj, TYPE_PROJECT.USER);
            ICategory category = WriteCategories(obj, sink, "sport", "football match goal team").Single();
            // Each object the client keeps must be a remoting object without a lease, so none
            // stops working after a pause.
            foreach (object kept in new object[] { obj, project, obj.ReadColCategory().Single(), category, obj.ReadColModelDoc(category.ident).Single() })
                Assert.Null(System.Runtime.Remoting.RemotingServices.GetLifetimeService((MarshalByRefObject)kept));
        }

        [Fact]
        public void UserProjectCategorizesEveryFileItCanRead_ReportsUnreadable()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            NewProject(obj, TYPE_PROJECT.USER);
            List<ICategory> cats = WriteCategories(obj, sink, "sport", "football match goal team player", "cooking", "recipe soup oven kitchen");
            string match = File_("a.txt", "the team scored a goal in the football match");
            string none = File_("b.txt", "zzz qqq www"), unreadable = Path.Combine(folder, "missing.txt");
            // Three files are sent: one sharing words with sport, one sharing no word, and one
            // that does not exist.
            obj.Categorize(new List<FilePathInfo> { new FilePathInfo(match), new FilePathInfo(none), new FilePathInfo(unreadable) });

            FileCategorizedInfo result = sink.Wait<EventArgs_Categorize_ItemCategorized>().fileCategorized;
            Assert.Equal(match, result.Path);
            // The matching file must rank the sport category highest.
            Assert.Equal(cats[0].ident, result.colProximity.OrderByDescending(p => p.Proximity).First().IdCategory);
            // a file that shares no word still gets every category, with 0; only an unreadable file is an error
            result = sink.Wait<EventArgs_Categorize_ItemCategorized>(2).fileCategorized;
            // The second ItemCategorized event is the file with no shared word: both categories
            // are present, each with 0.
            Assert.Equal(new[] { 0.0, 0.0 }, result.colProximity.Select(p => p.Proximity));
            // The missing file raises ItemError, not ItemCategorized, and the run still completes
            // as NORMAL.
            Assert.Equal(unreadable, sink.Wait<EventArgs_Categorize_ItemError>().infoFile.Path);
            Assert.Equal(THREAD_RESULT_CATEGORIZING.NORMAL, sink.Wait<EventArgs_Categorize_Completed>().Result);
        }

        [Fact]
        public void TopicProjectCategorizesByTopics()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            NewProject(obj, TYPE_PROJECT.TOPIC);
            ICategory first = obj.ReadColCategory()[0];
            string words = TopicWords(first.name);
            // Both calls write the same t.txt with the same text; the second one supplies the path
            // whose bytes are sent with it.
            obj.Categorize(new List<FileWithBufferInfo> { new FileWithBufferInfo(File_("t.txt", words), File.ReadAllBytes(File_("t.txt", words))) });

            FileCategorizedInfo result = sink.Wait<EventArgs_Categorize_ItemCategorized>().fileCategorized;
            // A text made of the first topic's words must rank that topic highest.
            Assert.Equal(first.ident, result.colProximity.OrderByDescending(p => p.Proximity).First().IdCategory);
        }

        [Fact]
        public void UserProjectOpenedAfterTopicProjectCategorizesByItsCategories()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            IProject2 user = NewProject(obj, TYPE_PROJECT.USER);
            List<ICategory> cats = WriteCategories(obj, sink, "sport", "football match goal team", "cooking", "recipe soup oven");
            obj.ProjectActiveClose_Sync();
            NewProject(obj, TYPE_PROJECT.TOPIC);
            // the user project is opened through the IProject overload
            Assert.True(((ICategorizerInterface)obj).ProjectOpen((IProject)user));
            obj.Categorize(new List<FilePathInfo> { new FilePathInfo(File_("a.txt", "a goal in the football match")) });

            FileCategorizedInfo result = sink.Wait<EventArgs_Categorize_ItemCategorized>().fileCategorized;
            Assert.Equal(cats.Select(c => c.ident).OrderBy(i => i), result.colProximity.Select(p => p.IdCategory).OrderBy(i => i));
        }

        string[] TopicsFile()
        {
            // The topics list is read from the server's copied folder.
            return File.ReadAllLines(Path.Combine(server.Folder, "LDB", "Topics", "topics_config.txt"));
        }

        /// <summary>The words of a topic in the stand-in topics list shipped with the server.</summary>
        string TopicWords(string topic)
        {
            // First throws if no line starts with the topic name followed by ':'.
            string line = TopicsFile().First(l => l.StartsWith(topic + ":"));
            // On a line of the form name:words, everything after the colon is returned.
            return line.Substring(topic.Length + 1);
        }

        [Fact]
        public void QueuedCategorizationIsCanceled()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            NewProject(obj, TYPE_PROJECT.USER);
            WriteCategories(obj, sink, "sport", "football goal");
            // The gate is set before Categorize, so the worker blocks inside the first item
            // callback.
            sink.Gate = new ManualResetEvent(false);
            string file = File_("c.txt", "football goal");
            obj.Categorize(Enumerable.Repeat(new FilePathInfo(file), 5).ToList());

            Assert.True(sink.Entered.WaitOne(30000));
            Assert.True(obj.threadCategorizing_IsBusy());
            // Cancelling while the worker is held must succeed, before any further item is
            // handled.
            Assert.True(obj.threadCategorize_CancelOperation());
            sink.Gate.Set();
            Assert.Equal(THREAD_RESULT_CATEGORIZING.CANCELED, sink.Wait<EventArgs_Categorize_Completed>().Result);
            // Of the five queued items only the held one is recorded; the other four were
            // cancelled.
            Assert.Single(sink.Of<EventArgs_Categorize_ItemCategorized>());
        }

        [Fact]
        public void AlgorithmIsSetOnOpenProjectOnly()
        {
            Sink sink;
            ICategorizerInterface2 obj = Open(out sink);
            // Setting the algorithm fails while no project is open and succeeds once one is.
            Assert.False(obj.SetAlgorithmCategorization(ALGORITHM_PROXIMITY.ONE_TO_MAX, ALGORITHM_WORDS_USAGE.USABLE));
            NewProject(obj, TYPE_PROJECT.USER);
            Assert.True(obj.SetAlgorithmCategorization(ALGORITHM_PROXIMITY.ONE_TO_MAX, ALGORITHM_WORDS_USAGE.USABLE));
        }

        [Fact]
        public void ProtectionCallsAreRefused()
        {
            IProtection protection = (IProtection)server.GetCategorizer();
            string name;
            // Every protection call must throw ExceptionServer, and GetProtectionInfo must report
            // code 2.
            Assert.Equal(2, Assert.Throws<ExceptionServer>(() => protection.GetProtectionInfo()).codeError);
            Assert.Throws<ExceptionServer>(() => protection.IsProtected(out name));
            Assert.Throws<ExceptionServer>(() => protection.InstallKey("user", "key"));
            Assert.Throws<ExceptionServer>(() => protection.GetBuyNowUrl());
        }
    }
}
