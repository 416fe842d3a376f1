/*
 * Checks topic projects in FormTopics: a new one lists five fixed topics, categorizes a file into
 * one of them, comes back in the same view when reopened, and survives a lost connection. Each
 * test connects its own top form through View.Connect and drives menus and dialogs with the View
 * helpers.
 */
using System.Linq;
using System.Windows.Forms;
using ClientCategorizer;
using ClientCategorizer.Commands;
using ServerInterface;
using Server.Tests;
using Xunit;

namespace Client.Tests
{
    [Collection("Views")]
    public class FormTopicsTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess process;
        public FormTopicsTests(ServerProcess process_) { process = process_; }

        /// <summary>
        /// Only root node texts are read, in tree order; the cast works because the tree is a
        /// TreeView.
        /// </summary>
        private static string[] Topics(FormTopics form) =>
            ((TreeView)View.Get<TreeViewEff>(form, "ViewCategory")).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        [Fact]
        public void TopicProject_ShowsTopics_CategorizesFile_Reopens()
        {
            FormTopLevel top = View.Connect(process);
            FormTopics form = View.Open<FormTopics>(top, TYPE_PROJECT.TOPIC, "News");
            // A new topic project holds these five topics, in this order.
            Assert.Equal(new[] { "Computers", "Finance", "Medicine", "Sport", "Weather" }, Topics(form));
            Assert.Equal(TYPE_PROJECT.TOPIC, form.TypeProject);

            // a file about the weather is categorized into the Weather topic
            string doc = View.Doc("storm.txt", "rain and snow, a storm with strong wind; the forecast says cloud");
            ToolStripItem categorize = View.Get<ToolStripItem>(form, "menuCategorize");
            Assert.True(categorize.Enabled);
            // The open-file dialog is recognized by its form type name and given the document's
            // path.
            View.WithDialogs(() => categorize.PerformClick(), ("DialogForm", View.OpenFiles(doc)));
            CViewResults results = View.Get<CViewResults>(form, "ViewResults");
            // Done once the view is back in Working mode and no row is left in the "In Queue"
            // group.
            View.WaitFor(() => form.GetModeUI() == UI_MODE.Working && results.Items.Cast<ListViewItem>().All(i => i.Group.Header != "In Queue"));
            // Single throws if more than one category received files, so this also proves only
            // Weather did.
            Assert.Equal("Weather", results.GetColCategory().Single(c => c.CountFiles > 0).Name);

            // opened again, the project comes back as a topic project in the same view
            FormUser user = View.Open<FormUser>(top, TYPE_PROJECT.USER, "Mine");
            // Opening another project makes its view the active one first.
            Assert.Same(user, View.Get<FormBase>(top, "formActive"));
            // The project is looked up by name in the server's list and reopened.
            top.ProjectOpen(top.server.ReadColProjectEx().Single(p => p.name == "News"));
            // The same FormTopics instance becomes active again, not a new view.
            Assert.Same(form, View.Get<FormBase>(top, "formActive"));
            Assert.Equal(TYPE_PROJECT.TOPIC, top.server.GetProjectActive().type);
            Assert.Equal(5, Topics(form).Length);
            top.Dispose();
        }

        [Fact]
        public void TopicProject_LostConnection_KeepsMainWindow_ReconnectReopensTopics()
        {
            FormTopLevel top = View.Connect(process);
            FormTopics form = View.Open<FormTopics>(top, TYPE_PROJECT.TOPIC, "Lost topics");
            // Shown without running the start again, so the main window is really on screen during
            // the loss.
            View.Show(top);
            Assert.Equal(2, View.LoseConnectionAndReconnect(() => top.server.IsConnected));
            // The lost connection does not close the main window.
            Assert.False(top.IsDisposed);
            Assert.Same(form, View.Get<FormBase>(top, "formActive"));
            Assert.Equal("Lost topics", top.server.nameProject);
            Assert.Equal(5, Topics(form).Length);
            top.Dispose();
        }
    }
}
