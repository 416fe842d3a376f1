/*
 * Base window for the categorizer client: it embeds itself in a parent frame, runs categorization
 * requests through the server, drives project and category menus and dialogs, and copies or moves
 * categorized files into per-category folders. Categorization flows from file selection or drop
 * through CategorizeFilesPrepare, CategorizeFilesUISet and CategorizeFilesLaunchOp, and server
 * events then update the results view and the progress indicator. Copying runs on a
 * BackgroundWorker that drains a shared queue of categories, stops at the first error that needs a
 * decision, and is restarted from the UI thread after a dialog has set the policy in
 * actionResultCopy. Derived forms supply the UI for each mode through the virtual ModeUI_ hooks,
 * which SetModeUI calls before it raises ModeUIChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using ClientCategorizer.Commands;
using ClientCategorizer.InputForms;
using ClientCategorizer.Properties;
using Common;
using ServerInterface;
using WizardNS.Logics;


namespace ClientCategorizer
{
    public class FormBase : Form, IUIMode
    {
#region  Interface IUIMode
        /// <summary>
        /// Raised by SetModeUI after each mode switch, with null event arguments.
        /// </summary>
        public event EventHandler ModeUIChanged;

        public UI_MODE GetModeUI()
        { return modeUI; }
#endregion

        /// <summary>
        /// Current UI mode; SetModeUI sets it, and the categorization handlers read it to find a
        /// pending UI_MODE.Exit.
        /// </summary>
        protected UI_MODE modeUI;
        protected IMainFrame objMain;
        protected IInfoProjects infoProjects;
        /// <summary>
        /// Taken from objMain in the constructor and used for all category, project and
        /// categorization calls made from this form.
        /// </summary>
        private CategorizerClient server;
        /// <summary>
        /// Binding that makes this form follow the parent's ClientSize while embedded; null while
        /// not embedded.
        /// </summary>
        private Binding bindingParentSize;
        protected FolderBrowserDialog folderBrowserDialog;
        /// <summary>
        /// Worker that copies or moves result files; it is started again after each error dialog
        /// and resumes at the head of queueResultCopy.
        /// </summary>
        private BackgroundWorker threadResultCopy;
        /// <summary>
        /// Copy-or-move flag written by Copy before the worker starts and read once at the start of
        /// DoWork.
        /// </summary>
        private bool isMoveGlobal;
        /// <summary>
        /// Categories still to copy; the head category and its head file are the ones in progress,
        /// so both the worker and the error dialogs read the head instead of removing it early.
        /// </summary>
        private CQueueSafe<CCategoryResult> queueResultCopy;
        /// <summary>
        /// Per-error policy table: each error kind maps to an action, and AR_KEIN there lets the
        /// worker skip that error without stopping.
        /// </summary>
        private CActionResultCopy actionResultCopy;

        /// <summary>
        /// Project type, passed to the results view with each categorized file; only derived forms
        /// can set it.
        /// </summary>
        public TYPE_PROJECT TypeProject
        {
            get;
            protected set;
        }

        /// <summary>
        /// Only builds the controls; objMain, server and the copy worker stay unset, so members
        /// that use them need the other constructor.
        /// </summary>
        public FormBase()
        {
            InitializeComponent();
        }

        internal FormBase(IMainFrame main, IInfoProjects info)
        {
            objMain = main;
            infoProjects = info;
            // The server reference is copied here once; later calls go through this field or
            // straight through objMain.server.
            server = objMain.server;

            modeUI = UI_MODE.None;

            folderBrowserDialog = new FolderBrowserDialog();

            InitializeComponent();

            // The copy worker and its queue are created after the controls, and exist from here on
            // for Copy and CloseAllChildDlg.
            InitializeThreadCopy();
        }

        private void InitializeThreadCopy()
        {
            queueResultCopy = new CQueueSafe<CCategoryResult>();
            actionResultCopy = new CActionResultCopy();

            threadResultCopy = new BackgroundWorker();
            threadResultCopy.DoWork += threadResultCopy_DoWork;
            threadResultCopy.RunWorkerCompleted += threadResultCopy_Completed;
            threadResultCopy.ProgressChanged += threadResultCopy_ProgressChanged;

            // Progress reports and cancellation are both enabled because the copy indicator shows
            // per-file progress and offers a cancel button.
            threadResultCopy.WorkerReportsProgress = true;
            threadResultCopy.WorkerSupportsCancellation = true;
        }        

        /// <summary>
        /// Turns this form into a borderless child control that fills the parent's client area.
        /// </summary>
        public virtual void FormChildShow(Form formParent)
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;

            Parent = formParent;
            // The data binding keeps Size equal to the parent's ClientSize, so the child resizes
            // whenever the parent does.
            bindingParentSize = DataBindings.Add("Size", formParent, "ClientSize");
            // The parent takes this form's minimum size, and this form's own minimum is then
            // cleared so the binding is free to set any size the parent allows.
            formParent.MinimumSize = MinimumSize;
            MinimumSize = new Size(0, 0);
            Show();
        }

        /// <summary>
        /// Undoes the size binding before hiding, so a hidden child no longer follows the parent's
        /// resizing.
        /// </summary>
        public virtual void FormChildHide()
        {
            if (bindingParentSize != null)
            {
                DataBindings.Remove(bindingParentSize);
                bindingParentSize = null;
            }
            Hide();
        }

        public virtual void OnFormAboutToClose(object sender, FormClosingEventArgs e)
        {
        }

        public virtual void ProjectActiveOpen()
        { }

        public virtual void ProjectActiveClose()
        { }

        /// <summary>
        /// The base returns false, so the "results will be lost" prompts in project select and
        /// delete only appear when a derived form overrides this.
        /// </summary>
        protected virtual bool IsDocumentsInResultView()
        {
            return false;
        }

        /// <summary>
        /// Shows the project type dialog preset with typeProject; the ref value changes only when
        /// the user presses OK, and the return value says whether it did.
        /// </summary>
        public static bool DlgGetTypeProject(ref TYPE_PROJECT typeProject)
        {
            using (DlgProjectType dlgProject = new DlgProjectType())
            {
                dlgProject.TypeProject = typeProject;

                if (dlgProject.ShowDialog() != DialogResult.OK)
                    return false;

                typeProject = dlgProject.TypeProject;
            }
            
            return true;
        }

        /// <summary>
        /// Click handler for a project in the Open menu; the item's Tag carries the IProject2 set
        /// up in OnMenuProject_Open or GetAddProject.
        /// </summary>
        protected void OnProjectSetActive(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                gl.Assert(false);
                return;
            }
            IProject2 project = item.Tag as IProject2;
            if (project == null)
            {
                gl.Assert(false);
                return;
            }
            // The warning appears only while the setting is on and results are shown; ticking the
            // checkbox turns the setting off, so later switches open the project without asking.
            if (Settings.Default.isDlg_ProjectSelect && IsDocumentsInResultView())
            {

                using (DlgMessageWithCheckbox dlg = new DlgMessageWithCheckbox("Current categorization results will be lost.\nDo you want to proceed?", Properties.Resources.msgCheckBox))
                {
                    dlg.Title = "Select Project";
                    dlg.Buttons = MessageBoxButtons.YesNo;

                    if (dlg.ShowDialog() != DialogResult.Yes)
                        return;
                    if (dlg.isChecked)
                        Settings.Default.isDlg_ProjectSelect = false;
                }
            }

            objMain.ProjectOpen(project);
        }

        /// <summary>
        /// Click handler for a project in the Delete menu; it asks for confirmation, deletes
        /// through objMain and then drops matching session-added items.
        /// </summary>
        protected void OnProjectDelete(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                gl.Assert(false);
                return;
            }
            string nameProject = item.Text;
            IProject2 project = item.Tag as IProject2;
            if (project == null)
            {
                gl.Assert(false);
                return;
            }

            string caption = String.Format(Resources.tmplProjectDelete, nameProject);

            DialogResult res = MessageBox.Show(caption, "Delete Project", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes)
                return;

            bool isNeedReopenWithDlg = false;
            // Whether the project is active is read before deletion, because after ProjectDelete
            // the server can no longer report it.
            bool isActive = objMain.server.IsProjectActive(project);

            if (Settings.Default.isDlg_DeleteProject)
            {
                if (isActive && IsDocumentsInResultView())
                {
                    using (DlgMessageWithCheckbox dlg = new DlgMessageWithCheckbox("Current categorization results will be lost.\nDo you want to proceed?", Resources.msgCheckBox))
                    {
                        dlg.Title = "Delete Project";
                        dlg.Buttons = MessageBoxButtons.YesNo;

                        res = dlg.ShowDialog();
                        if (res != DialogResult.Yes)
                            return;
                        if (dlg.isChecked)
                            Settings.Default.isDlg_DeleteProject = false;
                    }
                }
                // The reopen dialog is scheduled only when the delete prompt setting is on and the
                // deleted project was the active one.
                if (isActive)
                    isNeedReopenWithDlg = true;
            }
            objMain.ProjectDelete(project);

            // Session-added menu entries are matched by their display text, so an entry with the
            // deleted project's name is removed from AddedProject.
            for (int i = 0; i < AddedProject.Count; i++)
            {
                if (AddedProject[i].Text == item.Text)
                {
                    AddedProject.Remove(AddedProject[i]);
                }
            }

            // With the active project gone, the user is asked to open another project at once.
            if (isNeedReopenWithDlg)
                objMain.ProjectOpenWithDialog();
        }

        /// <summary>
        /// Puts each word of a tool item's caption on its own line; for example "Add Files" becomes
        /// "Add" and "Files" on two lines.
        /// </summary>
        protected void ChangeSpaceForEnter(ToolStripItem item)
        {
            item.Text = item.Text.Replace(' ', '\n');
        }

        /// <summary>
        /// Name validator, also handed to CategoryInputForm; it shows a warning and returns false
        /// at the first failed check.
        /// </summary>
        protected bool IsValidNameCategory(string name, int idCategory)
        {
            // The trimmed copy is only used for the checks below; the caller's string is not
            // changed.
            name = name.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show(Resources.msgWhiteSpaceCharacters, Resources.msgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            int idx = 0;
            // idx receives the position of the offending character, which is then quoted in the
            // warning.
            if (Common.gl.IsEscapeCharPresent(name, ref idx))
            {
                string caption = string.Format("Symbol {{{0}}} is unvalid", name[idx]);
                MessageBox.Show(caption, Resources.msgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (Common.gl.IsReservedWord(name))
            {
                MessageBox.Show(Resources.msgReservedWord, Resources.msgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The duplicate check is case-insensitive and skips the category whose ident equals
            // idCategory, so a category can keep its own name or change only its case.
            List<CCategory> colCategory = server.ReadColCategoryClient();
            foreach (CCategory category in colCategory)
            {
                if (category.ident != idCategory)
                {
                    if (String.Compare(name, category.name, true) == 0)
                    {
                        gl.MessageShow(ClientCategorizer.Properties.Resources.msgCategoryNameDuplicate, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the chosen paths, or null when the dialog is not confirmed with OK.
        /// </summary>
        protected IEnumerable<string> GetFilesFromUser()
        {
            string pattern = GetFilterOpenDialog();
            using (DlgFileOpen dialog = new DlgFileOpen("", "", pattern))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;

                return dialog.FileNames;
            }
        }

        /// <summary>
        /// Builds an open-file filter from the comma-separated gl.ExtensionsFilter: one "All files"
        /// entry listing every extension, then one entry per extension.
        /// </summary>
        protected string GetFilterOpenDialog()
        {
            // Empty parts are dropped and each extension is trimmed when used, so "doc, txt" gives
            // "doc" and "txt".
            string[] colExt = gl.ExtensionsFilter.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder sb = new StringBuilder();
            sb.Append("All files(");
            foreach (string ext in colExt)
            {
                sb.Append("*.");
                sb.Append(ext.Trim());
                sb.Append(";");
            }
            // Each Remove drops the trailing separator left by the loop above; with "doc, txt" the
            // result is "All files(*.doc;*.txt)|*.doc;*.txt|*.doc|*.doc|*.txt|*.txt||".
            sb.Remove(sb.Length - 1, 1);
            sb.Append(")|");
            foreach (string ext in colExt)
            {
                sb.Append("*.");
                sb.Append(ext.Trim());
                sb.Append(";");
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append("|");
            foreach (string ext in colExt)
            {
                sb.Append("*.");
                sb.Append(ext.Trim());
                sb.Append("|");
                sb.Append("*.");
                sb.Append(ext.Trim());
                sb.Append("|");
            }

            sb.Remove(sb.Length - 1, 1);
            sb.Append("|");
            sb.Append("|");

            return sb.ToString();
        }

        /// <summary>
        /// Prepares the UI for a batch: a new run creates the category columns and switches to
        /// Categorizing, while a running one only grows the progress bar maximum.
        /// </summary>
        protected virtual void CategorizeFilesUISet(IEnumerable<FilePathInfo> colFiles)
        {
            bool state = server.threadCategorizing_IsBusy();
            if (state)
            { progressInStatus.Maximum += colFiles.Count(); }
            else
            {
                // Columns are rebuilt from the server's current categories only when no
                // categorization is running, so rows already shown keep their columns.
                ViewResults.ColumnsCreate(server.ReadColCategoryClient()); ;
                SetModeUI(UI_MODE.Categorizing);
            }

            IndicateOperation(colFiles);

            // BeginUpdate and EndUpdate wrap the row inserts so the list view redraws once for the
            // whole batch.
            ViewResults.BeginUpdate();
            foreach (FilePathInfo info in colFiles)
            { ViewResults.AddFileInQueue(info.Path); }
            ViewResults.EndUpdate();
        }

        protected virtual void CategorizeFilesLaunchOp(List<FilePathInfo> colFiles)
        { server.Categorize(colFiles); }

        /// <summary>
        /// Checks and filters the paths, sets up the UI and then asks the server to categorize; a
        /// null result from the checks stops the whole request.
        /// </summary>
        protected virtual void CategorizeFiles(IEnumerable<string> colPath)
        {
            List<FilePathInfo> colFiles = CategorizeFilesPrepare(colPath, ViewResults);
            if (colFiles == null) return;
            CategorizeFilesUISet(colFiles);
            CategorizeFilesLaunchOp(colFiles);
        }
        /// <summary>
        /// Returns the new files to categorize, or null when the request exceeds the document
        /// limit, the user cancels at a duplicate, or nothing new remains.
        /// </summary>
        protected List<FilePathInfo> CategorizeFilesPrepare(IEnumerable<string> colPath, CViewResults ViewResults)
        {
            int countDocuments = ViewResults.Items.Count;
            int countInputFiles = colPath.Count();
            // The limit counts rows already in the view plus all given paths before any filtering;
            // for example 90 shown plus 20 given is rejected when the limit is 100.
            if (countDocuments + countInputFiles > Common.gl.MAX_DOCUMENT_COUNT)
            {
                string captionWarning = String.Format(Resources.tmplRestriction_CountFile, Common.gl.MAX_DOCUMENT_COUNT);
                gl.MessageShow(captionWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            colPath = RemoveFilePathWithUnsupportedExtensions(colPath);

            // Remembers the user's duplicate answer across the loop: AR_NO skips only the current
            // file and asks again for the next duplicate, while AR_KEIN stops further prompts so
            // later duplicates are skipped silently.
            ACTION_RESULT_COPY actionDuplicate = ACTION_RESULT_COPY.AR_NONE;
            List<CFileViewResults> colExistFile = ViewResults.GetColFiles();
            CFileViewResults fileExist;
            List<FilePathInfo> colFiles = new List<FilePathInfo>();
            foreach (string path in colPath)
            {
                if (!File.Exists(path))
                {
                    gl.Assert(false);
                    continue;
                }
                // A path counts as a duplicate when it matches a row already in the view, ignoring
                // case.
                fileExist = colExistFile.Find(obj => String.Compare(obj.Path, path, true) == 0);
                if (fileExist != null)
                {
                    if (actionDuplicate != ACTION_RESULT_COPY.AR_KEIN)
                    {
                        string captionDuplicate = String.Format(Resources.tmplFileDuplicate, fileExist.Path);
                        using (CDlgFileDuplicate dlg = new CDlgFileDuplicate(captionDuplicate))
                        {
                            dlg.ShowDialog();
                            // Cancel in the duplicate dialog abandons the whole batch, including
                            // files accepted before it.
                            if (dlg.action == ACTION_RESULT_COPY.AR_CANCEL)
                                return null;
                            gl.Assert((dlg.action == ACTION_RESULT_COPY.AR_NO) || (dlg.action == ACTION_RESULT_COPY.AR_KEIN));

                            actionDuplicate = dlg.action;
                        }

                    }
                    // Duplicates are never added, whatever the user answered.
                    continue;
                }

                colFiles.Add(new FilePathInfo(path));
                ++countDocuments;
                if (countDocuments > Common.gl.MAX_DOCUMENT_COUNT)
                    break;
            }
            if (colFiles.Count <= 0)
            {
                return null;
            }
            return colFiles;
        }

        /// <summary>
        /// Keeps only paths whose extension is listed in the ExtensionsFilter app setting, compared
        /// in lower case; for example "Report.DOC" becomes "doc" and passes when "doc" is listed.
        /// </summary>
        private static IEnumerable<string> RemoveFilePathWithUnsupportedExtensions(IEnumerable<string> filePaths)
        {
            List<string> colPaths = new List<string>();

            // ", " is turned into "," before splitting, so "doc, txt" and "doc,txt" give the same
            // list.
            string[] fileExts = ConfigurationManager.AppSettings["ExtensionsFilter"].ToLower().Replace(", ", ",").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string filePath in filePaths)
            {
                try
                {
                    // Remove(0, 1) drops the leading dot; a path without an extension gives an
                    // empty string, Remove throws, and the catch below drops that path.
                    string fileExt = Path.GetExtension(filePath).ToLower().Remove(0, 1);
                    if (Array.IndexOf(fileExts, fileExt) >= 0)
                    {
                        colPaths.Add(filePath);
                    }
                }
                catch (Exception) { }
            }

            return colPaths.ToArray();
        }


        /// <summary>
        /// Static, so the list is shared by every FormBase instance; it holds menu items for
        /// projects created through the wizard in this session, and GetAddProject merges them into
        /// the project menus.
        /// </summary>
        public static List<ToolStripMenuItem> AddedProject = new List<ToolStripMenuItem>();

        #region Copy
        /// <summary>
        /// Asks for a destination folder, queues every result category and starts the worker;
        /// returns false when the dialog is dismissed or there is nothing to copy.
        /// </summary>
        protected bool Copy(bool isMove)
        {
            folderBrowserDialog.Description = isMove ? Resources.msgChooseFolder_Move : Resources.msgChooseFolder_Copy;
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                return false;

            List<CCategoryResult> colCategory = ViewResults.GetColCategory();
            int countCategories = colCategory.Count();

            if (countCategories <= 0)
            {
                gl.Assert(false);
                return false;
            }

            foreach (CCategoryResult category in colCategory)
            { queueResultCopy.Enqueue(category); }

            isMoveGlobal = isMove;
            actionResultCopy.SetStateInitial();

            // Order matters: the queue is filled and isMoveGlobal set before the worker starts,
            // since DoWork reads both. The indicator is created before the start: it reads the
            // first file of colCategory, which the worker dequeues once it runs.
            SetModeUI(UI_MODE.ResultCopy);
            IndicateOperation(colCategory);
            threadResultCopy.RunWorkerAsync();

            return true;
        }

        /// <summary>
        /// Wraps Copy with a warning for moves; enable ends up true only when the copy or move
        /// actually started.
        /// </summary>
        protected void ResultCopy(bool isMove, out bool enable)
        {
            if (isMove)
            {
                var answer = MessageBox.Show("After you move the result, new documents cannot be added to this categorization session!", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (answer == DialogResult.Yes)
                {
                    enable = true;
                    if (!Copy(isMove))
                    {
                        enable = false;
                    }
                }
                else
                {
                    enable = false;
                }

            }
            else
            {
                enable = true;
                if (!Copy(isMove))
                {
                    enable = false;
                }
            }
        }

        /// <summary>
        /// Cancel callback of the copy indicator; when the worker is not running it empties the
        /// queue and reports that nothing is being canceled.
        /// </summary>
        private bool threadResultCopy_CancelOperation()
        {
            if (!threadResultCopy.IsBusy)
            {
                gl.Assert(false);
                queueResultCopy.Clear();
                return false;
            }
            // CancelAsync only sets CancellationPending; the worker checks it after each file, so
            // the current file is finished first.
            threadResultCopy.CancelAsync();
            return true;
        }

        /// <summary>
        /// Drains the queue one category at a time into a subfolder named after the category,
        /// stopping and returning a Result_ResultCopy at the first error that has no AR_KEIN
        /// policy.
        /// </summary>
        private void threadResultCopy_DoWork(object sender, DoWorkEventArgs e)
        {
            bool isMove = isMoveGlobal;

            BackgroundWorker bw = sender as BackgroundWorker;
            string destBaseDir = folderBrowserDialog.SelectedPath;
            while (queueResultCopy.Count > 0)
            {
                // Peek instead of Dequeue keeps a failing category at the head, so the completion
                // handler can name it and a restarted worker resumes with it.
                CCategoryResult category = queueResultCopy.Peek();

                THREAD_RESULT_COPY error = THREAD_RESULT_COPY.ERR_GENERAL;
                string destDir = Path.Combine(destBaseDir, category.Name);
                // When the folder cannot be created and the policy for that error is AR_KEIN, the
                // category is dropped by the Dequeue below without copying any of its files.
                if (!thread_DirectoryCreate(destDir, ref error))
                {
                    if (actionResultCopy[error] != ACTION_RESULT_COPY.AR_KEIN)
                    {
                        e.Result = new Result_ResultCopy() { stateThread = error };
                        return;
                    }
                }
                else
                {
                    Exception ex;
                    error = threadResultCopy_CategoryCopy(category, destDir, isMove, bw, out ex);
                    if (error != THREAD_RESULT_COPY.FINISHED)
                    {
                        e.Result = new Result_ResultCopy() { stateThread = error, error = ex };
                        return;
                    }
                }
                // Reached after a finished category or a skipped folder; a finished category has
                // no files left, so it reports 1, while a skipped one reports its remaining file
                // count.
                queueResultCopy.Dequeue();
                if (category.CountFiles > 0)
                {
                    bw.ReportProgress(category.CountFiles);
                }
                else
                {
                    bw.ReportProgress(1);
                }
            }
            e.Result = new Result_ResultCopy() { stateThread = THREAD_RESULT_COPY.FINISHED };
        }

        /// <summary>
        /// Copies the category's files from the head of its file queue; each file is removed only
        /// after it is handled, so on an error or cancel it stays at the head for the dialogs and
        /// for a restart.
        /// </summary>
        private THREAD_RESULT_COPY threadResultCopy_CategoryCopy(CCategoryResult category, string destDir, bool isMove, BackgroundWorker bw, out Exception exReturn)
        {
            exReturn = null;

            CFileGeneral file;
            while ((file = category.PeekFile()) != null)
            {
                THREAD_RESULT_COPY error;
                Exception ex = null;
                try
                {
                    error = threadResultCopy_FileCopy(file, destDir, isMove);
                }
                catch (System.IO.PathTooLongException exPath)
                {
                    ex = exPath;
                    error = THREAD_RESULT_COPY.ERR_PATH_TOOLONG;
                }
                catch (System.IO.IOException exIO)
                {
                    ex = exIO;
                    error = THREAD_RESULT_COPY.ERR_IO;
                }
                catch (System.UnauthorizedAccessException exUnAccess)
                {
                    ex = exUnAccess;
                    error = THREAD_RESULT_COPY.ERR_UNAUTHORIZED_ACCESS;
                }
                catch (Exception exGeneral)
                {
                    ex = exGeneral;
                    error = THREAD_RESULT_COPY.ERR_GENERAL;
                }
                if (error != THREAD_RESULT_COPY.FINISHED)
                {
                    // An error whose policy is AR_KEIN is treated as handled: the file is dropped
                    // below and the loop goes on.
                    if (actionResultCopy[error] != ACTION_RESULT_COPY.AR_KEIN)
                    {
                        exReturn = ex;
                        return error;
                    }
                }
                // Cancellation is checked after the file is handled but before it is removed, so
                // it stays at the head of its category.
                if (bw.CancellationPending)
                { return THREAD_RESULT_COPY.CANCELED; }

                category.DequeueFile();
                // The last file of a category reports nothing here; DoWork reports once more after
                // removing the category.
                if (category.CountFiles > 0)
                { bw.ReportProgress(1); }
            }
            return THREAD_RESULT_COPY.FINISHED;
        }

        /// <summary>
        /// The reported value is not read: each progress report moves the indicator on by one
        /// document.
        /// </summary>
        private void threadResultCopy_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressResultCopyChanged(1);
        }

        /// <summary>
        /// Shows the name of the next file at the head of the queue and counts countDocuments as
        /// done; an empty queue marks the indicator as finished.
        /// </summary>
        private void ProgressResultCopyChanged(int countDocuments)
        {
            if (indicatorBkgr == null)
                return;

            if (queueResultCopy.Count <= 0)
            {
                indicatorBkgr.IndicateFinish();
                return;
            }

            CCategoryResult category = queueResultCopy.Peek();
            CFileGeneral file = category.PeekFile();
            if(file == null)
            {
                gl.Assert(false);
                return;
            }
            indicatorBkgr.NextDocument(file.Name, countDocuments);
        }

        /// <summary>
        /// Creates the category folder, which is fine when it already exists, and maps a failure to
        /// an ERRDIR_ kind through typeError; returns false on failure.
        /// </summary>
        private bool thread_DirectoryCreate(string destDir, ref THREAD_RESULT_COPY typeError)
        {
            try
            {
                Directory.CreateDirectory(destDir);
            }
            catch (System.IO.PathTooLongException)
            {
                typeError = THREAD_RESULT_COPY.ERRDIR_PATH_TOOLONG;
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                typeError = THREAD_RESULT_COPY.ERRDIR_UNAUTHORIZED_ACCESS;
                return false;
            }
            catch (Exception)
            {
                typeError = THREAD_RESULT_COPY.ERRDIR_GENERAL;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies one file into destDir, first applying the overwrite policy when the target
        /// already exists.
        /// </summary>
        private THREAD_RESULT_COPY threadResultCopy_FileCopy(CFileGeneral file, string destDir, bool isMove)
        {
            string destPath = Path.Combine(destDir, file.Name);
            bool isFileExist = File.Exists(destPath);
            if (isFileExist)
            {
                // AR_ALL overwrites every existing target and AR_KEIN skips every one; AR_YES and
                // AR_NO apply only once and reset to AR_NONE, which makes the next conflict stop
                // the worker with ERR_FILE_EXIST so the UI thread can ask.
                ACTION_RESULT_COPY action = actionResultCopy[THREAD_RESULT_COPY.ERR_FILE_EXIST];
                switch (action)
                {
                    case ACTION_RESULT_COPY.AR_ALL:
                        break;
                    case ACTION_RESULT_COPY.AR_KEIN:
                        return THREAD_RESULT_COPY.FINISHED;
                    case ACTION_RESULT_COPY.AR_NO:
                        actionResultCopy[THREAD_RESULT_COPY.ERR_FILE_EXIST] = ACTION_RESULT_COPY.AR_NONE;
                        return THREAD_RESULT_COPY.FINISHED;
                    case ACTION_RESULT_COPY.AR_YES:
                        actionResultCopy[THREAD_RESULT_COPY.ERR_FILE_EXIST] = ACTION_RESULT_COPY.AR_NONE;
                        break;
                    default:
                        gl.Assert(action == ACTION_RESULT_COPY.AR_NONE);
                        return THREAD_RESULT_COPY.ERR_FILE_EXIST;
                }
            }
            // The target is overwritten; a move is a copy followed by deleting the source, so a
            // failed delete still leaves the copy in place.
            System.IO.File.Copy(file.Path, destPath, true);
            if (isMove)
            {
                System.IO.File.Delete(file.Path);
            }
            return THREAD_RESULT_COPY.FINISHED;
        }

        /// <summary>
        /// Ends a copy run: drops any queued categories, closes the copy indicator and returns the
        /// UI to Working.
        /// </summary>
        private void OnResultCopyCompleted()
        {
            queueResultCopy.Clear();
            IndicateClose(ref indicatorBkgr);
            SetModeUI(UI_MODE.Working);
        }

        /// <summary>
        /// Runs on the UI thread when the worker stops: it ends the run on success, cancel or an
        /// unexpected exception, and otherwise asks the user about the error and restarts the
        /// worker.
        /// </summary>
        private void threadResultCopy_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                gl.MessageShow(Resources.msgError_ResultCopyUnknown);
                OnResultCopyCompleted();
                return;
            }

            Result_ResultCopy result = e.Result as Result_ResultCopy;
            // Without a result object the handler returns early, leaving the mode and the
            // indicator unchanged.
            if (result == null)
                return;

            if (result.stateThread == THREAD_RESULT_COPY.FINISHED)
            {
                gl.Assert(queueResultCopy.Count == 0);
                OnResultCopyCompleted();
                return;
            }

            if (result.stateThread == THREAD_RESULT_COPY.CANCELED)
            {
                OnResultCopyCompleted();
                return;
            }

            // The failed category, and for file errors the failed file, are still at the head
            // because the worker only peeks them before success.
            CCategoryResult category = queueResultCopy.Peek();
            CFileGeneral file = category.PeekFile();
            switch (result.stateThread)
            {
                case THREAD_RESULT_COPY.ERRDIR_PATH_TOOLONG:
                    {
                        string strError = string.Format(Resources.errtResultCopyDir_TooLong, category.Name);
                        if (!ResultCopyDirErrorProcess(THREAD_RESULT_COPY.ERRDIR_PATH_TOOLONG, strError))
                        {
                            OnResultCopyCompleted(); return;
                        }
                    }
                    break;
                case THREAD_RESULT_COPY.ERRDIR_UNAUTHORIZED_ACCESS:
                    {
                        string strError = string.Format(Resources.errtResultCopyDir_Permition, category.Name);
                        if (!ResultCopyDirErrorProcess(THREAD_RESULT_COPY.ERRDIR_UNAUTHORIZED_ACCESS, strError))
                        {
                            OnResultCopyCompleted(); return;
                        }
                    }
                    break;
                case THREAD_RESULT_COPY.ERRDIR_GENERAL:
                    {
                        string strError = string.Format(Resources.errtResultCopyDir_General, category.Name);
                        if (!ResultCopyDirErrorProcess(THREAD_RESULT_COPY.ERRDIR_GENERAL, strError))
                        {
                            OnResultCopyCompleted(); return;
                        }
                    }
                    break;
                case THREAD_RESULT_COPY.ERR_PATH_TOOLONG:
                    {
                        string strError = string.Format(Resources.errtResultCopyFile_TooLong, file.Name);
                        if (!ResultCopyErrorProcess(THREAD_RESULT_COPY.ERR_PATH_TOOLONG, strError))
                        {
                            OnResultCopyCompleted(); return;
                        }
                    }
                    break;
                case THREAD_RESULT_COPY.ERR_IO:
                    {
                        string strError;
                        // For I/O and access errors, the exception's own message is preferred over
                        // the template text when the worker captured one.
                        if (result.error == null)
                        {
                            strError = string.Format(Resources.errtResultCopyFile_IO, file.Name);
                        }
                        else
                        {
                            strError = result.error.Message;
                        }
                        if (!ResultCopyErrorProcess(THREAD_RESULT_COPY.ERR_IO, strError))
                        {
                            OnResultCopyCompleted(); return;
                        }
                    }
                    break;
                case THREAD_RESULT_COPY.ERR_UNAUTHORIZED_ACCESS:
                    {
                        string strError;
                        if (result.error == null)
                        {

                            strError = string.Format(Resources.errtResultCopyFile_Permition, file.Name);
                        }
                        else
                        {
                            strError = result.error.Message;
                        }
                        if (!ResultCopyErrorProcess(THREAD_RESULT_COPY.ERR_UNAUTHORIZED_ACCESS, strError))
                        {
                            OnResultCopyCompleted(); return;
                        }
                    }
                    break;
                case THREAD_RESULT_COPY.ERR_GENERAL:
                    {
                        string strError = string.Format(Resources.errtResultCopyFile_General, file.Name);
                        if (!ResultCopyErrorProcess(THREAD_RESULT_COPY.ERR_GENERAL, strError))
                        {
                            OnResultCopyCompleted();
                            return;
                        }
                    }
                    break;
                case THREAD_RESULT_COPY.ERR_FILE_EXIST:
                    {
                        // The overwrite answer becomes the ERR_FILE_EXIST policy; the file is
                        // still at the head, so the restarted worker checks it again with the new
                        // policy.
                        using (CDlgOverwrite dlgOverwrite = new CDlgOverwrite(file.Name))
                        {
                            dlgOverwrite.ShowDialog();
                            if (dlgOverwrite.action == ACTION_RESULT_COPY.AR_CANCEL)
                            {
                                OnResultCopyCompleted();
                                return;
                            }
                            actionResultCopy[THREAD_RESULT_COPY.ERR_FILE_EXIST] = dlgOverwrite.action;
                        }
                    }
                    break;
            }
            // Reached for every error the user did not cancel; the worker resumes from whatever
            // the dialog handlers left at the head of the queue.
            threadResultCopy.RunWorkerAsync();
        }

        /// <summary>
        /// Handles a folder error: Cancel returns false, retry leaves the queue so the folder is
        /// tried again, and skip drops the whole category and advances the indicator by its
        /// remaining files.
        /// </summary>
        private bool ResultCopyDirErrorProcess(THREAD_RESULT_COPY state, string message)
        {
            using (CDlgFileCopyError dlgError = new CDlgFileCopyError(message))
            {
                dlgError.ShowDialog();
                if (dlgError.action == ACTION_RESULT_COPY.AR_CANCEL)
                    return false;

                if (dlgError.action != ACTION_RESULT_COPY.AR_RETRY)
                {
                    CCategoryResult category = queueResultCopy.Dequeue();
                    ProgressResultCopyChanged(category.CountFiles);
                    // With AR_KEIN the same folder error is skipped later inside DoWork without
                    // another dialog.
                    if (dlgError.action == ACTION_RESULT_COPY.AR_KEIN)
                        actionResultCopy[state] = ACTION_RESULT_COPY.AR_KEIN;
                }
                return true;
            }
        }

        /// <summary>
        /// Handles a file error: retry keeps the file at the head, while skip drops that file,
        /// drops its category once empty and advances the indicator by one.
        /// </summary>
        private bool ResultCopyErrorProcess(THREAD_RESULT_COPY state, string message)
        {
            using (CDlgFileCopyError dlgError = new CDlgFileCopyError(message))
            {
                dlgError.ShowDialog();
                if (dlgError.action == ACTION_RESULT_COPY.AR_CANCEL)
                    return false;

                if (dlgError.action != ACTION_RESULT_COPY.AR_RETRY)
                {
                    CCategoryResult category = queueResultCopy.Peek();
                    category.DequeueFile();
                    if (category.CountFiles <= 0)
                    {
                        queueResultCopy.Dequeue();
                    }

                    ProgressResultCopyChanged(1);
                    // Recording AR_KEIN makes the worker skip later errors of the same kind
                    // without stopping.
                    if (dlgError.action == ACTION_RESULT_COPY.AR_KEIN)
                        actionResultCopy[state] = ACTION_RESULT_COPY.AR_KEIN;
                }
            }

            return true;
        }
#endregion


        protected void OnAbout()
        {
            using (About dlgAbout = new About(objMain.server.IsConnected))
                dlgAbout.ShowDialog();
        }

        protected void OnExit()
        {
            objMain.Exit();
        }

        /// <summary>
        /// Opens the help file next to the main module, with the extension changed to chm; for
        /// example "Client.exe" becomes "Client.chm" in the same folder.
        /// </summary>
        protected void HelpFileOpen()
        {
            Module module = Assembly.GetExecutingAssembly().GetModules()[0];
            string path = module.FullyQualifiedName;
            path = Path.ChangeExtension(path, "chm");

            try
            {
                // Process.Start opens the file with the program the shell associates with it; a
                // failure is reported in a warning box.
                Process.Start(path);
            }
            catch (Exception ex)
            {
                gl.MessageShow(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Deletes a category after confirmation; the default button is No, so pressing Enter keeps
        /// the category.
        /// </summary>
        protected void OnCategoryDelete(CCategory category)
        {
            string message = String.Format(Resources.tmplCategoryDelete, category.name);

            DialogResult answer = MessageBox.Show(message, "Remove Category", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (answer != DialogResult.Yes)
                return;

            server.DeleteCategory(category);
        }

        /// <summary>
        /// Edits a category's name and description in a dialog that validates names through
        /// IsValidNameCategory, skipping the category's own ident in the duplicate check.
        /// </summary>
        protected bool OnCategoryEdit(CCategory category)
        {
            CategoryInputForm dlgEditCategory = new CategoryInputForm(IsValidNameCategory);
            dlgEditCategory.Text = "Edit Category";
            dlgEditCategory.NameCateg = category.name;
            dlgEditCategory.Description = category.description;
            dlgEditCategory.IdCategory = category.ident;

            try
            {
                if (dlgEditCategory.ShowDialog() != DialogResult.OK)
                    return false;

                // The category object is changed here and only then sent to the server; the column
                // header is renamed only after the server accepts the update.
                category.name = dlgEditCategory.NameCateg;
                category.description = dlgEditCategory.Description;
            }
            finally
            {
                // The dialog is disposed in finally because the early return on a non-OK result
                // would otherwise skip it.
                dlgEditCategory.Dispose();
            }

            if (!server.UpdateCategory(category))
                return false;

            ViewResults.RenameHeader(category.ident, category.name);

            return true;
        }


        /// <summary>
        /// Asks for files and categorizes them, with a confirmation when more than 50 are chosen.
        /// </summary>
        protected void OnFilesCategorize()
        {
            IEnumerable<string> colPaths = GetFilesFromUser();
            if (colPaths == null)
                return;

            if (colPaths.ToList().Count() > 50)
            {
                DialogResult answer = MessageBox.Show("You are going to categorize more than 50 documents. It can take a little longer. Do you want to continue", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (answer == DialogResult.Yes)
                    CategorizeFiles(colPaths);
            }
            else
                CategorizeFiles(colPaths);
        }

        /// <summary>
        /// Starts the default browser, as found by About, at a fixed address.
        /// </summary>
        protected void OnLearnMore()
        {
            string pathDefBrowser = About.GetDefaultBrowserPath();

            Process.Start(pathDefBrowser, "http://www.categorizer.example");
        }

        /// <summary>
        /// Rebuilds the Open and Delete project menus from the server's project list sorted by
        /// name, then adds session-created projects the server does not list.
        /// </summary>
        protected void OnMenuProject_Open(ToolStripMenuItem menuProjectSelect, ToolStripMenuItem menuProjectDelete)
        {
            menuProjectSelect.DropDownItems.Clear();
            menuProjectDelete.DropDownItems.Clear();

            // Both menus are enabled whenever they were disabled, so their items can be used.
            bool isEnable = menuProjectSelect.Enabled;
            if (isEnable == false)
            {
                menuProjectSelect.Enabled = true;
                menuProjectDelete.Enabled = true;
            }

            List<IProject2> colProject = objMain.server.ReadColProjectEx();
            colProject.Sort((pr1, pr2) => pr1.name.CompareTo(pr2.name));

            foreach (IProject2 project in colProject)
            {
                bool isActive = objMain.server.IsProjectActive(project);

                //Add projects to the menu 'Open'
                ToolStripMenuItem itemProjSelect = new ToolStripMenuItem(project.name);
                itemProjSelect.Tag = project;
                menuProjectSelect.DropDownItems.Add(itemProjSelect);
                // The active project is checked and gets no click handler in the Open menu, so
                // choosing it does nothing; in the Delete menu it is checked and stays clickable.
                if (isActive)
                    itemProjSelect.Checked = true;
                else
                    itemProjSelect.Click += new EventHandler(OnProjectSetActive);

                //Add projects to the menu 'Delete'
                ToolStripMenuItem itemProjDelete = new ToolStripMenuItem(project.name);
                itemProjDelete.Tag = project;
                menuProjectDelete.DropDownItems.Add(itemProjDelete);
                itemProjDelete.Click += new EventHandler(OnProjectDelete);
                if (isActive)
                    itemProjDelete.Checked = true;
            }
            GetAddProject(menuProjectSelect, menuProjectDelete);

        }

        /// <summary>
        /// Adds menu entries for the projects in AddedProject, giving them the same tags and
        /// handlers as server-listed projects.
        /// </summary>
        protected void GetAddProject(ToolStripMenuItem menuProjectSelect, ToolStripMenuItem menuProjectDelete)
        {
            foreach (ToolStripMenuItem project in AddedProject)
            {
                if (menuProjectSelect.DropDownItems.Cast<ToolStripItem>().Any(i => i.Text == project.Text)) continue; // the server already lists it
                // The Tag of a stored item is the IProject2 saved by OnWizardFinish, so it can be
                // passed on as the project.
                bool isActive = objMain.server.IsProjectActive(project.Tag as IProject2);
                ToolStripMenuItem itemProjSelect = new ToolStripMenuItem(project.Text);
                itemProjSelect.Tag = project.Tag;
                menuProjectSelect.DropDownItems.Add(itemProjSelect);
                itemProjSelect.Click += new EventHandler(OnProjectSetActive);
                if (isActive)
                    itemProjSelect.Checked = true;

                ToolStripMenuItem itemProjDelete = new ToolStripMenuItem(project.Text);
                itemProjDelete.Tag = project.Tag;
                menuProjectDelete.DropDownItems.Add(itemProjDelete);
                itemProjDelete.Click += new EventHandler(OnProjectDelete);
                if (isActive)
                    itemProjDelete.Checked = true;
            }
        }

        /// <summary>
        /// Starts the project wizard, warning first that shown results will be lost when that
        /// prompt is enabled and documents are present.
        /// </summary>
        protected void OnProjectAdd()
        {
            if (Settings.Default.isDlg_ProjectNew && ViewResults.isDocuments)
            {
                using (DlgMessageWithCheckbox dlg = new DlgMessageWithCheckbox("Current categorization results will be lost.\nDo you want to proceed?", Resources.msgCheckBox))
                {
                    dlg.Title = "Create Project";
                    dlg.Buttons = MessageBoxButtons.YesNo;

                    if (dlg.ShowDialog() != DialogResult.Yes)
                        return;
                    if (dlg.isChecked)
                        Settings.Default.isDlg_ProjectNew = false;
                }
            }

            // IsProjectExist is handed to the wizard so it can check a project name against the
            // server.
            WizardClass wizard = new WizardClass(TYPE_WIZARD.START, true, IsProjectExist);
            wizard.WizardFinish += OnWizardFinish;
            wizard.WizardCancel += OnWizardCancel;

            wizard.ParentWindow = this;
            wizard.Start();
        }

        /// <summary>
        /// Cancelling the start wizard still stores the user's choice about showing the wizard
        /// again.
        /// </summary>
        void OnWizardCancel(WizardEventArgs e)
        {
            if (e.TypeWizard == TYPE_WIZARD.START)
                Settings.Default.isUseWizard = e.IsShowWizard;

        }

        /// <summary>
        /// Creates the project chosen in the wizard: either a user project with the categories and
        /// model documents entered there, or a TOPIC project from a predefined set.
        /// </summary>
        void OnWizardFinish(WizardEventArgs e)
        {
            //User's project
            if (e.IsPredefinedProject == false)
            {
                string name_project = e.nameDatabase;

                // The active project is closed synchronously before the new one is added and
                // opened.
                server.ProjectActiveClose_Sync();

                //USE WIZARD
                if (e.TypeWizard == TYPE_WIZARD.START)
                    Settings.Default.isUseWizard = e.IsShowWizard;

                // A null project means it was not created; then nothing is recorded or opened.
                IProject2 project = objMain.ProjectAdd(TYPE_PROJECT.PROJECT, name_project);

                if (project != null)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(name_project);
                    item.Tag = project;
                    // The item is kept in AddedProject so the project menus show the new project.
                    AddedProject.Add(item);
                    objMain.ProjectOpen(project);
                    FormUser.isAddCategory = true;
                    if (e.Categories == null) return;
                    if (e.Categories.Count <= 0) return;

                    //create all categories
                    int i = 0;
                    foreach (WizardCategory wizardCategory in e.Categories)
                    {
                        CategoryInfo category = new CategoryInfo(wizardCategory.Name, wizardCategory.Description, "");
                        var docs = wizardCategory.ModelDocuments.Select(path => new ModelDocInfo(path, i));
                        category.ModelDocAdd(docs);
                        // Each category is written separately, after the new project has been
                        // opened.
                        server.CategoryWrite(category);
                        i++;
                    }

                }
            }
            else
            //from predefined project
            {
                string nameProject = e.PredefinedProjectName;

                server.ProjectActiveClose_Sync();

                IProject2 project = objMain.ProjectAdd(TYPE_PROJECT.TOPIC, nameProject);
                if (project != null)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(nameProject);
                    item.Tag = project;
                    AddedProject.Add(item);
                }

                if (project != null)
                {
                    // For predefined projects the project count change is announced before the
                    // project is opened.
                    objMain.RaiseEvent_CountProjectsChanged();
                    objMain.ProjectOpen(project);
                }
            }
        }

        bool IsProjectExist(string nameProject)
        {
            return server.IsProjectExist(nameProject);

        }

        /// <summary>
        /// Click target of the "Re-categorization is needed." status link; the base does nothing
        /// and derived forms override it.
        /// </summary>
        protected virtual void OnRecategorize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Categorizes again every file in the results view; the paths are read before the view is
        /// reset, since the reset clears them.
        /// </summary>
        protected void OnRecategorize()
        {
            statusStrip.Cursor = Cursors.Default;

            List<CFileViewResults> colFilePath;
            //Retrieve only Path of file from CFileViewResults
            List<FilePathInfo> colFile = new List<FilePathInfo>();
            colFilePath = ViewResults.GetColFiles();
            foreach (CFileViewResults file in colFilePath)
            {
                colFile.Add(new FilePathInfo(file.Path));
            }

            ViewResults.SetInitialState();

            // The size limit and duplicate checks of CategorizeFilesPrepare are not run, because
            // the same files are sent again into an emptied view.
            CategorizeFilesUISet(colFile);
            CategorizeFilesLaunchOp(colFile);

        }

        /// <summary>
        /// Returns true only when the threshold changed and the server is connected; a changed
        /// threshold is saved even when disconnected.
        /// </summary>
        protected bool OnSettingsChange()
        {
            int oldThreshold = Settings.Default.Threshold;
            using (DlgSettings dlg = new DlgSettings(oldThreshold))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                if (oldThreshold == dlg.Threshold)
                    return false;

                Settings.Default.Threshold = dlg.Threshold;
            }
            if (!server.IsConnected)
                return false;
            return true;
        }
        /// <summary>
        /// Clears the results view, asking first while the clear prompt is enabled; ticking the
        /// checkbox disables the prompt.
        /// </summary>
        protected void OnViewResultsClear(object sender, EventArgs e)
        {
            if (Settings.Default.isDlg_ResultsClear)
            {
                using (DlgMessageWithCheckbox dlg = new DlgMessageWithCheckbox("Current categorization results will be lost.\nDo you want to proceed?", Resources.msgCheckBox))
                {
                    dlg.Title = "Clear Documents Panel";
                    dlg.Buttons = MessageBoxButtons.YesNo;

                    if (dlg.ShowDialog() != DialogResult.Yes)
                        return;

                    if (dlg.isChecked)
                        Settings.Default.isDlg_ResultsClear = false;
                }
            }

            ViewResults.SetInitialState();
        }

        /// <summary>
        /// Opens each selected file with its associated program; the item's tooltip holds the file
        /// path.
        /// </summary>
        protected void OnViewResultsDoubleClick(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem item in ViewResults.SelectedItems)
                {
                    string path = item.ToolTipText;
                    if (File.Exists(path))
                    {
                        Process p = new Process();
                        p.StartInfo.FileName = path;
                        p.StartInfo.UseShellExecute = true;
                        p.Start();
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only file-drop data is accepted; for other data the effect stays unset and the drop is
        /// refused.
        /// </summary>
        private void filesListBox_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Categorizes dropped paths, asking first when more than 50 are dropped.
        /// </summary>
        private void filesListBox_DragDrop(object sender, DragEventArgs e)
        {
            string[] dropped = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (dropped.Length > 50)
            {
                DialogResult answer = MessageBox.Show("You are going to categorize more than 50 documents. It can take a little longer. Do you want to continue", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (answer == DialogResult.Yes)
                {
                    CategorizeFiles(dropped);
                }
            }
            else
            {
                CategorizeFiles(dropped);
            }
        }
        /// <summary>
        /// Stores the mode, runs the virtual hook for it and then raises ModeUIChanged; modes not
        /// listed in the switch are stored and announced without a hook.
        /// </summary>
        protected void SetModeUI(UI_MODE mode)
        {
            modeUI = mode;

            switch (modeUI)
            {
                case UI_MODE.Categorizing: ModeUI_Categorization(); break;
                case UI_MODE.Initial: ModeUI_Initial(); break;
                case UI_MODE.ConnectionLost: ModeUI_LostConnection(); break;
                case UI_MODE.ModelDocAdd: ModeUI_AddModelDoc(); break;
                case UI_MODE.None: ModeUI_None(); break;
                case UI_MODE.ResultCopy: ModeUI_ResultCopy(); break;
                case UI_MODE.Working: ModeUI_Working(); break;
                case UI_MODE.Cust: ModeUI_Cust(); break;
            }
            if (ModeUIChanged != null)
                ModeUIChanged(this, null);
        }

        protected virtual void ModeUI_Cust()
        { }

        protected virtual void ModeUI_Categorization()
        {
        }

        protected virtual void ModeUI_Initial()
        {
        }

        protected virtual void ModeUI_LostConnection()
        { }

        protected virtual void ModeUI_AddModelDoc()
        { }

        protected virtual void ModeUI_None()
        { }

        protected virtual void ModeUI_ResultCopy()
        {
        }

        protected virtual void ModeUI_Working()
        {
        }

        /// <summary>
        /// No active project gives None and any active project gives Initial.
        /// </summary>
        protected void UpdateUI_ProjectActiveChanged()
        {
            if (!server.isProject)
            {
                SetModeUI(UI_MODE.None);
                return;
            }
            SetModeUI(UI_MODE.Initial);
        }

        /// <summary>
        /// Grows the current indicator by one document, but only when it is a model document
        /// indicator.
        /// </summary>
        protected void IndicateOperation(CategoryInfo infoCategory)
        {
            CIndicateModelDoc indicate = indicatorBkgr as CIndicateModelDoc;
            if (indicate != null)
            {
                indicatorBkgr.OnNewDocumentInQueue(1);
            }
        }
        /// <summary>
        /// Creates the copy indicator in dialog mode with the total file count and the first file's
        /// name; it does nothing when an indicator already exists.
        /// </summary>
        protected void IndicateOperation(List<CCategoryResult> colCategory)
        {
            if (colCategory.Count == 0)
                return;

            int countDocuments = 0;
            // For example categories with 3, 0 and 5 files give a total of 8 documents.
            colCategory.ForEach(category => countDocuments += category.CountFiles);

            CFileGeneral file = colCategory[0].PeekFile();
            string captionDocument = file.Name;

            if (indicatorBkgr != null)
                return;

            this.labelProcessBar.Text = ClientCategorizer.Properties.Resources.labelStatusBarCopyResults;
            IIndicatorStatusBar backProgressBar = new CIndicatorStatusBar(progressInStatus, labelProcessBar);
            // Cancel goes to threadResultCopy_CancelOperation and the background button moves the
            // indicator into the status bar.
            indicatorBkgr = new CIndicateBkgrOperation(backProgressBar, countDocuments, captionDocument, threadResultCopy_CancelOperation, OnButtonBkgr_Database);
            indicatorBkgr.SetMode(MODE_INDICATE.dialog);
        }

        /// <summary>
        /// Starts the categorization indicator in the status bar for a new run, or adds the new
        /// files to the running one.
        /// </summary>
        protected void IndicateOperation(IEnumerable<FilePathInfo> colFiles)
        {
            if (colFiles.Count() <= 0)
                return;

            if (indicatorCategorize == null)
            {
                labelProcessBar.Text = ClientCategorizer.Properties.Resources.labelStatusBarCategorization;
                IIndicatorStatusBar backProgressBar = new CIndicatorStatusBar(progressInStatus, labelProcessBar);
                indicatorCategorize = new CIndicateBkgrOperation(backProgressBar, colFiles.Count(), colFiles.First().Path, OnButtonCancelOp_Categorize, OnButtonBkgr_Categorize);
                indicatorCategorize.SetMode(MODE_INDICATE.statusBar);
            }
            else
                indicatorCategorize.OnNewDocumentInQueue(colFiles.Count());
        }

        /// <summary>
        /// Cancel callback for database work; an exception from the server counts as "not
        /// canceling".
        /// </summary>
        private bool threadDatabase_CancelOperation()
        {
            bool isCanceling = false;
            try
            {
                isCanceling = server.threadDatabase_CancelOperation();
            }
            catch (Exception)
            { }
            return isCanceling;
        }

        /// <summary>
        /// Cancel callback for categorization; an exception from the server counts as "not
        /// canceling".
        /// </summary>
        private bool OnButtonCancelOp_Categorize()
        {
            bool isCanceling = false;
            try
            {
                isCanceling = server.threadCategorize_CancelOperation();
            }
            catch (Exception)
            { }
            return isCanceling;
        }

        private bool OnButtonBkgr_Database()
        {
            indicatorBkgr.SetMode(MODE_INDICATE.statusBar);
            return true;
        }

        private bool OnButtonBkgr_Categorize()
        {
            indicatorCategorize.SetMode(MODE_INDICATE.statusBar);
            return true;
        }

        /// <summary>
        /// Counts one item per category plus its model documents; for example 2 categories with 3
        /// and 4 documents give 2 + 7 = 9.
        /// </summary>
        protected void IndicateOperation(List<CategoryInfo> colCategory, bool isThreadBusy)
        {
            CIndicateModelDoc indicateModelDoc;
            int countItems = colCategory.Count;
            if (countItems <= 0)
            {
                gl.Assert(false);
                return;
            }

            colCategory.ForEach(category => countItems += category.CountModelDoc);
            // A new indicator is created unless the current one is already a model document
            // indicator; otherwise the count is added to it.
            indicateModelDoc = indicatorBkgr as CIndicateModelDoc;

            if (indicateModelDoc == null)
            {
                string captionDoc = colCategory.First().name;

                this.labelProcessBar.Text = ClientCategorizer.Properties.Resources.labelStatusBarModelDocAdd;
                IIndicatorStatusBar backProgressBar = new CIndicatorStatusBar(progressInStatus, labelProcessBar);
                indicatorBkgr = new CIndicateModelDoc(backProgressBar, countItems, captionDoc, threadDatabase_CancelOperation, OnButtonBkgr_Database);
                indicatorBkgr.SetMode(MODE_INDICATE.dialog);
            }
            else
                indicatorBkgr.OnNewDocumentInQueue(countItems);
        }

        /// <summary>
        /// Same as the overload above, counting only the model documents, with the first document's
        /// file name as caption.
        /// </summary>
        protected void IndicateOperation(List<ModelDocInfo> colModelDoc, bool isThreadBusy)
        {
            CIndicateModelDoc indicateModelDoc;
            int countLoadDocument = colModelDoc.Count;
            if (countLoadDocument <= 0)
            {
                gl.Assert(false);
                return;
            }

            indicateModelDoc = indicatorBkgr as CIndicateModelDoc;
            if (indicateModelDoc == null)
            {
                string captionDoc = Path.GetFileName(colModelDoc.First().path);

                this.labelProcessBar.Text = ClientCategorizer.Properties.Resources.labelStatusBarModelDocAdd;
                IIndicatorStatusBar backProgressBar = new CIndicatorStatusBar(progressInStatus, labelProcessBar);
                indicatorBkgr = new CIndicateModelDoc(backProgressBar, countLoadDocument, captionDoc, threadDatabase_CancelOperation, OnButtonBkgr_Database);
                indicatorBkgr.SetMode(MODE_INDICATE.dialog);
            }
            else
                indicatorBkgr.OnNewDocumentInQueue(countLoadDocument);
        }

        /// <summary>
        /// Moves the categorization indicator to the next item named by the server, or marks it
        /// finished when there is none.
        /// </summary>
        protected void IndicateEvent(EventArgs_Categorize_ItemCategorizedEx args)
        {
            if (indicatorCategorize == null)
                return;
            if (!args.IsNextItem)
                indicatorCategorize.IndicateFinish();
            else
                indicatorCategorize.NextDocument(args.NameNextItem);
        }

        protected void IndicateEvent(EventArgs_Database args)
        {
            if (indicatorBkgr == null)
                return;
            if (!args.isNextItem)
                indicatorBkgr.IndicateFinish();
            else
                indicatorBkgr.NextDocument(args.nameNextItem);
        }

        /// <summary>
        /// A database error closes the indicator at once; otherwise it is marked finished when no
        /// item follows and then closed.
        /// </summary>
        protected void IndicateEvent(EventArgs_Database_Completed args)
        {
            if (args.Error != null)
            {
                IndicateClose(ref indicatorBkgr);
                return;
            }

            if (indicatorBkgr == null)
                return;
            if (!args.isNextItem)
                indicatorBkgr.IndicateFinish();
            IndicateClose(ref indicatorBkgr);
        }

        /// <summary>
        /// Closes the indicator and clears the caller's reference through ref, so the field can be
        /// tested for null later; a null indicator is ignored.
        /// </summary>
        protected void IndicateClose(ref CIndicateBkgrOperation indicator)
        {
            if (indicator == null)
                return;
            indicator.Close();
            indicator = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls: a left category panel, the results list view on the right and a
        /// status bar whose progress label, bar and re-categorize link start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBase));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelProject = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelProcessBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressInStatus = new System.Windows.Forms.ToolStripProgressBar();
            this.labelRecategorize = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBoxCategories = new System.Windows.Forms.GroupBox();
            this.groupBoxDocuments = new System.Windows.Forms.GroupBox();
            this.ViewResults = new ClientCategorizer.CViewResults();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderProximity = new System.Windows.Forms.ColumnHeader();
            this.statusStrip.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxDocuments.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.labelProject,
            this.labelProcessBar,
            this.progressInStatus,
            this.labelRecategorize});
            this.statusStrip.Location = new System.Drawing.Point(0, 574);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.Size = new System.Drawing.Size(992, 22);
            this.statusStrip.TabIndex = 6;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(47, 17);
            this.toolStripStatusLabel1.Text = "Project:";
            // 
            // labelProject
            // 
            this.labelProject.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelProject.Name = "labelProject";
            this.labelProject.Size = new System.Drawing.Size(53, 17);
            this.labelProject.Text = "<none>";
            // 
            // labelProcessBar
            // 
            this.labelProcessBar.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.labelProcessBar.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.labelProcessBar.Name = "labelProcessBar";
            this.labelProcessBar.Size = new System.Drawing.Size(91, 19);
            this.labelProcessBar.Text = "Categorization:";
            this.labelProcessBar.Visible = false;
            // 
            // progressInStatus
            // 
            this.progressInStatus.AutoToolTip = true;
            this.progressInStatus.Name = "progressInStatus";
            this.progressInStatus.Size = new System.Drawing.Size(150, 16);
            this.progressInStatus.Visible = false;
            // 
            // labelRecategorize
            // 
            this.labelRecategorize.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.labelRecategorize.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.labelRecategorize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelRecategorize.IsLink = true;
            this.labelRecategorize.Name = "labelRecategorize";
            this.labelRecategorize.Size = new System.Drawing.Size(173, 17);
            this.labelRecategorize.Text = "Re-categorization is needed.";
            this.labelRecategorize.Visible = false;
            this.labelRecategorize.Click += new System.EventHandler(this.OnRecategorize);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBoxCategories);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxDocuments);
            this.splitContainer1.Size = new System.Drawing.Size(992, 574);
            this.splitContainer1.SplitterDistance = 214;
            this.splitContainer1.TabIndex = 7;
            // 
            // groupBoxCategories
            // 
            this.groupBoxCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxCategories.Location = new System.Drawing.Point(0, 0);
            this.groupBoxCategories.Name = "groupBoxCategories";
            this.groupBoxCategories.Size = new System.Drawing.Size(214, 574);
            this.groupBoxCategories.TabIndex = 3;
            this.groupBoxCategories.TabStop = false;
            this.groupBoxCategories.Text = "Categories";
            // 
            // groupBoxDocuments
            // 
            this.groupBoxDocuments.Controls.Add(this.ViewResults);
            this.groupBoxDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDocuments.Location = new System.Drawing.Point(0, 0);
            this.groupBoxDocuments.Name = "groupBoxDocuments";
            this.groupBoxDocuments.Size = new System.Drawing.Size(774, 574);
            this.groupBoxDocuments.TabIndex = 4;
            this.groupBoxDocuments.TabStop = false;
            this.groupBoxDocuments.Text = "Documents";
            // 
            // ViewResults
            // 
            this.ViewResults.AllowDrop = true;
            this.ViewResults.AllowRowReorder = true;
            this.ViewResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderProximity});
            this.ViewResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewResults.Location = new System.Drawing.Point(3, 16);
            this.ViewResults.Name = "ViewResults";
            this.ViewResults.OwnerDraw = true;
            this.ViewResults.ShowItemToolTips = true;
            this.ViewResults.Size = new System.Drawing.Size(768, 555);
            this.ViewResults.TabIndex = 2;
            this.ViewResults.UseCompatibleStateImageBehavior = false;
            this.ViewResults.View = System.Windows.Forms.View.Details;
            this.ViewResults.DoubleClick += new System.EventHandler(this.OnViewResultsDoubleClick);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 225;
            // 
            // columnHeaderProximity
            // 
            this.columnHeaderProximity.Text = "Relevance";
            this.columnHeaderProximity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderProximity.Width = 70;
            // 
            // FormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 596);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormBase";
            this.Text = "FormBase";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxDocuments.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        protected System.Windows.Forms.ToolStripStatusLabel labelProject;
        internal System.Windows.Forms.ToolStripStatusLabel labelProcessBar;
        internal System.Windows.Forms.ToolStripProgressBar progressInStatus;
        protected System.Windows.Forms.ToolStripStatusLabel labelRecategorize;
        private System.Windows.Forms.GroupBox groupBoxDocuments;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderProximity;
        protected System.Windows.Forms.SplitContainer splitContainer1;
        protected System.Windows.Forms.GroupBox groupBoxCategories;
        protected CViewResults ViewResults;

        /// <summary>
        /// Indicator for copy and database operations; only one such operation shows at a time
        /// through this field.
        /// </summary>
        protected CIndicateBkgrOperation indicatorBkgr;
        /// <summary>
        /// Separate indicator for categorization, so it can run next to a copy or database
        /// indicator.
        /// </summary>
        protected CIndicateBkgrOperation indicatorCategorize;

        /// <summary>
        /// Closes both indicators if present and clears their fields.
        /// </summary>
        protected void IndicateBkgrOperationClose()
        {
            if (indicatorBkgr != null)
            {
                IndicateClose(ref indicatorBkgr);
            }
            if (indicatorCategorize != null)
            {
                IndicateClose(ref indicatorCategorize);
            }
        }

        protected void UpdateNameMainWindow()
        {
            objMain.UpdateNameMainWindow();
        }
        /// <summary>
        /// Closes the copy or database indicator and then all other top-level forms apart from this
        /// form and the main frame.
        /// </summary>
        protected void CloseAllChildDlg()
        {
            if (indicatorBkgr != null)
            {
                // The pending copy queue is emptied together with closing its indicator.
                if (queueResultCopy.Count > 0)
                {
                    queueResultCopy.Clear();
                }
                indicatorBkgr.Close();
                indicatorBkgr = null;
            }
            // Copied first: closing a form changes Application.OpenForms during the loop. Only
            // dialogs are closed, not the main frame (even while this view is not embedded in it),
            // nor other views.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form != this && form.TopLevel && form != objMain as Form)
                    form.Close();
            }
        }

        /// <summary>
        /// Marks a file that the server failed to categorize in the results view.
        /// </summary>
        protected void ServerEvent_Categorize_ItemError(EventArgs_Categorize_ItemError args)
        {
            FilePathInfo info = args.infoFile;
            ViewResults.OnFileCategorizationError(info);
        }

        /// <summary>
        /// Handles one categorized file: keeps the mode at Categorizing, moves the indicator on and
        /// adds the file's result to the view with the current project type.
        /// </summary>
        protected void ServerEvent_Categorize_ItemCategorizedEx(EventArgs_Categorize_ItemCategorizedEx args)
        {
            // A pending exit stays, so the completion event still closes.
            if (modeUI != UI_MODE.Exit)
                SetModeUI(UI_MODE.Categorizing);

            IndicateEvent(args);

            FileCategorizedInfo info = args.fileCategorized;
            ViewResults.OnFileCategorized(info, TypeProject);
        }


        /// <summary>
        /// Finishes a categorization run: marks cancellation in the view, closes the indicator,
        /// returns to Working, reports an error and closes the form if an exit was pending.
        /// </summary>
        protected void ServerEvent_Categorize_Completed(EventArgs_Categorize_Completed args)
        {
            // The exit flag is read before SetModeUI(Working) below replaces the stored mode.
            bool isExit = modeUI == UI_MODE.Exit;
            // A user cancel is detected by comparing the result with ERR_USER_CANCELED.
            if (THREAD_RESULT_CATEGORIZING.ERR_USER_CANCELED.CompareTo(args.Result) == 0)
            {
                ViewResults.OnCategorizationCancel();
            }

            IndicateClose(ref indicatorCategorize);

            SetModeUI(UI_MODE.Working);

            if (args.Error != null)
            {
                gl.MessageShow(Resources.errCategorize_Unknown);
            }
            if (isExit)
            {
                // On a pending exit, objMain.WaitControlClose is called before this form closes.
                objMain.WaitControlClose();
                Close();
            }
        }

        private void OnViewResultsDoubleClick()
        {

        }

    }
}
