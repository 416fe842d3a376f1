/*
 * Tests drive the wizard's dialogs from a script of (form type name, action) pairs. Drive starts a
 * 50 ms WinForms timer, then calls start. On each tick the timer takes the last visible open form,
 * and if its type name matches the next script entry, it posts that entry's action to the form.
 * Drive checks the script's progress right after start returns, so start must return only once the
 * dialogs are gone. Do, Set, Check, Next, Finish, Answer and AddDocs build the actions, and Doc
 * writes input files. WizardTests checks the event args passed to WizardFinish or WizardCancel;
 * WizardServerTests runs the same kind of script and reads the result back from the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClientCategorizer;
using Server.Tests;
using WizardNS;
using WizardNS.Logics;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// Drives WizardClass as the client starts it (needs DISPLAY): a timer waits for each dialog in
    /// the script to be on top and acts on it like a user.
    /// </summary>
    [Collection("Views")]
    public class WizardTests
    {
        /// <summary>
        /// Each holds the argument of the last WizardFinish or WizardCancel event; it stays null
        /// when that event was never raised.
        /// </summary>
        private WizardEventArgs finished, cancelled;

        /// <summary>
        /// The check delegate goes to the wizard. ExistingProjectName_RefusedAtStep02 shows that
        /// the delegate gets each project name, and that returning true makes step 02 refuse that
        /// name.
        /// </summary>
        private void Run(delegateCheckProject check, params (string form, Action<Form> act)[] script)
        {
            var wiz = new WizardClass(TYPE_WIZARD.START, true, check);
            // The handlers are attached before Start, so events raised while the wizard runs are
            // caught.
            wiz.WizardFinish += e => finished = e;
            wiz.WizardCancel += e => cancelled = e;
            Drive(wiz.Start, script);
        }

        internal static void Drive(Action start, params (string form, Action<Form> act)[] script)
        {
            // k is the index of the next script entry, and end is the deadline for the whole
            // script.
            int k = 0;
            // After 30 seconds each tick closes the top form, so the wizard ends and start
            // returns. The final assertion then fails because k is short.
            DateTime end = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Application.OpenForms keeps forms in opening order, so the last visible one is
                // taken as the dialog on top.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (DateTime.Now > end)
                    top?.Close();   // the script got stuck: close what is open, the wizard then ends
                else if (k < script.Length && top != null && top.GetType().Name == script[k].form)
                {
                    // Acts outside the tick, so a message box it opens still gets ticks.
                    Action<Form> act = script[k++].act;
                    // k is raised before the action is posted, so a later tick that sees the same
                    // form still on top does not run that step again.
                    top.BeginInvoke((Action)(() => act(top)));
                }
            };
            // The timer must run before start is called, because start does not return while the
            // dialogs are open; finally disposes the timer even if start throws.
            timer.Start();
            try { start(); }
            finally { timer.Dispose(); }
            // Every entry of the script must have been matched and run.
            Assert.Equal(script.Length, k);
        }

        /// <summary>
        /// The actions run in order within one posted call on the same form, so a trailing Next
        /// sees the fields already set.
        /// </summary>
        internal static Action<Form> Do(params Action<Form>[] acts) => f => { foreach (var a in acts) a(f); };
        internal static Action<Form> Set(string control, string text) => f =>
        {
            // Find searches all nested controls, and [0] throws when no control has that name.
            Control c = f.Controls.Find(control, true)[0];
            c.Focus();
            c.Text = text;
        };
        /// <summary>
        /// Checking a radio button this way also unchecks the other radio buttons in its container,
        /// as a click would.
        /// </summary>
        internal static Action<Form> Check(string radio) => f => ((RadioButton)f.Controls.Find(radio, true)[0]).Checked = true;
        private static void Press(Button b) { b.Focus(); b.PerformClick(); }
        /// <summary>
        /// Next and Finish cast to WizardBase, so they only work on the wizard's step forms.
        /// </summary>
        internal static readonly Action<Form> Next = f => Press(((WizardBase)f).NextNavigationButton);
        internal static readonly Action<Form> Finish = f => Press(((WizardBase)f).FinishNavigationButton);
        /// <summary>
        /// The search covers only the form's direct child buttons. The '&amp;' mnemonic marker is
        /// removed first, so a button text of "&amp;No" matches "No".
        /// </summary>
        internal static Action<Form> Answer(string button) => f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();

        /// <summary>Adds documents through the Add... button and the open-file dialog.</summary>
        internal static Action<Form> AddDocs(params string[] paths) => f =>
        {
            // This timer is started before the Add button is clicked, so it keeps ticking while
            // the open-file dialog is shown.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Until a form other than the step form is last in OpenForms, the tick does
                // nothing.
                Form dlg = Application.OpenForms.Cast<Form>().Last();
                if (dlg == f) return;
                // The timer is disposed at once, so it fills in and confirms only one dialog.
                timer.Dispose();
                dlg.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text =
                    string.Join(" ", paths.Select(p => "\"" + p + "\""));
                dlg.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
            timer.Start();
            ((Button)f.Controls.Find("buttonAddDocs", true)[0]).PerformClick();
        };

        internal static string Doc(string name, string text)
        {
            // All tests share one temp folder, and CreateDirectory does nothing if it already
            // exists.
            string dir = Path.Combine(Path.GetTempPath(), "WizardTests");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            // A later call with the same name overwrites the file; the returned full path is what
            // the tests compare with the model document paths.
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void UserProject_TwoCategories_FinishWithThem()
        {
            string a = Doc("a.txt", "football match goal"), b = Doc("b.txt", "stock market"), c = Doc("c.txt", "bank rate");
            // Next on step 05 goes back to step 03 for another category, and Finish on step 05
            // ends the wizard.
            Run(name => false,
                ("WizardStep01", Do(Check("radioButtonUsers"), Next)),
                ("WizardStep02", Do(Set("m_nameDB", " Alpha "), Next)),
                ("WizardStep03", Do(Set("m_nameCategory", "Sport"), Set("m_description", "games"), AddDocs(a), Next)),
                ("WizardStep05", Next),
                ("WizardStep03", Do(Set("m_nameCategory", "Finance"), AddDocs(b, c), Next)),
                ("WizardStep05", Finish));

            Assert.Null(cancelled);
            Assert.False(finished.IsPredefinedProject);
            Assert.Equal(TYPE_WIZARD.START, finished.TypeWizard);
            // The name was typed as " Alpha " and is expected back without the spaces.
            Assert.Equal("Alpha", finished.nameDatabase);
            Assert.Equal(new[] { "Sport", "Finance" }, finished.Categories.Select(x => x.Name));
            Assert.Equal("games", finished.Categories[0].Description);
            Assert.Equal(new[] { a }, finished.Categories[0].ModelDocuments);
            Assert.Equal(new[] { b, c }, finished.Categories[1].ModelDocuments);
        }

        [Fact]
        public void Step03_NeedsNameAndDocument_AndBackKeepsIt()
        {
            string a = Doc("a.txt", "football match goal");
            // The two flags record whether Next was disabled: first with a document but no name,
            // then with a name but no document.
            bool noName = true, noDoc = true;
            Run(name => false,
                ("WizardStep01", Do(Check("radioButtonUsers"), Next)),
                ("WizardStep02", Do(Set("m_nameDB", "Beta"), Next)),
                ("WizardStep03", Do(AddDocs(a), f => noName = !((WizardBase)f).NextNavigationButton.Enabled,
                    Set("m_nameCategory", "Sport"), f => ((WizardBase)f).BackNavigationButton.PerformClick())),
                ("WizardStep02", Next),
                ("WizardStep03", Do(f => ((ListBox)f.Controls.Find("m_listModelDocs", true)[0]).SetSelected(0, true),
                    f => ((Button)f.Controls.Find("buttonRemoveDocs", true)[0]).PerformClick(),
                    f => noDoc = !((WizardBase)f).NextNavigationButton.Enabled, AddDocs(a), Next)),
                ("WizardStep05", Finish));

            Assert.True(noName);
            Assert.True(noDoc);
            // A single category named "Sport" shows that the name typed before Back was kept.
            Assert.Equal("Sport", finished.Categories.Single().Name);
        }

        [Fact]
        public void Predefined_FinishesWithProjectName()
        {
            // Step 01 is left with its default choice, which leads to WizardStep02Database, where
            // Next ends the wizard; no Finish is pressed.
            Run(name => false,
                ("WizardStep01", Next),
                ("WizardStep02Database", Do(Set("m_nameDB", "Topics"), Next)));

            Assert.True(finished.IsPredefinedProject);
            Assert.Equal("Topics", finished.PredefinedProjectName);
            Assert.Empty(finished.Categories);
        }

        [Fact]
        public void ExistingProjectName_RefusedAtStep02()
        {
            var asked = new List<string>();
            // The delegate records each name it is asked about, in order. It answers true only for
            // "Taken", which brings up the message box.
            Run(name => { asked.Add(name); return name == "Taken"; },
                ("WizardStep01", Do(Check("radioButtonUsers"), Next)),
                ("WizardStep02", Do(Set("m_nameDB", "Taken"), Next)),
                ("MessageBoxForm", Answer("OK")),
                ("WizardStep02", Do(Set("m_nameDB", "Free"), Finish)));

            // The second name is checked on Finish, so the check runs on both Next and Finish.
            Assert.Equal(new[] { "Taken", "Free" }, asked);
            Assert.Equal("Free", finished.nameDatabase);
            Assert.Empty(finished.Categories);
        }

        [Fact]
        public void Cancel_RaisesWizardCancel()
        {
            // The script has no message box entry, so cancelling at step 01 must not ask for
            // confirmation.
            Run(name => false, ("WizardStep01", f => ((WizardBase)f).CancelNavigationButton.PerformClick()));

            Assert.Null(finished);
            Assert.True(cancelled.IsShowWizard);
            Assert.Equal(TYPE_WIZARD.START, cancelled.TypeWizard);
        }

        [Fact]
        public void CancelAtStep03_AsksFirst()
        {
            // At step 03 cancelling asks first: No returns to step 03, and Yes ends the wizard
            // with WizardCancel.
            Action<Form> cancel = f => ((WizardBase)f).CancelNavigationButton.PerformClick();
            Run(name => false,
                ("WizardStep01", Do(Check("radioButtonUsers"), Next)),
                ("WizardStep02", Do(Set("m_nameDB", "Gamma"), Next)),
                ("WizardStep03", cancel),
                ("MessageBoxForm", Answer("No")),
                ("WizardStep03", cancel),
                ("MessageBoxForm", Answer("Yes")));

            Assert.Null(finished);
            // The cancel event still carries the project name entered at step 02.
            Assert.Equal("Gamma", cancelled.nameDatabase);
        }
    }

    /// <summary>
    /// The client's OnWizardFinish after the wizard that ProjectOpenWithDialog starts when the
    /// server has no project: the project and its categories with their documents are on the server.
    /// </summary>
    [Collection("Views")]
    public class WizardServerTests : IClassFixture<ServerProcess>
    {
        /// <summary>
        /// xunit shares one server process across all tests of this class.
        /// </summary>
        private readonly ServerProcess process;
        public WizardServerTests(ServerProcess process_) { process = process_; }

        [Fact]
        public void OnWizardFinish_CreatesProjectAndCategoriesOnServer()
        {
            FormTopLevel top = View.Connect(process);
            string a = WizardTests.Doc("a.txt", "football match goal"), b = WizardTests.Doc("b.txt", "stock market");
            WizardTests.Drive(top.ProjectOpenWithDialog,
                ("WizardStep01", WizardTests.Do(WizardTests.Check("radioButtonUsers"), WizardTests.Next)),
                ("WizardStep02", WizardTests.Do(WizardTests.Set("m_nameDB", "Wizard"), WizardTests.Next)),
                ("WizardStep03", WizardTests.Do(WizardTests.Set("m_nameCategory", "Sport"), WizardTests.AddDocs(a), WizardTests.Next)),
                ("WizardStep05", WizardTests.Next),
                ("WizardStep03", WizardTests.Do(WizardTests.Set("m_nameCategory", "Finance"), WizardTests.AddDocs(b), WizardTests.Next)),
                ("WizardStep05", WizardTests.Finish));

            Assert.Equal("Wizard", top.server.nameProject);
            // The project name is checked at once, but the test polls until the two categories
            // hold two documents between them before it reads the lists.
            View.WaitFor(() => top.server.ReadColCategoryClient().Sum(c => c.CountDocuments) == 2);
            List<CCategory> categories = top.server.ReadColCategoryClient();
            Assert.Equal(new[] { "Sport", "Finance" }, categories.Select(c => c.name));
            Assert.Equal(new[] { a }, top.server.ReadColModelDoc(categories[0].ident).Select(d => d.path));
            Assert.Equal(new[] { b }, top.server.ReadColModelDoc(categories[1].ident).Select(d => d.path));
            // top is disposed only when every assertion before it passed.
            top.Dispose();
        }
    }
}
