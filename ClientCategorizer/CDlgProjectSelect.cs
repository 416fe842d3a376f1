/*
 * Fills a list box with the names of the given projects, in list order, and preselects the current
 * project or else the first one. The selected index is mapped back into the same list to hand out
 * the chosen project. Buttons close the dialog with OK, No or Cancel, and a double click on the
 * list acts as OK. A check box exposes whether the project should open at start.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ServerInterface;

namespace ClientCategorizer
{
    /// <summary>
    /// Choice of the project to open: OK opens the selected one, No starts a new project, Cancel
    /// leaves the program.
    /// </summary>
    public class CDlgProjectSelect : Form
    {
        /// <summary>
        /// Kept so that a list box index maps straight back to a project. The two stay aligned
        /// because each project is added once, in order.
        /// </summary>
        private readonly List<IProject2> colProject;
        private readonly ListBox listProjects;
        private readonly CheckBox checkLoadProject;

        public CDlgProjectSelect(List<IProject2> colProject_, IProject2 projectCurrent)
        {
            colProject = colProject_;
            listProjects = new ListBox { Location = new Point(12, 12), Size = new Size(260, 134) };
            foreach (IProject2 project in colProject)
            {
                int index = listProjects.Items.Add(project.name);
                // Names are compared case-sensitively here. If several projects share the current
                // name, the last match stays selected.
                if (projectCurrent != null && project.name == projectCurrent.name)
                    listProjects.SelectedIndex = index;
            }
            // With no match, the first entry is selected so Open returns a project. An empty list
            // keeps index -1, and project then returns null.
            if (listProjects.SelectedIndex < 0 && listProjects.Items.Count > 0)
                listProjects.SelectedIndex = 0;
            checkLoadProject = new CheckBox { Text = "Open this project at start", Location = new Point(12, 152), Size = new Size(260, 20) };
            Button buttonOK = new Button { Text = "Open", Location = new Point(35, 180), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button buttonNew = new Button { Text = "New...", Location = new Point(116, 180), Size = new Size(75, 25), DialogResult = DialogResult.No };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(197, 180), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            // Setting the form's DialogResult closes it when it is shown modally, so a double
            // click behaves like the Open button.
            listProjects.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { listProjects, checkLoadProject, buttonOK, buttonNew, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Text = "Select Project";
            ClientSize = new Size(284, 216);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public bool IsLoadProject
        {
            get { return checkLoadProject.Checked; }
            set { checkLoadProject.Checked = value; }
        }

        /// <summary>
        /// The selected project, or null.
        /// </summary>
        public IProject2 project
        {
            // SelectedIndex is -1 when nothing is selected, for example when the list is empty.
            get { return listProjects.SelectedIndex < 0 ? null : colProject[listProjects.SelectedIndex]; }
        }
    }
}
