using ClientCategorizer.Commands;
using ServerInterface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ClientCategorizer
{
    /// <summary>
    /// Base for forms shown embedded inside a parent form; the virtual members are hooks for
    /// derived forms.
    /// </summary>
    public class oldFormBase : Form
    {
        private IMainFrame objMain = null;
        protected IInfoProjects infoProjects = null;

        Binding bindingParentSize = null;
        private CViewResults ViewResults = null;
        public oldFormBase()
        {

        }
        internal oldFormBase(IMainFrame main, IInfoProjects info) : this()
        {
            objMain = main;
            infoProjects = info;
        }



        public virtual void FormChildShow(Form formParent)
        {
            // TopLevel must be false before Parent is set, because Windows Forms rejects a
            // top-level form as a child control.
            this.TopLevel = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Parent = formParent;
            // Binding Size to the parent's ClientSize keeps the child filling the parent as it
            // resizes.
            bindingParentSize = this.DataBindings.Add("Size", formParent, "ClientSize");


            // The child's minimum size moves to the parent so the parent cannot shrink below it.
            // The child's own minimum is cleared so it does not conflict with the binding.
            formParent.MinimumSize = this.MinimumSize;
            this.MinimumSize = new System.Drawing.Size(0, 0);

            this.Show();
        }
        public virtual void FormChildHide()
        {
            // Removing the binding stops the hidden form from tracking the parent. A second call
            // finds null and only hides the form.
            if (bindingParentSize != null)
            {
                this.DataBindings.Remove(bindingParentSize);
                bindingParentSize = null;
            }
            this.Hide();
        }

        public ServerInterface.TYPE_PROJECT TypeProject
        {
            get;
            protected set;
        }


        public virtual void OnFormAboutToClose(Object sender, FormClosingEventArgs e)
        {
        }

        public virtual void ProjectActiveOpen()
        {
        }
        public virtual void ProjectActiveClose()
        {
        }

        protected virtual Boolean IsDocumentsInResultView()
        {
            return false;
        }





        protected void OnProjectAdd()
        {
            // The stored setting is an int cast to the enum. It is overwritten only when the
            // dialog returns OK.
            TYPE_PROJECT typeProject = (TYPE_PROJECT)Properties.Settings.Default.TypeProject;
            if (DlgGetTypeProject(ref typeProject) == true)
            {
                Properties.Settings.Default.TypeProject = (int)typeProject;
            }
        }
        /// <summary>
        /// On cancel, typeProject keeps its incoming value and false is returned.
        /// </summary>
        public static Boolean DlgGetTypeProject(ref TYPE_PROJECT typeProject)
        {
            using (DlgProjectType dlg = new DlgProjectType())
            {
                dlg.TypeProject = typeProject;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                typeProject = dlg.TypeProject;
            }
            return true;
        }





        /// <summary>
        /// Both menus are rebuilt from the server's list every time they open.
        /// </summary>
        protected void OnMenuProject_Open(ToolStripMenuItem menuProjectSelect, ToolStripMenuItem menuProjectDelete)
        {
            menuProjectSelect.DropDownItems.Clear();
            menuProjectDelete.DropDownItems.Clear();

            // A disabled select menu means no active project, and the delete menu is expected to
            // be disabled too.
            if (menuProjectSelect.Enabled == false)
            {//ActiveProject не выбран. Пункты меню не доступны.
                gl.Assert(menuProjectDelete.Enabled == false);
                return;
            }

            List<IProject2> colProject = objMain.server.ReadColProjectEx();

            // Projects are sorted by name with a culture-sensitive comparison; a project with a
            // null name throws here.
            colProject.Sort((pr1, pr2) => pr1.name.CompareTo(pr2.name));//Сортируем проекты.

            foreach (IProject2 objProject in colProject)
            {
                // This makes one server call per project to find the active one.
                bool isActive = objMain.server.IsProjectActive(objProject);

                ToolStripMenuItem itemProjectSelect = new ToolStripMenuItem(objProject.name);
                itemProjectSelect.Tag = objProject;
                menuProjectSelect.DropDownItems.Add(itemProjectSelect);

                // The active project is only checked. With no click handler, choosing it again
                // does nothing.
                if (isActive == true)
                {
                    itemProjectSelect.Checked = true;

                }
                else
                {
                    itemProjectSelect.Click += new EventHandler(OnProjectSetActive);
                }



                ToolStripMenuItem itemProjectDelete = new ToolStripMenuItem(objProject.name);
                itemProjectDelete.Tag = objProject;
                menuProjectDelete.DropDownItems.Add(itemProjectDelete);

                itemProjectDelete.Click += new EventHandler(OnProjectDelete);

                // In the delete menu the active project is checked but can still be deleted.
                if (isActive == true)
                {
                    itemProjectDelete.Checked = true;
                }

            }
        }
        protected void OnProjectSetActive(Object sender, EventArgs e)
        {
            ToolStripMenuItem itemProjectSelect = sender as ToolStripMenuItem;

            if (itemProjectSelect == null)
            {
                gl.Assert(false);
                return;
            }
            IProject2 objProject = (itemProjectSelect.Tag as IProject2);
            if (objProject == null)
            {
                gl.Assert(false);
                return;
            }
            // The warning appears only while the setting is on and results are shown. Ticking the
            // checkbox turns it off for later switches.
            if (Properties.Settings.Default.isDlg_ProjectSelect == true &&
                this.IsDocumentsInResultView() == true)
            {
                using (DlgMessageWithCheckbox dlg = new DlgMessageWithCheckbox("Current categorization results will be lost.\nDo you want to proceed?", Properties.Resources.msgCheckBox))
                {
                    dlg.Title = "Select Project";
                    dlg.Buttons = MessageBoxButtons.YesNo;
                    if (dlg.ShowDialog() != DialogResult.Yes)
                    {
                        return;
                    }
                    if (dlg.isChecked == true)
                    {
                        Properties.Settings.Default.isDlg_ProjectSelect = false;
                    }
                }
            }


            objMain.ProjectOpen(objProject);
        }
        protected void OnProjectDelete(Object sender, EventArgs e)
        {
            ToolStripMenuItem itemProjectDelete = sender as ToolStripMenuItem;

            if (itemProjectDelete == null)
            {
                gl.Assert(false);
                return;
            }
            IProject2 objProject = (itemProjectDelete.Tag as IProject2);
            if (objProject == null)
            {
                gl.Assert(false);
                return;
            }




            DialogResult result;
            string message = String.Format(Properties.Resources.tmplProjectDelete, objProject.name);

            // This confirmation is always asked. The second warning is asked only for the active
            // project with results shown and the setting on.
            result = MessageBox.Show(message, "Delete Project", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                return;
            }

            bool isActive = objMain.server.IsProjectActive(objProject);



            if (Properties.Settings.Default.isDlg_DeleteProject == true)
            {

                if (isActive == true && this.IsDocumentsInResultView() == true)
                {

                    using (DlgMessageWithCheckbox dlg = new DlgMessageWithCheckbox("Current categorization results will be lost.\nDo you want to proceed?", Properties.Resources.msgCheckBox))
                    {
                        dlg.Title = "Delete Project";
                        dlg.Buttons = MessageBoxButtons.YesNo;
                        result = dlg.ShowDialog();
                        if (result != DialogResult.Yes)
                        {
                            return;
                        }
                        if (dlg.isChecked == true)
                        {
                            Properties.Settings.Default.isDlg_DeleteProject = false;
                        }
                    }
                }
            }


            objMain.ProjectDelete(objProject);
        }



        protected void ChangeSpaceForEnter(ToolStripItem item)
        {
            // Spaces become line breaks so the item text spans several lines.
            item.Text = item.Text.Replace(' ', '\n');
        }
		
        protected void OnAbout()
        {
            using (About dlg = new About(objMain.server.IsConnected))
            {
                dlg.ShowDialog();
            }
        }



        /// <summary>
        /// Returns null when the user cancels; callers must handle that.
        /// </summary>
        protected IEnumerable<string> GetFilesFromUser()
        {
            string filter = GetFilterOpenDialog();
            DlgFileOpen dlg = new DlgFileOpen("", "", filter);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            return dlg.FileNames;
        }

        /// <summary>
        /// Builds label|pattern pairs. With "doc, txt" the result is "All
        /// files(*.doc;*.txt)|*.doc;*.txt|*.doc|*.doc|*.txt|*.txt||".
        /// </summary>
        protected string GetFilterOpenDialog()
        {
            string[] arrExt = gl.ExtensionsFilter.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            StringBuilder text = new StringBuilder();

            text.Append("All files(");
            foreach (string ext in arrExt)
            {
                text.Append("*.");
                text.Append(ext.Trim());
                text.Append(";");

            }
            // Each Remove drops the trailing separator, which assumes at least one extension.
            text.Remove(text.Length - 1, 1);
            text.Append(")|");
            foreach (string ext in arrExt)
            {
                text.Append("*.");
                text.Append(ext.Trim());
                text.Append(";");

            }
            text.Remove(text.Length - 1, 1);
            text.Append("|");

            foreach (string ext in arrExt)
            {
                text.Append("*.");
                text.Append(ext.Trim());
                text.Append("|");
                text.Append("*.");
                text.Append(ext.Trim());
                text.Append("|");
            }

            text.Remove(text.Length - 1, 1);


            text.Append("|");
            text.Append("|");//Затем окончание строки фильтра - '|'	

            return text.ToString();
        }

        /// <summary>
        /// The limit is checked against the raw selection before unsupported and duplicate files
        /// are dropped. A selection can therefore be refused even if fewer files would remain, and
        /// the whole selection is then rejected.
        /// </summary>
        protected List<FilePathInfo> CategorizeFilesPrepare(IEnumerable<string> colPath, CViewResults ViewResults)//Разбираемся с дуплинкатами.
        {
            int countResultViewFiles = ViewResults.Items.Count;
            int countSelectedFiles = colPath.Count();
            if (countResultViewFiles + countSelectedFiles > Common.gl.MAX_DOCUMENT_COUNT)
            {
                string messageError = String.Format(Properties.Resources.tmplRestriction_CountFile, Common.gl.MAX_DOCUMENT_COUNT);
                Common.gl.MessageShow(messageError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }

            colPath = RemoveFilePathWithUnsupportedExtensions(colPath);
           

            ACTION_RESULT_COPY duplicateAction = ACTION_RESULT_COPY.AR_NONE;

            List<CFileViewResults> colFilesResultView = ViewResults.GetColFiles();

            List<FilePathInfo> colFilesToCategorize = new List<FilePathInfo>();
            foreach (string path in colPath)
            {
                // Files missing on disk at this point are skipped.
                if (File.Exists(path) == false)
                {
                    gl.Assert(false);
                    continue;
                }

                //Если данный fileInfo is duplicate
                CFileViewResults fileDuplicate = colFilesResultView.Find(obj => String.Compare(obj.Path, path, true) == 0);

                // Only files already in the result view count as duplicates, matched by path
                // ignoring case.
                if (fileDuplicate != null)
                {
                    // Once AR_KEIN is chosen, later duplicates are skipped without asking. AR_NO
                    // skips only this file, and the next duplicate prompts again.
                    if (duplicateAction != ACTION_RESULT_COPY.AR_KEIN)
                    {
                        string message = String.Format(Properties.Resources.tmplFileDuplicate, fileDuplicate.Path);
                        using (CDlgFileDuplicate dlg = new CDlgFileDuplicate(message))
                        {
                            dlg.ShowDialog();
                            // Cancel abandons the whole selection, including files already
                            // accepted.
                            if (dlg.action == ACTION_RESULT_COPY.AR_CANCEL)
                            {
                                return null;
                            }

                            gl.Assert(dlg.action == ACTION_RESULT_COPY.AR_NO || dlg.action == ACTION_RESULT_COPY.AR_KEIN);
                            duplicateAction = dlg.action;
                        }
                    }

                    continue;
                }
                colFilesToCategorize.Add(new FilePathInfo(path));

                countResultViewFiles++;
                if (countResultViewFiles > gl.MAX_DOCUMENT_COUNT)
                {
                    break;
                }
            }

            // Null, not an empty list, signals that there is nothing to categorize.
            return colFilesToCategorize.Count > 0 ? colFilesToCategorize : null;
        }

        private static IEnumerable<string> RemoveFilePathWithUnsupportedExtensions(IEnumerable<string> filePaths)
        {
            List<string> newFilePaths = new List<string>();

            // Only ", " is collapsed, so entries with other spacing do not match. A missing key
            // throws outside the try and reaches the caller.
            var extensions = ConfigurationManager.AppSettings["ExtensionsFilter"].ToLower().Replace(", ", ",").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var path in filePaths)
            {
                try
                {
                    // A path with no extension gives an empty extension, and Remove throws on it.
                    // The catch drops such paths together with any path that Path rejects.
                    string extension = Path.GetExtension(path).ToLower().Remove(0, 1);
                    if (Array.IndexOf(extensions, extension) < 0) continue;
                    newFilePaths.Add(path);
                }
                catch (Exception) { }
            }
            return newFilePaths.ToArray();
        }
    }
}
