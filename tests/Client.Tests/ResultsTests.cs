/*
 * Tests categorizing files in a user project's results list: files are added by the Categorize
 * menu through the open-file dialog, or by calling the list's drop handler with file paths.
 * Project builds each test's project with categories Sport and Finance and waits until their model
 * documents show, and WaitCategorized waits until every row has left the queue. Tests then check
 * groups, score cells, HTML export, copying and moving into category folders, algorithm changes,
 * columns and drag inside the list. Settings changed here are reset at the end of the test that
 * changes them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ClientCategorizer;
using ClientCategorizer.Commands;
using ServerInterface;
using Server.Tests;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// Categorizing files in the user-project view and working with the results (needs DISPLAY).
    /// </summary>
    [Collection("Views")]
    public class ResultsTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess process;
        public ResultsTests(ServerProcess process_) { process = process_; }

        private FormTopLevel Connect() => View.Connect(process);

        private static CViewResults Results(FormUser form) => View.Get<CViewResults>(form, "ViewResults");
        private static void Click(FormUser form, string item) => View.Get<ToolStripItem>(form, item).PerformClick();
        /// <summary>
        /// Single throws unless exactly one row shows the file name.
        /// </summary>
        private static string Group(FormUser form, string file) =>
            Results(form).Items.Cast<ListViewItem>().Single(i => i.Text == file).Group.Header;
        private static string Cell(FormUser form, string file, string category)
        {
            CViewResults view = Results(form);
            // The column is found by header text, so it follows renames and removed columns.
            int column = view.Columns.Cast<ColumnHeader>().Single(c => c.Text == category).Index;
            return view.Items.Cast<ListViewItem>().Single(i => i.Text == file).SubItems[column].Text;
        }

        /// <summary>A user project with the categories Sport and Finance and their model documents,
        /// written as the new-project wizard writes them.</summary>
        internal static FormUser Project(FormTopLevel top, string name)
        {
            FormUser form = View.Open<FormUser>(top, TYPE_PROJECT.USER, name);
            WriteCategory(top, form, "Sport", View.Doc("m1.txt", "football match goal team player"), View.Doc("m2.txt", "tennis racket court serve"));
            WriteCategory(top, form, "Finance", View.Doc("m3.txt", "bank money stock market price"));
            // Waits until the view has settled in either mode after the writes.
            View.WaitFor(() => form.GetModeUI() == UI_MODE.Working || form.GetModeUI() == UI_MODE.Initial);
            return form;
        }

        /// <summary>Writes a category with its model documents, and waits until the category tree
        /// shows it with all of them: the server writes it on its own thread.</summary>
        private static void WriteCategory(FormTopLevel top, FormUser form, string category, params string[] docs)
        {
            CategoryInfo info = new CategoryInfo(category, "", "");
            // The documents are given as ModelDocInfo built from each path and 0.
            info.ModelDocAdd(docs.Select(path => new ModelDocInfo(path, 0)));
            // Written straight to the server, bypassing the view's dialogs.
            top.server.CategoryWrite(info);
            TreeView tree = View.Get<TreeViewEff>(form, "ViewCategory");
            // The server writes on its own thread, so the tree is polled until the category shows
            // with every document.
            View.WaitFor(() => tree.Nodes.Cast<TreeNode>().Any(n => n.Text == category && n.Nodes.Count == docs.Length));
        }

        /// <summary>
        /// Done only in Working mode, with exactly count rows and none left in the "In Queue"
        /// group.
        /// </summary>
        internal static void WaitCategorized(FormUser form, int count) => View.WaitFor(() =>
            form.GetModeUI() == UI_MODE.Working && Results(form).Items.Count == count
            && Results(form).Items.Cast<ListViewItem>().All(i => i.Group.Header != "In Queue"));

        private static void Drop(FormUser form, params string[] paths)
        {
            // File-drop data with the paths, as a drag from the file manager would carry.
            DataObject data = new DataObject(DataFormats.FileDrop, paths);
            // The protected OnDragDrop is called by reflection with the Copy effect.
            typeof(CViewResults).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Results(form),
                new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
        }

        [Fact]
        public void Categorize_FromMenu_BestCategoryPerRow_NoMatchUncategorized_SaveHtmlEveryRow_DuplicateSkipped()
        {
            FormTopLevel top = Connect();
            FormUser form = Project(top, "Results1");
            // One file per category and one sharing no word with either; the PDF is used later as
            // an unsupported type.
            string s = View.Doc("s.txt", "the football team scored a goal"), f = View.Doc("f.txt", "bank stock price fell");
            string x = View.Doc("x.txt", "zzzz qqqq"), pdf = View.Doc("y.pdf", "football");

            // One open-file step adds all three files.
            Assert.Equal(1, View.WithDialogs(() => Click(form, "menuCategorize"), ("DialogForm", View.OpenFiles(s, f, x))));
            WaitCategorized(form, 3);
            Assert.Equal("Sport", Group(form, "s.txt"));
            Assert.Equal("Finance", Group(form, "f.txt"));
            Assert.Equal("Uncategorized", Group(form, "x.txt"));
            // The score cell is shown as a percentage.
            Assert.EndsWith("%", Cell(form, "s.txt", "Sport"));

            // every row has its path and a relevance cell, the row that matched nothing too
            string html = SaveHtml(form, "results1.html");
            foreach (string path in new[] { s, f, x })
                Assert.Matches(">" + Path.GetFileName(path) + "</TD><TD[^>]*><a href=\"" + Regex.Escape(WebUtilityEncode(path)) + "\".*?</a></TD><TD[^>]*relevance[^>]*>[^<]*%</TD>", html);

            // a file already listed asks (skip), an unsupported extension is left out
            Assert.Equal(1, View.WithDialogs(() => Drop(form, s, pdf), ("CDlgFileDuplicate", View.Press("Skip"))));
            Assert.Equal(3, Results(form).Items.Count);
            top.Dispose();
        }

        [Fact]
        public void Results_CopyMove_IntoCategoryFolders_ThenClear()
        {
            FormTopLevel top = Connect();
            FormUser form = Project(top, "Results2");
            string s = View.Doc("s2.txt", "football goal match"), f = View.Doc("f2.txt", "money in the bank");
            Drop(form, s, f);
            WaitCategorized(form, 2);

            string copy = Path.Combine(Path.GetTempPath(), "ResultsCopy"), move = Path.Combine(Path.GetTempPath(), "ResultsMove");
            // Folders are emptied first so the File.Exists checks see only this run's output.
            if (Directory.Exists(copy)) Directory.Delete(copy, true);
            if (Directory.Exists(move)) Directory.Delete(move, true);
            Directory.CreateDirectory(copy);
            Directory.CreateDirectory(move);
            // The dialog's path is preset, so pressing OK in it accepts this folder.
            FolderBrowserDialog folder = View.Get<FolderBrowserDialog>(form, "folderBrowserDialog");

            folder.SelectedPath = copy;
            View.WithDialogs(() => Click(form, "toolbarResultCopy"), ("DialogForm", View.Press("OK")));
            // Files land in subfolders named after their result groups.
            View.WaitFor(() => form.GetModeUI() == UI_MODE.Working && File.Exists(Path.Combine(copy, "Finance", "f2.txt")));
            Assert.True(File.Exists(Path.Combine(copy, "Sport", "s2.txt")));
            // Copying keeps the source files.
            Assert.True(File.Exists(s));

            // copying again into the same folder asks before replacing
            File.WriteAllText(Path.Combine(copy, "Sport", "s2.txt"), "old");
            // Two steps: the folder dialog, then the overwrite question answered "Yes to All"; the
            // wait runs inside the action so the timer keeps answering.
            Assert.Equal(2, View.WithDialogs(() =>
                {
                    Click(form, "toolbarResultCopy");
                    View.WaitFor(() => form.GetModeUI() == UI_MODE.Working && File.ReadAllText(Path.Combine(copy, "Sport", "s2.txt")) != "old");
                },
                ("DialogForm", View.Press("OK")), ("CDlgOverwrite", View.Press("Yes to All"))));

            folder.SelectedPath = move;
            // Moving asks for confirmation before the folder dialog.
            View.WithDialogs(() => Click(form, "toolbarResultMove"), ("MessageBoxForm", View.Press("Yes")), ("DialogForm", View.Press("OK")));
            View.WaitFor(() => form.GetModeUI() == UI_MODE.Working && File.Exists(Path.Combine(move, "Finance", "f2.txt")));
            Assert.True(File.Exists(Path.Combine(move, "Sport", "s2.txt")));
            // Moving removes the sources.
            Assert.False(File.Exists(s));
            Assert.False(File.Exists(f));

            // Clearing asks through a message with a checkbox.
            View.WithDialogs(() => Click(form, "toolbarResultClear"), ("DlgMessageWithCheckbox", View.Press("Yes")));
            Assert.Empty(Results(form).Items);
            top.Dispose();
        }

        [Fact]
        public void Algorithm_Change_ReachesServer_AndChangesProximities_SaveHtml()
        {
            FormTopLevel top = Connect();
            FormUser form = Project(top, "Results3");
            string s = View.Doc("s3.txt", "football goal bank");
            ToolStripComboBox proximity = View.Get<ToolStripComboBox>(form, "comboAlgProximity");
            // Set before the drop, so the first scores come from ONE_TO_MAX.
            proximity.SelectedItem = ALGORITHM_PROXIMITY.ONE_TO_MAX;
            Drop(form, s);
            WaitCategorized(form, 1);
            string before = Cell(form, "s3.txt", "Sport");

            // the change offers re-categorizing the same files
            proximity.SelectedItem = ALGORITHM_PROXIMITY.ONE_TO_MEAN;
            ToolStripItem recategorize = View.Get<ToolStripItem>(form, "labelRecategorize");
            // The change shows the recategorize link; Available rather than Enabled is checked.
            Assert.True(recategorize.Available);
            recategorize.PerformClick();
            WaitCategorized(form, 1);
            // The other algorithm gives a different score for the same file.
            Assert.NotEqual(before, Cell(form, "s3.txt", "Sport"));

            string html = SaveHtml(form, "results3.html");
            // The page holds the new score, HTML-encoded, and the algorithm's name.
            Assert.Contains(WebUtilityEncode(Cell(form, "s3.txt", "Sport")), html);
            Assert.Contains("ONE_TO_MEAN", html);
            top.Dispose();
        }

        [Fact]
        public void CategorizedRows_OnShownForm_LeaveTheWindowAnswering()
        {
            FormTopLevel top = Connect();
            FormUser form = Project(top, "Results4");
            // Shown so the list really paints on screen.
            View.Show(top);

            // A list that repaints without end keeps the message pumping below from returning: then a
            // watchdog turns owner drawing off after a few seconds, so the test fails instead of hanging.
            bool answered = false, stuck = false;
            CViewResults view = Results(form);
            new Thread(() => { Thread.Sleep(10000); if (!answered) { stuck = true; view.OwnerDraw = false; } }) { IsBackground = true }.Start();
            Drop(form, View.Doc("s4.txt", "football goal match"), View.Doc("f4.txt", "bank money"));
            WaitCategorized(form, 2);
            // Posted to the form's queue; answered turns true only if the message loop reaches it.
            top.BeginInvoke((Action)(() => answered = true));
            View.WaitFor(() => answered);
            Assert.False(stuck, "the results list kept repainting");
            top.Dispose();
        }

        [Fact]
        public void ZeroScoreColumnRemoved_EveryColumnShowsItsOwnCategory()
        {
            FormTopLevel top = Connect();
            FormUser form = Project(top, "Results5");
            WriteCategory(top, form, "Music", View.Doc("m4.txt", "guitar song concert"));
            // Waits until the view has settled after the third category.
            View.WaitFor(() => form.GetModeUI() == UI_MODE.Working || form.GetModeUI() == UI_MODE.Initial);

            // neither file shares a word with Finance, the middle category: its column goes
            Drop(form, View.Doc("a5.txt", "football guitar"), View.Doc("b5.txt", "goal song concert"));
            WaitCategorized(form, 2);
            Assert.DoesNotContain(Results(form).Columns.Cast<ColumnHeader>(), c => c.Text == "Finance");
            foreach (string file in new[] { "a5.txt", "b5.txt" })
                foreach (string category in new[] { "Sport", "Music" })
                    Assert.NotEqual((0.0).ToString("P"), Cell(form, file, category));

            // a category renamed twice shows its latest name over its own scores
            int idMusic = top.server.ReadColCategoryClient().Single(c => c.name == "Music").ident;
            Results(form).RenameHeader(idMusic, "Songs");
            Results(form).RenameHeader(idMusic, "Tunes");
            // The latest header still sits over Music's own nonzero scores.
            Assert.NotEqual((0.0).ToString("P"), Cell(form, "b5.txt", "Tunes"));
            top.Dispose();
        }

        [Fact]
        public void DragOverAnotherGroup_MovesNothing_UntilDropped()
        {
            FormTopLevel top = Connect();
            FormUser form = Project(top, "Results6");
            // Shown so the rows have real bounds for hit testing.
            View.Show(top);
            Drop(form, View.Doc("s6.txt", "football goal match"), View.Doc("f6.txt", "bank money"));
            WaitCategorized(form, 2);

            CViewResults view = Results(form);
            ListViewItem sport = view.Items.Cast<ListViewItem>().Single(i => i.Text == "s6.txt");
            ListViewItem finance = view.Items.Cast<ListViewItem>().Single(i => i.Text == "f6.txt");
            // The drag carries the Sport row as the list's own drag creates it.
            var data = new DataObject(new CDataDragList(new[] { sport }));
            Rectangle bounds = finance.Bounds;
            // The cursor is put inside the Finance row, 5 pixels from its left edge and halfway
            // down.
            Cursor.Position = view.PointToScreen(new Point(bounds.Left + 5, bounds.Top + bounds.Height / 2));
            // Waits until hit testing at the mouse finds the Finance row.
            View.WaitFor(() => view.HitTest(view.PointToClient(Control.MousePosition)).Item == finance);
            var args = new DragEventArgs(data, 0, Cursor.Position.X, Cursor.Position.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            // Dragging over another group changes nothing yet.
            typeof(CViewResults).GetMethod("OnDragOver", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { args });
            Assert.Equal("Sport", Group(form, "s6.txt"));

            // The same arguments dropped move the row into Finance's group.
            typeof(CViewResults).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { args });
            Assert.Equal("Finance", Group(form, "s6.txt"));
            top.Dispose();
        }

        [Fact]
        public void Categorize_CloseWhileRunning_CancelsThenExits()
        {
            FormTopLevel top = Connect();
            FormUser form = Project(top, "Results7");
            // Both confirmations are turned off so closing runs without dialogs.
            ClientCategorizer.Properties.Settings.Default.isDlg_OperationCategorize = false;
            ClientCategorizer.Properties.Settings.Default.isDlg_Exit = false;
            // Forty files keep categorizing busy when the form is closed.
            Drop(form, Enumerable.Range(0, 40).Select(i => View.Doc("c" + i + ".txt", "football goal bank " + i)).ToArray());
            top.Close();
            // Close puts the view in Exit mode at once; disposal follows once the work has ended.
            Assert.Equal(UI_MODE.Exit, form.GetModeUI());
            View.WaitFor(() => top.IsDisposed);
            ClientCategorizer.Properties.Settings.Default.Reset();
        }

        /// <summary>Saves the results through the toolbar's Save Html dialog and returns the page.</summary>
        private static string SaveHtml(FormUser form, string name)
        {
            string html = Path.Combine(Path.GetTempPath(), name);
            // An old page is removed so the read below gets this run's file.
            File.Delete(html);
            View.WithDialogs(() => Click(form, "toolbarSaveHtml"), ("DialogForm", f =>
            {
                // The full path is typed into the save dialog's file-name box.
                Controls(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = html;
                View.Press("Save")(f);
            }));
            return File.ReadAllText(html);
        }

        private static string WebUtilityEncode(string text) => System.Net.WebUtility.HtmlEncode(text);

        /// <summary>
        /// Every nested control, each parent before its children, as View.All yields them.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Controls(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
    }
}
