/*
 * Runs the client's top form against the server of the shared ServerProcess fixture, through the
 * View helpers: Connect yields a connected form, and WithDialogs answers each modal dialog by a
 * script while an action runs. The first test shows a fresh form so its own start runs and the
 * licence check refuses it; the others begin from View.Connect. The tests share static state
 * (Common.gl.portTCP, Settings.Default, Program.pMainFrm) and one server, so counts are taken
 * relative to what is already there and settings are reset at the end. The "Views" collection
 * keeps these classes from running in parallel with each other.
 */
using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using ClientCategorizer;
using ClientCategorizer.Commands;
using ClientCategorizer.Properties;
using ServerInterface;
using Server.Tests;
using Xunit;

namespace Client.Tests
{
    /// <summary>
    /// The client's start against the real server: connect, open, licence check, and the project
    /// calls of FormTopLevel behind the check (needs DISPLAY).
    /// </summary>
    [Collection("Views")]
    public class ClientStartTests : IClassFixture<ServerProcess>
    {
        /// <summary>
        /// One instance per test class under IClassFixture, so every test here talks to the same
        /// server and sees projects left by earlier tests.
        /// </summary>
        private readonly ServerProcess process;
        public ClientStartTests(ServerProcess process_) { process = process_; }

        /// <summary>
        /// The text sits in a field of the message box form, read through View.Get, which also
        /// searches base types.
        /// </summary>
        private static string Text(Form box) => View.Get<string>(box, "msgbox_text");

        private FormTopLevel Connect() => View.Connect(process);

        [Fact]
        public void Start_ConnectsOpens_ThenLicenceCheckRefusesAndExits()
        {
            // The port is set before the form is built and shown, so the start that Show triggers
            // connects to the fixture's server.
            Common.gl.portTCP = process.Port;
            FormTopLevel top = new FormTopLevel();
            bool opened = false;
            // Subscribed before Show so the open raised during start is not missed; it counts only
            // when there is no error and the server also reports connected.
            top.server.eventConnection_Open += a => opened = a.Error == null && top.server.IsConnected;
            string message = null;
            // Show starts everything; WaitFor pumps messages until the form disposes itself after
            // the refusal. The one script step records the message box text and presses OK, so
            // steps is 1 only if that box appeared.
            int steps = View.WithDialogs(() => { top.Show(); View.WaitFor(() => top.IsDisposed); },
                ("MessageBoxForm", f => { message = Text(f); View.Press("OK")(f); }));

            Assert.True(opened);
            Assert.Equal(1, steps);
            Assert.Equal("Please connect to the Internet to activate the program.", message);
            Assert.False(FormTopLevel.isProgrammActivate);
        }

        [Fact]
        public void ProjectAdd_Open_ShowsView_AndDelete()
        {
            FormTopLevel top = Connect();
            // Counted first because other tests may already have added projects to the shared
            // server.
            int count = top.GetCountProjects();
            IProject2 project = top.ProjectAdd(TYPE_PROJECT.USER, "Start");
            Assert.Equal(count + 1, top.GetCountProjects());

            // Opening makes the project's view the active child, which the next asserts check.
            top.ProjectOpen(project);
            Assert.True(top.server.isProject);
            Assert.Equal("Start", top.server.nameProject);
            // the user-project view is the active child (the top form itself is not shown here)
            Assert.Same(Program.pMainFrm, View.Get<FormBase>(top, "formActive"));
            // The view is placed inside the top form.
            Assert.Same(top, Program.pMainFrm.Parent);

            // Deleting the open project also closes it, so no view stays active.
            top.ProjectDelete(project);
            Assert.False(top.server.isProject);
            Assert.False(top.server.IsProjectExist("Start"));
            Assert.Null(View.Get<FormBase>(top, "formActive"));
            top.Dispose();
        }

        [Fact]
        public void ProjectOpenWithDialog_OffersProjects_OrOpensLatest()
        {
            FormTopLevel top = Connect();
            top.ProjectAdd(TYPE_PROJECT.USER, "First");
            top.ProjectAdd(TYPE_PROJECT.USER, "Second");
            // With this setting off the project-select dialog is offered instead of opening the
            // latest project.
            Settings.Default.isLoadLatestProject = false;

            string[] offered = null;
            // One step: reads the offered names, picks "Second", ticks the dialog's only checkbox
            // (Single throws if there are more) and presses Open.
            int steps = View.WithDialogs(top.ProjectOpenWithDialog, ("CDlgProjectSelect", f =>
            {
                ListBox list = f.Controls.OfType<ListBox>().Single();
                offered = list.Items.Cast<string>().ToArray();
                list.SelectedItem = "Second";
                f.Controls.OfType<CheckBox>().Single().Checked = true;
                View.Press("Open")(f);
            }));
            Assert.Equal(1, steps);
            Assert.Contains("First", offered);
            Assert.Contains("Second", offered);
            Assert.Equal("Second", top.server.nameProject);

            // the latest project opens without the dialog once "open at start" is checked
            Assert.True(Settings.Default.isLoadLatestProject);
            Assert.Equal("Second", Settings.Default.nameLatestProject);
            // The project is closed first so the next open has to go through the start path again.
            top.server.ProjectActiveClose_Sync();
            // Zero steps means no dialog appeared: the latest project opened directly.
            Assert.Equal(0, View.WithDialogs(top.ProjectOpenWithDialog));
            Assert.Equal("Second", top.server.nameProject);

            // Cancel closes the program, with no new-project wizard on the way out
            Settings.Default.isLoadLatestProject = false;
            // Only one step runs: the WizardStep01 step stays unmatched because no wizard appears
            // after Cancel.
            Assert.Equal(1, View.WithDialogs(top.ProjectOpenWithDialog,
                ("CDlgProjectSelect", View.Press("Cancel")), ("WizardStep01", View.Press("Cancel"))));
            Assert.True(top.IsDisposed);
            // Restores the settings' defaults so later tests do not start with this test's
            // choices.
            Settings.Default.Reset();
        }

        [Fact]
        public void ThreadException_ServerErrorShown_LostConnectionReachesView_ReconnectReopensProject()
        {
            FormTopLevel top = Connect();
            FormUser form = View.Open<FormUser>(top, TYPE_PROJECT.USER, "Lost");
            ToolStripItem add = View.Get<ToolStripItem>(form, "menuCategoryAdd");
            string message = null;
            // A server error passed to the thread-exception handler is shown in a message box with
            // its own text.
            View.WithDialogs(() => Program.Application_ThreadException(null, new ThreadExceptionEventArgs(new ExceptionServer("server says no", 1))),
                ("MessageBoxForm", f => { message = Text(f); View.Press("OK")(f); }));
            Assert.Equal("server says no", message);

            // A remoting error brings the connection-lost dialog instead; Cancel leaves the client
            // disconnected and the view's add command disabled.
            int steps = View.WithDialogs(() => Program.Application_ThreadException(null, new ThreadExceptionEventArgs(new RemotingException("lost"))),
                ("CDlgConnectionLost", View.Press("Cancel")));
            Assert.Equal(1, steps);
            Assert.False(top.server.IsConnected);
            Assert.False(add.Enabled);

            // Reconnect opens the connection again and reopens the project in its view
            Assert.Equal(2, View.LoseConnectionAndReconnect(() => top.server.IsConnected && add.Enabled));
            Assert.Equal("Lost", top.server.nameProject);
            Assert.Equal(UI_MODE.Initial, form.GetModeUI());
            top.Dispose();
        }
    }
}
