/*
 * Holds View, the helpers all client view tests share, and FormUserTests, which exercises
 * categories, model documents and projects in a user project. View.Connect registers the remoting
 * channel, creates a top form and waits for its connection; the tests then add and open projects,
 * read private fields by reflection, and run actions while WithDialogs answers dialogs by a
 * script. Every wait pumps messages on the test thread, because the forms live on it and the
 * server reports back through events. Tests set FormBase.AddedProject and other static state, so
 * Connect clears what it needs at the start of each session.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientCategorizer;
using ServerInterface;
using Server.Tests;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// A FormTopLevel connected to the test server, behind the licence check, and helpers that act
    /// on its views and dialogs like a user (needs DISPLAY).
    /// </summary>
    internal static class View
    {
        internal static FormTopLevel Connect(ServerProcess process)
        {
            Common.gl.portTCP = process.Port;
            // The client channel is registered before any call goes to the server.
            ServerProcess.RegisterClientChannel();
            FormBase.AddedProject.Clear();  // a new client session: no projects added in it yet

            FormTopLevel top = new FormTopLevel();
            // Reading Handle creates the window handle without showing the form, so calls
            // marshalled onto the form can run.
            IntPtr handle = top.Handle;
            bool opened = false;
            EventArgs_ServerStart started = null;
            // Subscribed before the async connect starts so the completion cannot be missed.
            top.server.eventServerStart_Completed += a => started = a;
            top.server.ServerConnectAsync();
            WaitFor(() => started != null);
            // started is set by then, since WaitFor asserts its condition before returning.
            Assert.Null(started.Error);
            top.server.eventConnection_Open += a => opened = true;
            top.server.ConnectionOpen();
            // Waits for both the open event and the server's own connected state.
            WaitFor(() => opened && top.server.IsConnected);
            return top;
        }

        /// <summary>Shows the top form as the program shows it; its start (connect, licence check) is the one Connect made.</summary>
        internal static void Show(FormTopLevel top)
        {
            // Removes the form's private OnFormShown handler: a delegate built for the same
            // instance and method compares equal, so -= finds it, and Show no longer starts the
            // connection or licence check again.
            top.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), top,
                typeof(FormTopLevel).GetMethod("OnFormShown", BindingFlags.Instance | BindingFlags.NonPublic));
            top.Show();
        }

        internal static T Get<T>(object obj, string field)
        {
            // Walks up the base types because GetField with NonPublic does not return private
            // fields declared in a base class.
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(obj);
            }
            // The cast above throws if the field holds another type; a name found nowhere ends
            // here.
            throw new MissingFieldException(field);
        }

        /// <summary>Pumps messages until the condition holds (or 30 s pass).</summary>
        internal static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            // Messages are pumped so events and posted calls for the forms run on this thread; the
            // 20 ms sleep keeps the loop from spinning.
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // Asserting once more makes a timeout fail the test instead of returning quietly.
            Assert.True(condition());
        }

        /// <summary>
        /// Runs the action; meanwhile each new top-level dialog (a form of the given type name) gets
        /// the next step of the script. Returns how many steps ran.
        /// </summary>
        internal static int WithDialogs(Action action, params (string form, Action<Form> act)[] script)
        {
            // k is both the index of the next script step and, at the end, the number of steps
            // that ran.
            int k = 0;
            // The form last acted on, so a dialog that stays open across ticks gets only one step.
            Form last = null;
            DateTime end = DateTime.Now.AddSeconds(30);
            // A Windows Forms timer ticks on this thread and only while messages are pumped, so
            // the action must pump, as a modal dialog or WaitFor does.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The newest visible top-level form is taken; a form titled "Processing" is passed
                // over.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.TopLevel && f.Text != "Processing");
                // After 30 s the top form is closed on each tick so a modal loop cannot hang the
                // test; its asserts then fail.
                if (DateTime.Now > end) { top?.Close(); return; }
                // Steps are never skipped: a form of another type is ignored, so a step whose
                // dialog never appears is not counted. For example, the script (CDlgProjectSelect,
                // WizardStep01) returns 1 when only the first dialog shows.
                if (k < script.Length && top != null && top != last && top.GetType().Name == script[k].form)
                {
                    // Acts outside the tick (as WizardTests.Drive), so a message box it opens still gets ticks.
                    last = top;
                    Action<Form> act = script[k++].act;
                    // Posted instead of run in the tick, so a dialog the step opens runs its own
                    // loop while the timer still ticks.
                    top.BeginInvoke((Action)(() => act(top)));
                }
            };
            timer.Start();
            // The timer is disposed even when the action throws, so it cannot act during later
            // tests.
            try { action(); }
            finally { timer.Dispose(); }
            return k;
        }

        /// <summary>The connection is lost, Reconnect is pressed and the restored message answered; pumps until the condition holds.</summary>
        internal static int LoseConnectionAndReconnect(Func<bool> until) => WithDialogs(() =>
            {
                // The loss is simulated by passing a remoting error to the program's
                // thread-exception handler.
                Program.Application_ThreadException(null, new System.Threading.ThreadExceptionEventArgs(new System.Runtime.Remoting.RemotingException("lost")));
                WaitFor(until);
            },
            ("CDlgConnectionLost", Press("Reconnect")), ("MessageBoxForm", Press("OK")));

        /// <summary>
        /// Searches every nested control for the first button whose text, with &amp; mnemonics
        /// removed, matches; First throws if there is none.
        /// </summary>
        internal static Action<Form> Press(string text) => f =>
            All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>
        /// Depth first, each parent before its children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x)) yield return y;
            }
        }

        internal static Action<Form> Category(string name, string description = "") => f =>
        {
            // The cast throws if another form was matched, so a wrong script step fails at once.
            var dlg = (ClientCategorizer.InputForms.CategoryInputForm)f;
            dlg.NameCateg = name;
            dlg.Description = description;
            Press("OK")(f);
        };

        /// <summary>Types the paths into the platform's open-file dialog and opens them.</summary>
        internal static Action<Form> OpenFiles(params string[] paths) => f =>
        {
            // The file-name box is the first drop-down style combo; each path is quoted and the
            // paths joined by spaces so several files are opened at once.
            All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text =
                string.Join(" ", paths.Select(p => "\"" + p + "\""));
            Press("Open")(f);
        };

        internal static string Doc(string name, string text)
        {
            // All documents go to one temp folder, and a name used again overwrites the earlier
            // file.
            string dir = Path.Combine(Path.GetTempPath(), "ViewTests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        internal static T Open<T>(FormTopLevel top, TYPE_PROJECT type, string name) where T : FormBase
        {
            IProject2 project = top.ProjectAdd(type, name);
            Assert.NotNull(project);
            top.ProjectOpen(project);
            // Assert.IsType fails unless the active view is exactly of type T, and returns it
            // cast.
            return Assert.IsType<T>(Get<FormBase>(top, "formActive"));
        }
    }

    [Collection("Views")]
    public class FormUserTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess process;
        public FormUserTests(ServerProcess process_) { process = process_; }

        private static TreeViewEff Tree(FormUser form) => View.Get<TreeViewEff>(form, "ViewCategory");
        /// <summary>
        /// Only root nodes are searched; null when no node has the text.
        /// </summary>
        private static TreeNode Node(FormUser form, string text) => ((TreeView)Tree(form)).Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
        /// <summary>Selects like a click: the tree of a view that is not on screen raises no AfterSelect itself.</summary>
        private static void Select(FormUser form, TreeNode node)
        {
            // The cast throws if the node is not a TreeNodeEff.
            Tree(form).SelectedNode = (TreeNodeEff)node;
            // The protected OnAfterSelect is called by reflection so the view reacts as to a
            // click.
            typeof(TreeView).GetMethod("OnAfterSelect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree(form), new object[] { new TreeViewEventArgs(node) });
        }

        private static void Click(FormUser form, string item) => View.Get<ToolStripItem>(form, item).PerformClick();

        private static void AddCategory(FormUser form, string name)
        {
            // One step: the add dialog is filled and accepted.
            Assert.Equal(1, View.WithDialogs(() => Click(form, "menuCategoryAdd"), ("CategoryInputForm", View.Category(name))));
            // The node may appear after the click returns, so the test waits for it.
            View.WaitFor(() => Node(form, name) != null);
        }

        [Fact]
        public void Category_AddEditDelete_AndInvalidNameRefused()
        {
            FormTopLevel top = View.Connect(process);
            FormUser form = View.Open<FormUser>(top, TYPE_PROJECT.USER, "Cats");
            AddCategory(form, "Sport");

            // an empty name and a duplicate name are refused by the validator; the dialog stays open
            int steps = View.WithDialogs(() => Click(form, "menuCategoryAdd"),
                ("CategoryInputForm", View.Category("  ")), ("MessageBoxForm", View.Press("OK")),
                ("CategoryInputForm", View.Category("sport")), ("MessageBoxForm", View.Press("OK")),
                ("CategoryInputForm", View.Press("Cancel")));
            // Five steps: blank name, its message, "sport" refused as a duplicate despite the
            // different case, its message, then Cancel.
            Assert.Equal(5, steps);
            Assert.Single(((TreeView)Tree(form)).Nodes.Cast<TreeNode>());

            // Edit and delete act on the selected node, so it is selected first.
            Select(form, Node(form, "Sport"));
            View.WithDialogs(() => Click(form, "menuCategoryEdit"), ("CategoryInputForm", View.Category("Games", "all games")));
            // The description shows as the node's tooltip.
            Assert.Equal("all games", Node(form, "Games").ToolTipText);
            // The rename reached the server too.
            Assert.Equal("Games", top.server.ReadColCategoryClient().Single().name);

            View.WithDialogs(() => Click(form, "menuCategoryDelete"), ("MessageBoxForm", View.Press("Yes")));
            View.WaitFor(() => Tree(form).Nodes.Count == 0);
            Assert.Empty(top.server.ReadColCategoryClient());
            top.Dispose();
        }

        [Fact]
        public void CategoryWithDocumentRemoved_AfterCategorizing_OffersRecategorize()
        {
            FormTopLevel top = View.Connect(process);
            // Built with ResultsTests.Project, so Sport and Finance already have model documents.
            FormUser form = ResultsTests.Project(top, "CatsResults");
            View.WithDialogs(() => Click(form, "menuCategorize"), ("DialogForm", View.OpenFiles(View.Doc("goal.txt", "football goal match"))));
            ResultsTests.WaitCategorized(form, 1);
            ToolStripItem recategorize = View.Get<ToolStripItem>(form, "toolbarReCategorize");
            // Right after categorizing there is nothing to recategorize.
            Assert.False(recategorize.Enabled);

            Select(form, Node(form, "Finance"));
            View.WithDialogs(() => Click(form, "menuCategoryDelete"), ("MessageBoxForm", View.Press("Yes")));
            View.WaitFor(() => Node(form, "Finance") == null);
            // Deleting a category the results used enables recategorizing, possibly after the
            // delete returns.
            View.WaitFor(() => recategorize.Enabled);
            top.Dispose();
        }

        [Fact]
        public void ModelDocs_AddTwo_DeleteOne_MoveOne()
        {
            FormTopLevel top = View.Connect(process);
            FormUser form = View.Open<FormUser>(top, TYPE_PROJECT.USER, "Docs");
            AddCategory(form, "Sport");
            AddCategory(form, "Finance");
            string a = View.Doc("match.txt", "football match goal"), b = View.Doc("team.txt", "team player coach");

            Select(form, Node(form, "Sport"));
            // Both documents go into Sport through one open-file step.
            View.WithDialogs(() => Click(form, "menuModelDocAdd"), ("DialogForm", View.OpenFiles(a, b)));
            View.WaitFor(() => Node(form, "Sport").Nodes.Count == 2);

            // Removes the document whose node text starts with "team".
            Select(form, Node(form, "Sport").Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith("team")));
            View.WithDialogs(() => Click(form, "menuModelDocDelete"), ("MessageBoxForm", View.Press("Yes")));
            View.WaitFor(() => Node(form, "Sport").Nodes.Count == 1);

            // dragging the remaining document onto Finance moves it there
            TreeNodeEff docNode = (TreeNodeEff)Node(form, "Sport").Nodes[0];
            // Finance is selected before the drop, which is raised at point (0, 0).
            Select(form, Node(form, "Finance"));
            // The drag data carries the document and its node, as the tree's own drag creates it.
            var data = new DataObject(new CDataDragTree((IModelDoc)docNode.Tag, docNode));
            // The protected OnDragDrop is called by reflection with the Move effect.
            typeof(TreeView).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree(form),
                new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) });
            View.WaitFor(() => Node(form, "Finance").Nodes.Count == 1 && Node(form, "Sport").Nodes.Count == 0);
            // The category's identifier is read from the node's Tag.
            int idFinance = ((CCategory)Node(form, "Finance").Tag).ident;
            // The server has the document under Finance now.
            Assert.Equal("match.txt", top.server.ReadColModelDoc(idFinance).Single().name);
            top.Dispose();
        }

        [Fact]
        public void Project_AddFromMenu_SelectOther_DeleteIt()
        {
            FormTopLevel top = View.Connect(process);
            FormUser form = View.Open<FormUser>(top, TYPE_PROJECT.USER, "First");

            // Two wizard steps: choose the users project type, then name it "Second" and finish.
            View.WithDialogs(() => Click(form, "menuProjectAdd"),
                ("WizardStep01", WizardTests.Do(WizardTests.Check("radioButtonUsers"), WizardTests.Next)),
                ("WizardStep02", WizardTests.Do(WizardTests.Set("m_nameDB", "Second"), WizardTests.Finish)));
            // The new project becomes the active one.
            View.WaitFor(() => top.server.nameProject == "Second");

            ToolStripMenuItem menuTop = View.Get<ToolStripMenuItem>(form, "menuTopProject");
            ToolStripMenuItem select = View.Get<ToolStripMenuItem>(form, "menuProjectSelect");
            ToolStripMenuItem delete = View.Get<ToolStripMenuItem>(form, "menuProjectDelete");
            // The top Project menu is opened before its submenus are read and clicked, as a user
            // would.
            menuTop.ShowDropDown();
            // Exactly one entry for "Second" is offered.
            Assert.Single(select.DropDownItems.Cast<ToolStripItem>(), i => i.Text == "Second");
            select.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "First").PerformClick();
            Assert.Equal("First", top.server.nameProject);

            menuTop.ShowDropDown();
            // The delete asks first; Yes confirms it.
            View.WithDialogs(() => delete.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Second").PerformClick(),
                ("MessageBoxForm", View.Press("Yes")));
            menuTop.HideDropDown();
            Assert.DoesNotContain(top.server.ReadColProjectEx(), p => p.name == "Second");
            // Deleting a project that is not open leaves the open one active.
            Assert.Equal("First", top.server.nameProject);
            top.Dispose();
        }
    }
}
