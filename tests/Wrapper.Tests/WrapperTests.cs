/*
 * xUnit tests that drive the wrapper end to end against a linguistic database loaded from the
 * "LDB" folder beside the test binaries. Each test gets its own temporary folder, which holds a
 * projects.fdb store, the category data and the model and sample text files; Dispose releases the
 * database and deletes the folder. Projects are first added through a short-lived ProjectManager,
 * then a CategoryManager is created for them. Persistence is checked by disposing a manager and
 * opening a fresh one on the same files. Categorization results come back as a non-generic Queue
 * and are read as CategoryProximity arrays.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using GalroTia.Renlatec;
using GalroTia.Renlatec.Categorization;
using GalroTia.Renlatec.DataProvider;
using GalroTia.Renlatec.Preformatting;
using Xunit;

namespace Wrapper.Tests
{
    /// <summary>
    /// The wrapper as the server calls it: the linguistic database as MutualLDB loads it (flags 12),
    /// projects in projects.fdb through "FBCategoryDriver", one category manager per open project.
    /// </summary>
    public sealed class WrapperTests : IDisposable
    {
        private static readonly string PathLdb = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LDB");
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a folder with a fresh GUID
        /// and never sees files left by another test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WrapperTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Also per test instance; Dispose releases it.
        /// </summary>
        private readonly LinguisticDatabase ldb = new LinguisticDatabase(PathLdb, "", LinguisticDatabases.Preformatting | LinguisticDatabases.Indexing);

        public WrapperTests() { Directory.CreateDirectory(folder); }

        public void Dispose()
        {
            ldb.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Each call opens a separate manager on the same projects.fdb, so a later call reads what
        /// an earlier, disposed one wrote.
        /// </summary>
        private ProjectManager OpenProjects() { return new ProjectManager("FBCategoryDriver", Path.Combine(folder, "projects.fdb")); }

        private CategoryManager NewProject(string name)
        {
            Project project = new Project { Name = name, Path = folder };
            // The ProjectManager is disposed before the category manager is created; AddProject
            // fills in project.ProjectId, which the category manager then receives through the
            // project.
            using (ProjectManager projects = OpenProjects()) projects.AddProject(project);
            // The caller owns the returned manager and disposes it with using.
            return ProjectManager.CreateFBCategoryManager(ldb, project);
        }

        /// <summary>
        /// This helper's name hides System.IO.File inside the class, which is why the write below
        /// spells out the full type name.
        /// </summary>
        private string File(string name, string text)
        {
            string path = Path.Combine(folder, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        private Category AddCategory(CategoryManager manager, string name, params string[] modelTexts)
        {
            Category category = new Category { Name = name };
            manager.AddCategory(category);
            foreach (string text in modelTexts)
                manager.AddModelDocument(new IndexDocumentInfo { Path = File(Guid.NewGuid().ToString("N") + ".txt", text) }, category.CategoryId);
            return category;
        }

        /// <summary>
        /// Cast throws InvalidCastException if the queue holds anything other than
        /// CategoryProximity.
        /// </summary>
        private static CategoryProximity[] Proximities(Queue queue) { return queue.Cast<CategoryProximity>().ToArray(); }

        [Fact]
        public void ProjectIsAddedListedReopenedAndRemoved()
        {
            Project project = new Project { Name = "Mail#MAIL", Path = folder };
            using (ProjectManager projects = OpenProjects()) projects.AddProject(project);
            Assert.True(project.ProjectId > 0);

            using (ProjectManager projects = OpenProjects())
            {
                Project listed = projects.GetAllProjects().Cast<Project>().Single();
                // Comparing object arrays checks id, name and path in one assertion; the boxed id
                // must be an int on both sides to be equal.
                Assert.Equal(new object[] { project.ProjectId, "Mail#MAIL", folder }, new object[] { listed.ProjectId, listed.Name, listed.Path });
                projects.RemoveProject(listed);
                Assert.Empty(projects.GetAllProjects());
            }
        }

        [Fact]
        public void CategoriesAndModelDocumentsAreAddedChangedMovedAndRemoved()
        {
            Category first, second;
            IndexDocumentInfo doc = new IndexDocumentInfo { Path = File("a.txt", "goal match"), SpecialInfo = "info" };
            Project project = new Project { Name = "P", Path = folder };
            using (ProjectManager projects = OpenProjects()) projects.AddProject(project);
            using (CategoryManager manager = ProjectManager.CreateFBCategoryManager(ldb, project))
            {
                first = AddCategory(manager, "First");
                second = AddCategory(manager, "Second");
                manager.AddModelDocument(doc, first.CategoryId);
                // Ids are assigned on insert, and the second category is expected to get a larger
                // id than the first.
                Assert.True(doc.DocumentId > 0 && second.CategoryId > first.CategoryId);
                first.Description = "changed";
                manager.UpdateCategory(first);
                manager.ChangeModelDocumentCategory(doc.DocumentId, first.CategoryId, second.CategoryId);
            }
            // A second manager on the same project shows that the description change and the move
            // were stored, not just held in memory.
            using (CategoryManager manager = ProjectManager.CreateFBCategoryManager(ldb, project))
            {
                // First() relies on categories being listed in the order they were added.
                Assert.Equal("changed", manager.GetAllCategories().Cast<Category>().First().Description);
                Assert.Empty(manager.GetModelDocuments(first.CategoryId));
                IndexDocumentInfo moved = manager.GetModelDocuments(second.CategoryId).Cast<IndexDocumentInfo>().Single();
                Assert.Equal(new object[] { doc.DocumentId, doc.Path, "info" }, new object[] { moved.DocumentId, moved.Path, moved.SpecialInfo });
                manager.RemoveModelDocument(doc.DocumentId, second.CategoryId);
                Assert.Empty(manager.GetModelDocuments(second.CategoryId));
                // The category is removed only after its model document has been moved out.
                manager.RemoveCategory(first.CategoryId);
                Assert.Equal(new[] { "Second" }, manager.GetAllCategories().Cast<Category>().Select(c => c.Name));
            }
        }

        [Fact]
        public void DocumentGoesFirstToTheCategoryWhoseModelsShareItsWords()
        {
            using (CategoryManager manager = NewProject("P"))
            {
                AddCategory(manager, "Finance", "the bank raised the interest on the loan");
                Category sport = AddCategory(manager, "Sport", "the team scored a goal in the match", "the coach of the team");
                Category weather = AddCategory(manager, "Weather", "rain and snow");
                // The document shares "goal", "match" and "team" with Sport, only "the" and "bank"
                // with Finance, and nothing with Weather. Sport is expected at index 0.
                CategoryProximity[] result = Proximities(manager.Categorize(File("doc.txt", "a late goal won the match for the team, and the bank paid")));
                Assert.Equal(sport.CategoryId, result[0].CategoryId);
                // every category has an entry: Weather, which shares no word, last with 0
                Assert.Equal(new object[] { 3, weather.CategoryId, 0.0 }, new object[] { result.Length, result[2].CategoryId, result[2].Proximity });
                // The byte-array overload, given the same content and file name, must pick the
                // same top category as the path overload.
                Assert.Equal(result[0].CategoryId, Proximities(manager.Categorize(System.IO.File.ReadAllBytes(Path.Combine(folder, "doc.txt")), "doc.txt"))[0].CategoryId);
            }
        }

        [Fact]
        public void ProximityAlgorithmCombinesModelDocumentsAsNamed()
        {
            using (CategoryManager manager = NewProject("P"))
            {
                // One model shares every word with the document, the other none.
                AddCategory(manager, "Sport", "goal match team", "rain snow wind");
                string doc = File("doc.txt", "goal match team");
                Func<ProximityAlgorithm, double> proximity = algorithm =>
                {
                    // The algorithm setting stays on the manager, so each call changes it and then
                    // categorizes the same file again.
                    manager.SetCategorizingAlgorithm(algorithm, FindSimilarAlgorithm.BySimilarOccurs);
                    return Proximities(manager.Categorize(doc))[0].Proximity;
                };
                // The expected values fit a cosine of word counts. Max is 1 for the identical
                // model. Mean is (1+0)/2 = 0.5. All merges both models into six words, giving
                // 3/(√3·√6) = 1/√2.
                double all = proximity(ProximityAlgorithm.OneToAll), max = proximity(ProximityAlgorithm.OneToMax), mean = proximity(ProximityAlgorithm.OneToMean);
                Assert.Equal(1, max, 6);
                Assert.Equal(0.5, mean, 6);
                Assert.Equal(1 / Math.Sqrt(2), all, 6); // both models taken as one document
                // Combined is expected to equal the plain average of the other three results.
                Assert.Equal((all + max + mean) / 3, proximity(ProximityAlgorithm.Combined), 6);
            }
        }

        [Fact]
        public void FindSimilarAlgorithmWeighsOccurrencesAsNamed()
        {
            using (CategoryManager manager = NewProject("P"))
            {
                AddCategory(manager, "Sport", "goal goal goal goal match");
                string doc = File("doc.txt", "goal match");
                Func<FindSimilarAlgorithm, double> proximity = algorithm =>
                {
                    // Only the weighting changes; OneToMax with a single model leaves that model's
                    // score unchanged.
                    manager.SetCategorizingAlgorithm(ProximityAlgorithm.OneToMax, algorithm);
                    return Proximities(manager.Categorize(doc))[0].Proximity;
                };
                // By occurrences the fourfold "goal" counts four times; the exponential weight saturates.
                Assert.Equal(5 / Math.Sqrt(17 * 2), proximity(FindSimilarAlgorithm.BySimilarOccurs), 6);
                // Only a lower bound is checked for the exponential weighting, not an exact value.
                Assert.True(proximity(FindSimilarAlgorithm.BySimilarExp) > 0.95);
            }
        }

        [Fact]
        public void TopicDocumentGetsItsTopicFromTheLinguisticDatabase()
        {
            CTopicDictMan topics = new CTopicDictMan();
            // Open returns 0 on success; the next lines expect five topics, with id 0 being
            // "Sport".
            Assert.Equal(0, topics.Open(PathLdb + "\\Topics\\" + "topics_config.txt"));
            Assert.Equal(5u, topics.TopicsCount());
            Assert.Equal("Sport", topics.GetTopicById(0));
            // A missing config file must give a nonzero result rather than throw.
            Assert.NotEqual(0, new CTopicDictMan().Open(Path.Combine(folder, "none.txt")));

            using (Preformator preformator = new Preformator(ldb))
            {
                DocumentTopicInfo[] found = preformator.Process(File("doc.txt", "The doctor sent the patient to hospital after the match.")).GetAllTopicsInfo();
                Assert.Equal(new[] { "Medicine", "Sport" }, found.Select(t => t.Topic));
                // 3/10 matches three of the sentence's ten words (doctor, patient, hospital)
                // against "match" alone for Sport, consistent with Medicine coming first.
                Assert.Equal(3.0 / 10, found[0].Weight, 6);
            }
        }

        [Fact]
        public void UnknownCategoryRaisesDataProviderExceptionWithItsCode()
        {
            using (CategoryManager manager = NewProject("P"))
            {
                // No category 99 was created in this fresh project, so the lookup must fail with
                // code NotFound and a message that names the id.
                RenlatecDataProviderException e = Assert.Throws<RenlatecDataProviderException>(() => manager.GetModelDocuments(99));
                Assert.Equal(NsSemSDK.Sem.NotFound, e.ErrorCode);
                Assert.Contains("99", e.Message);
                // Adding to the missing category must also throw; the file is written before the
                // call.
                Assert.Throws<RenlatecDataProviderException>(() => manager.AddModelDocument(new IndexDocumentInfo { Path = File("a.txt", "x") }, 99));
            }
        }
    }
}
