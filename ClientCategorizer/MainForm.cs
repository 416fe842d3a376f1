/*
 * Main window of the categorization client. Toolbar, menu and context-menu items are bound to
 * command objects, and handlers call a shared CategorizerClient to add, edit and delete categories
 * and model documents and to categorize files. The server answers later through events.
 * EventsConnect subscribes to them when a project opens, and their handlers update the category
 * tree (ViewCategory), the results list (ViewResults) and the UI mode. Closing during a database
 * or categorization run asks the server to cancel, sets Exit mode and keeps the form open; the
 * matching Completed handler then sees Exit and closes it. A lost connection leads to a dialog,
 * then a chain of asynchronous connect steps with timed retries, then a reload of the last
 * project.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using ClientCategorizer.Commands;
using ClientCategorizer.InputForms;
using WizardNS;
using WizardNS.Logics;

using Common;
using ClientCategorizer.Properties;
using Microsoft.Win32;
using ServerInterface;

namespace ClientCategorizer 
{
	/// <summary>
	/// Main user form. It holds one CategorizerClient, from the main frame or made here, and also
	/// stores it in gl.server.
	/// </summary>
	public class FormUser : FormBase
	{
		// Set when a new project was opened from the wizard; nothing reads it yet.
		internal static bool isAddCategory;

		/// <summary>
		/// Delay in seconds before a timed reconnect attempt; the timer gets it multiplied by 1000,
		/// so 60 becomes 60000 ms.
		/// </summary>
		private readonly int RECONNECT_TIME = 60;
		/// <summary>
		/// Timed retries allowed after the user asks to reconnect. With 3 there is one immediate
		/// attempt plus up to three timed ones, four in total, before the lost-connection dialog
		/// appears again.
		/// </summary>
		private readonly int RECONNECT_COUNT = 3;
		private static readonly object _lock = new object();
		/// <summary>
		/// One wait overlay per form, shown by ShowWaitControl and removed by CloseWaitControl.
		/// </summary>
		private readonly WaitControl _waitControl = new WaitControl();
		/// <summary>
		/// Because they are static, this lock and the active flag below are shared by every
		/// FormUser instance, not kept per window.
		/// </summary>
		private static readonly object _lockForWaitControl = new object();
		private static Boolean _waitControlIsActive = false;

		private CategorizerClient server;

		/// <summary>
		/// Read in ServerEvent_Connection_Open: only Reconnect leads to ProjectReload after the
		/// connection opens.
		/// </summary>
		private REASON_TOLOAD reasonToLoad;
		/// <summary>
		/// When true, OnFormAboutToClose returns at once and skips every prompt and cancel step.
		/// </summary>
		private bool isCloseSilent;
		/// <summary>
		/// The chosen algorithms start at their enum's default value until a combo selection
		/// changes them. CategorizeFiles passes both to the server before each run.
		/// </summary>
		private ALGORITHM_PROXIMITY _algProximity;
		private ALGORITHM_WORDS_USAGE _algWordsUsage;

		private enum REASON_TOLOAD { FirstRun, Reconnect }

		/// <summary>
		/// One-shot timer for the next reconnect attempt. attemptToReconnect counts the timed
		/// retries still left.
		/// </summary>
		private System.Threading.Timer timerReconnect = null;
		private int attemptToReconnect;

		private enum THREAD_RESULT_MODELDOC { FINISHED, CANCELED, ERROR }

		/// <summary>
		/// Shares the main frame's client rather than making a new one, so this form and the frame
		/// use the same connection.
		/// </summary>
		public FormUser(IMainFrame main, IInfoProjects info) : base(main, info)
		{
			TypeProject = TYPE_PROJECT.WITH_DOCUMENTS;

			server = main.server;
			gl.server = server;

			InitializeForm();
		}

		/// <summary> Constructor for temp
		/// </summary>
		public FormUser() : base(null, null)
		{
			// With no main frame the form makes its own client; base gets null for both main frame
			// and project info.
			server = new CategorizerClient();

			gl.server = server;
			InitializeForm();
		}
	
		/// <summary>
		/// Puts the fields in their start state, then builds the UI. InitializeComponent must run
		/// first, because every later step uses controls it creates.
		/// </summary>
		private void InitializeForm()
		{
			isCloseSilent = false;
			reasonToLoad  = REASON_TOLOAD.FirstRun;
			
			timerReconnect = null;
			attemptToReconnect = 0;

			InitializeComponent();
			InitializeUI();
			InitializeAlgButtons(); 
			// An unregistered copy offers Register in the Help menu.
			if (!Protection.isRegistered)
				MenuEnterKeyAdd();
			SetupOpenDialogFilter();
			
			// Taken after the designer has set the client size, so the window can't be shrunk
			// below its designed size.
			MinimumSize = Size;

			KeyDown += control_KeyDown; 
			// With maxDepth 2 the F1 handler reaches the form's children and grandchildren only;
			// deeper controls don't get it.
			AddEventRecursive(this, control_KeyDown, 0, 2);
			
			ChangeSpaceForEnter(toolbarProjectAdd);
			ChangeSpaceForEnter(toolbarResultCopy);
			ChangeSpaceForEnter(toolbarResultMove);
			ChangeSpaceForEnter(toolbarModelDocAdd);
			ChangeSpaceForEnter(toolbarModelDocDelete);
			ChangeSpaceForEnter(toolbarCategoryAdd);
			ChangeSpaceForEnter(toolbarCategoryEdit);
			ChangeSpaceForEnter(toolbarCategoryDelete);
		}

		/// <summary>
		/// Walks the control tree depth-first and attaches the handler to each child it visits.
		/// Called with 0 and 2: depth 0 handles the form's children, depth 1 their children, and
		/// depth 2 returns at once.
		/// </summary>
		private void AddEventRecursive(Control control, KeyEventHandler handler, int currentDepth, int maxDepth)
		{
			if (currentDepth >= maxDepth)
				return;

			foreach (Control child in control.Controls)
			{
				child.KeyDown += handler;
				AddEventRecursive(child, handler, currentDepth + 1, maxDepth);
			}
		}

		private void SetupOpenDialogFilter()
		{
			openFileDialogDocs.Filter = GetFilterOpenDialog();
		}
		
		/// <summary>
		/// Each connector pairs a new command object with one toolbar, menu or context item. The
		/// same action gets a separate command instance for each of its places in the UI.
		/// </summary>
		private void InitializeUI()
		{
			new CommandToUIElementConnector( 
				new CommandCategoryAdd(this), 
				new UIToolStrip(toolbarCategoryAdd));
			new CommandToUIElementConnector(
				new CommandCategoryAdd(this),
				new UIToolStrip(menuCategoryAdd));
			new CommandToUIElementConnector(
				new CommandCategoryAdd(this),
				new UIToolStrip(contextCategoryAdd));

			new CommandToUIElementConnector(
				new CommandCategoryEdit(this, ViewCategory),
				new UIToolStrip(toolbarCategoryEdit));
			new CommandToUIElementConnector(
				new CommandCategoryEdit(this, ViewCategory),
				new UIToolStrip(menuCategoryEdit));
			new CommandToUIElementConnector(
				new CommandCategoryEdit(this, ViewCategory),
				new UIToolStrip(contextCategoryEdit));

			new CommandToUIElementConnector(
				new CommandCategoryDel(this, ViewCategory),
				new UIToolStrip(toolbarCategoryDelete));
			new CommandToUIElementConnector(
				new CommandCategoryDel(this, ViewCategory),
				new UIToolStrip(menuCategoryDelete));
			new CommandToUIElementConnector(
				new CommandCategoryDel(this, ViewCategory),
				new UIToolStrip(contextCategoryDelete));

			new CommandToUIElementConnector(
				new CommandModelDocAdd(this, ViewCategory), 
				new UIToolStrip(toolbarModelDocAdd));
			new CommandToUIElementConnector(
				new CommandModelDocAdd(this, ViewCategory),
				new UIToolStrip(menuModelDocAdd));
			new CommandToUIElementConnector(
				new CommandModelDocAdd(this, ViewCategory),
				new UIToolStrip(contextModelDocAdd));

			new CommandToUIElementConnector(
				new CommandModelDocDel(this, ViewCategory),
				new UIToolStrip(toolbarModelDocDelete));
			new CommandToUIElementConnector(
				new CommandModelDocDel(this, ViewCategory),
				new UIToolStrip(menuModelDocDelete));
			new CommandToUIElementConnector(
				new CommandModelDocDel(this, ViewCategory),
				new UIToolStrip(contextModelDocDelete));

			new CommandToUIElementConnector(
				new CommandProjectAdd(this, infoProjects),
				new UIToolStrip(menuProjectAdd));
			new CommandToUIElementConnector(
				new CommandProjectAdd(this, infoProjects),
				new UIToolStrip(toolbarProjectAdd));
			
			new CommandToUIElementConnector(
				new CommandProjectSelect(this, infoProjects),
				new UIToolStrip(menuProjectSelect));

			new CommandToUIElementConnector(
				new CommandProjectDelete(this, infoProjects),
				new UIToolStrip(menuProjectDelete));

			new CommandToUIElementConnector(
				new CommandCategorize(this, ViewCategory),
				new UIToolStrip(toolbarCategorize));
			new CommandToUIElementConnector(
				new CommandCategorize(this, ViewCategory),
				new UIToolStrip(menuCategorize));
		}

		/// <summary>
		/// While results are copied or moved, Exit and the result buttons are disabled.
		/// </summary>
		protected override void ModeUI_ResultCopy()
		{
			menuExit.Enabled = false;
			EnableUI_ResultButtons(false);
		}

		protected override void ModeUI_None()
		{
			menuExit.Enabled = true;
			EnableRecategorize(false);
			EnableUI_ResultButtons(false);
			IndicateBkgrOperationClose();
			ViewCategory.Clear();
			ViewResults.SetInitialState();
			labelProject.Text = "<none>";
			UpdateNameMainWindow();
		}

		/// <summary>
		/// After a lost connection, Exit stays available and the result buttons follow whether the
		/// list still has items.
		/// </summary>
		protected override void ModeUI_LostConnection()
		{
			menuExit.Enabled = true;
			EnableRecategorize(false);
			EnableUI_ResultButtons();
			IndicateBkgrOperationClose();
		}

		/// <summary>
		/// A freshly opened project: the category tree is reloaded from the server and the label
		/// shows the project name.
		/// </summary>
		protected override void ModeUI_Initial()
		{
			menuExit.Enabled = true;
			EnableRecategorize(false);
			EnableUI_ResultButtons(false);
			IndicateBkgrOperationClose();
			ViewCategoryInitialize();
			ViewResults.SetInitialState();
			labelProject.Text = server.nameProject;
			UpdateNameMainWindow();
		}

		protected override void ModeUI_Working()
		{
			menuExit.Enabled = true;
			EnableUI_ResultButtons();
		}

		/// <summary>
		/// During categorization or model-document adding, Exit is disabled so the run can't be
		/// abandoned from the menu.
		/// </summary>
		protected override void ModeUI_Categorization()
		{
			menuExit.Enabled = false;
			EnableUI_ResultButtons(false);
		}

		protected override void ModeUI_AddModelDoc()
		{
			menuExit.Enabled = false;
			EnableRecategorize(false);
			EnableUI_ResultButtons(false);
		}

		/// <summary>
		/// Disables or enables the main panels, the category context menu, the toolbar and the menu
		/// together while the wait overlay is shown.
		/// </summary>
		private void EnableUI_WaitControl(bool isEnable)
		{
			splitContainer1.Enabled = isEnable;
			contextTopViewCategory.Enabled = isEnable;
			toolStrip.Enabled = isEnable;
			menuStrip.Enabled = isEnable;
		}

		/// <summary>
		/// Result buttons follow the list: for example, 0 items disables them and 3 items enables
		/// them.
		/// </summary>
		private void EnableUI_ResultButtons()
		{
			Boolean isEnable = ViewResults.Items.Count > 0;
			EnableUI_ResultButtons(isEnable);
		}

		private void EnableUI_ResultButtons(Boolean isEnable)
		{
			toolbarResultClear.Enabled  = isEnable;
			toolbarResultCopy.Enabled   = isEnable;
			toolbarResultMove.Enabled   = isEnable;
		}

		/// <summary>
		/// Re-categorizing needs both a non-empty results list and at least one model document in
		/// the tree. With 5 results and no model document it stays hidden.
		/// </summary>
		private void EnableRecategorize()
		{
			bool is_docResults = ViewResults.Items.Count > 0;
			bool is_docModel   = ViewCategory.IsModelDocPresent();

			bool isEnable = is_docModel && is_docResults;
			EnableRecategorize(isEnable);
		}

		private void EnableRecategorize(bool isEnable)
		{
			labelRecategorize.Visible = isEnable;
			toolbarReCategorize.Enabled = isEnable;
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OnExit();
		}

		/// <summary>
		/// Each handler added in EventsConnect is removed here. The two must stay symmetric, or a
		/// project reopen would deliver each server event twice.
		/// </summary>
		private void EventsDisconnect()
		{
			server.eventDatabase_Completed          -= ServerEvent_Database_Completed;
			server.eventDatabase_ItemAdded          -= ServerEvent_Database_OnItemAdded;
			server.eventDatabase_ItemDeleted        -= ServerEvent_Database_OnItemDeleted;
			server.eventDatabase_ItemMoved          -= ServerEvent_Database_OnItemMoved;
			server.eventDatabase_ErrorItemAdd       -= ServerEvent_Database_OnErrorItemAdd;
			server.eventDatabase_ErrorItemDel       -= ServerEvent_Database_OnErrorItemDel;
			server.eventDatabase_ErrorItemMove      -= ServerEvent_Database_OnErrorItemMove;
			server.eventCategorize_Completed        -= ServerEvent_Categorize_Completed;
			server.eventCategorize_ItemCategorizedEx -= ServerEvent_Categorize_ItemCategorizedEx;
			server.eventCategorize_ItemError        -= ServerEvent_Categorize_ItemError;
		}

		private void EventsConnect()
		{
			server.eventDatabase_Completed          += ServerEvent_Database_Completed;
			server.eventDatabase_ItemAdded          += ServerEvent_Database_OnItemAdded;
			server.eventDatabase_ItemDeleted        += ServerEvent_Database_OnItemDeleted;
			server.eventDatabase_ItemMoved          += ServerEvent_Database_OnItemMoved;
			server.eventDatabase_ErrorItemAdd       += ServerEvent_Database_OnErrorItemAdd;
			server.eventDatabase_ErrorItemDel       += ServerEvent_Database_OnErrorItemDel;
			server.eventDatabase_ErrorItemMove      += ServerEvent_Database_OnErrorItemMove;
			server.eventCategorize_Completed        += ServerEvent_Categorize_Completed;
			server.eventCategorize_ItemCategorizedEx += ServerEvent_Categorize_ItemCategorizedEx;
			server.eventCategorize_ItemError        += ServerEvent_Categorize_ItemError;
		}

		/// <summary>
		/// Runs on FormClosing. An active model-document add or categorization is confirmed (the
		/// prompt can be switched off), then cancelled. If the cancel is accepted, the close is
		/// held back and the mode becomes Exit. The Completed handler then calls OnExit. After
		/// that, losing results from the results list is confirmed.
		/// </summary>
		public override void OnFormAboutToClose(object sender, FormClosingEventArgs e)
		{
			if (isCloseSilent)
				return;

			if (modeUI == UI_MODE.ModelDocAdd)
			{
				if (Settings.Default.isDlg_OperationDatabase)
				{
					using (var dlg = new DlgMessageWithCheckbox("Operation Add model documents is in process.\nDo you want to proceed?", Resources.msgCheckBox))
					{
						dlg.Title = "Exit SolreDor";
						dlg.Buttons = MessageBoxButtons.YesNo;
						DialogResult result = dlg.ShowDialog();
						// In this dialog the "don't ask" choice is saved even when the user
						// answers No.
						if (dlg.isChecked)
							Settings.Default.isDlg_OperationDatabase = false;
						if (result != DialogResult.Yes)
						{
							e.Cancel = true;
							return;
						}
					}
				}

				// If the server does not accept the cancel request, the code falls through to the
				// categorizing and results checks below.
				if (server.threadDatabase_CancelOperation())
				{
					// The overlay disables the UI until the Completed event closes it and exits.
					ShowWaitControl("Canceling operation...");
					SetModeUI(UI_MODE.Exit);
					e.Cancel = true;
					return;
				}
			}

			if (modeUI == UI_MODE.Categorizing)
			{
				if (Settings.Default.isDlg_OperationCategorize)
				{
					using (var dlg = new DlgMessageWithCheckbox("Operation Categorize is in process.\nDo you want to proceed?", Resources.msgCheckBox))
					{
						dlg.Title = "Exit SolreDor";
						dlg.Buttons = MessageBoxButtons.YesNo;
						DialogResult result = dlg.ShowDialog();
						if (dlg.isChecked)
							Settings.Default.isDlg_OperationCategorize = false;
						if (result != DialogResult.Yes)
						{
							e.Cancel = true;
							return;
						}
					}
				}

				if (server.threadCategorize_CancelOperation())
				{
					ShowWaitControl("Canceling operation...");
					SetModeUI(UI_MODE.Exit);
					e.Cancel = true;
					return;
				}
			}

			// With an empty results list there is nothing to lose, so the close goes ahead without
			// a prompt.
			if (!ViewResults.isDocuments)
				return;

			if (!Settings.Default.isDlg_Exit)
				return;

			using (var dlg = new DlgMessageWithCheckbox("Current categorization results will be lost.\nDo you want to proceed?", Resources.msgCheckBox))
			{
				dlg.Title = "Exit SolreDor";
				dlg.Buttons = MessageBoxButtons.YesNo;
				if (dlg.ShowDialog() != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
				// Unlike the two dialogs above, here the checkbox is saved only after Yes; a No
				// returns before this line.
				if (dlg.isChecked)
					Settings.Default.isDlg_Exit = false;
			}
		}

		protected override bool IsDocumentsInResultView()
		{
			return ViewResults.isDocuments;
		}

		private void OnMenuProject_Open(object sender, EventArgs e)
		{
			OnMenuProject_Open(menuProjectSelect, menuProjectDelete);
		}

		/// <summary>
		/// Refuses once the server's category count reaches the limit. Otherwise it sends the new
		/// category to the server; the tree node appears later, in
		/// ServerEvent_Database_OnItemAdded.
		/// </summary>
		private void OnCategoryAdd(object sender, EventArgs e)
		{
			if (server.CountCategory >= Common.gl.MAX_CATEGORY_COUNT)
			{
				string message = string.Format(Resources.tmplRestriction_CountCategory, Common.gl.MAX_CATEGORY_COUNT);
				gl.MessageShow(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			using (var dlg = new CategoryInputForm(IsValidNameCategory) { Text = "Add Category" })
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return;

				var info = new CategoryInfo(dlg.NameCateg, dlg.Description, "");
				server.CategoryWrite(info);
				IndicateOperation(info);
			}
		}

		/// <summary>
		/// Edits the selected category in a dialog, saves it to the server, renames the matching
		/// results column and updates the tree node. Any exception is only written to the error
		/// log.
		/// </summary>
		private void OnCategoryEdit(object sender, EventArgs e)
		{
			CCategory category;
			if (!ViewCategory.GetCategorySelected(out category))
				return;

			try
			{
				var dlg = new CategoryInputForm(IsValidNameCategory)
				{
					Text = "Edit Category",
					NameCateg = category.name,
					Description = category.description,
					IdCategory = category.ident
				};
				if (dlg.ShowDialog() != DialogResult.OK)
					return;

				category.name = dlg.NameCateg;
				category.description = dlg.Description;
				server.UpdateCategory(category);
				ViewResults.RenameHeader(category.ident, category.name);

				category.name = dlg.NameCateg;
				category.description = dlg.Description;
				ViewCategory.UpdateCategorySelected(category);
			}
			catch (Exception ex)
			{
				LoggerNs.Logs.AddErrorLog("OnCategoryEdit: " + ex);
			}
		}

		/// <summary>
		/// Asks with No as the default button, then asks the server to delete. The tree and results
		/// change only when the ItemDeleted event arrives.
		/// </summary>
		private void OnCategoryDelete(object sender, EventArgs e)
		{
			CCategory category;
			if (!ViewCategory.GetCategorySelected(out category))
				return;

			string message = string.Format(Resources.tmplCategoryDelete, category.name);
			if (MessageBox.Show(message, "Remove Category", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;

			server.DeleteCategory(category);
		}

		/// <summary>
		/// A right click selects the node under the pointer, so the context menu acts on it. On
		/// empty space GetNodeAt returns null and the selection is cleared.
		/// </summary>
		private void treeViewCategory_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				ViewCategory.SelectedNode = ViewCategory.GetNodeAt(e.X, e.Y);
		}

		private void treeViewCategory_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (!server.IsConnected)
				return;
		}

		/// <summary>
		/// Only top-level nodes are visited: state image 1 marks an expanded node and 0 a collapsed
		/// one.
		/// </summary>
		private void treeViewCategory_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			foreach (TreeNode node in ViewCategory.Nodes)
				node.StateImageIndex = node.IsExpanded ? 1 : 0;
		}

		/// <summary>
		/// isExit is read before SetModeUI(Working) replaces the mode. Reading it afterwards would
		/// lose the pending exit requested in OnFormAboutToClose.
		/// </summary>
		private void ServerEvent_Database_Completed(EventArgs_Database_Completed args)
		{
			bool isExit = modeUI == UI_MODE.Exit;

			IndicateEvent(args);
			SetModeUI(UI_MODE.Working);

			if (args.Error != null)
				gl.MessageShow(Resources.msgError_DatabaseUnknown);

			if (isExit)
			{
				CloseWaitControl();
				OnExit();
			}
		}

		/// <summary>
		/// Moves the document's tree node using the previous category id, then rechecks
		/// re-categorize.
		/// </summary>
		private void ServerEvent_Database_OnItemMoved(EventArgs_Database_ItemMoved args)
		{
			ViewCategory.ModelDocChangeCategory(args.docModel, args.idCategoryPrev);
			EnableRecategorize();
		}

		/// <summary>
		/// The result group is removed along with the category node. Re-categorizing is offered
		/// only if the category had documents in the tree: the server has already removed them.
		/// </summary>
		private void ServerEvent_Database_OnItemDeleted(EventArgs_Database_ItemDeleted args)
		{
			CCategory category = args.item as CCategory;
			if (category != null)
			{
				ViewResults.GroupDelete(category.ident);
				if (ViewCategory.CategoryDelete(category))
					EnableRecategorize();
			}
			else
			{
				IModelDoc docModel = args.item as IModelDoc;
				if (docModel != null)
				{
					ViewCategory.ModelDocDelete(docModel);
					EnableRecategorize();
				}
			}
		}

		/// <summary>
		/// A new category needs no re-categorize check, since it has no model documents yet. A new
		/// model document may make re-categorizing possible.
		/// </summary>
		private void ServerEvent_Database_OnItemAdded(EventArgs_Database_ItemAdded args)
		{
			IndicateEvent(args);

			CCategory category = args.item as CCategory;
			if (category != null)
			{
				ViewCategory.CategoryAdd(category);
				return;
			}

			IModelDoc docModel = args.item as IModelDoc;
			if (docModel != null)
			{
				ViewCategory.ModelDocAdd(docModel);
				EnableRecategorize();
			}
		}

		/// <summary>
		/// Shows a different error for a category and for a model document; other item types are
		/// ignored.
		/// </summary>
		private void ServerEvent_Database_OnErrorItemDel(EventArgs_Database_ErrorItemDel args)
		{
			CCategory category = args.item as CCategory;
			if (category != null)
			{
				gl.MessageShow(Resources.msgError_CategoryDelete, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			IModelDoc docModel = args.item as IModelDoc;
			if (docModel != null)
				gl.MessageShow(Resources.msgError_ModelDocDelete, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		private void ServerEvent_Database_OnErrorItemMove(EventArgs_Database_ErrorItemMove args)
		{
			gl.MessageShow(Resources.msgError_ModelDocMove, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Builds a message from the item that failed, a model document by file name or a category
		/// by name, and ignores other types. When more items follow, the user is asked whether to
		/// go on. Yes resumes the server's operation through threadDatabase_WaitContinue and No
		/// stops it through threadDatabase_WaitBreak.
		/// </summary>
		private void ServerEvent_Database_OnErrorItemAdd(EventArgs_Database_ItemError args)
		{
			string message;
			ModelDocInfo infoModelDoc = args.item as ModelDocInfo;
			if (infoModelDoc != null)
			{
				string nameFile = Path.GetFileName(infoModelDoc.path);
				message = string.Format("The application can't add the following document to the category\n{0}", nameFile);
			}
			else
			{
				CategoryInfo infoCategory = args.item as CategoryInfo;
				if (infoCategory == null)
					return;
				message = string.Format("The application can't add the '{0}' category.", infoCategory.name);
			}

			if (!args.isNextItem)
			{
				// With no further items only a notice is shown, and any exception from showing it
				// is swallowed.
				try
				{
					gl.MessageShow(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				catch (Exception)
				{
				}
			}
			else
			{
				if (infoModelDoc != null)
					message = string.Format("{0}\nDo you want to proceed adding the rest of documents?", message);
				else
					message = string.Format("{0}\nDo you want to proceed?", message);

				DialogResult result = gl.MessageShow(message, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					server.threadDatabase_WaitContinue();
					IndicateEvent(args);
					return;
				}
				server.threadDatabase_WaitBreak();
			}
		}

		/// <summary>
		/// A cancelled run is reported to the results view before the indicator closes. As in the
		/// database handler, isExit is taken before the mode returns to Working.
		/// </summary>
		private void ServerEvent_Categorize_Completed(EventArgs_Categorize_Completed args)
		{
			bool isExit = modeUI == UI_MODE.Exit;

			if (THREAD_RESULT_CATEGORIZING.CANCELED.CompareTo(args.Result) == 0)
				ViewResults.OnCategorizationCancel();

			IndicateClose(ref indicatorCategorize);
			SetModeUI(UI_MODE.Working);

			if (args.Error != null)
				gl.MessageShow(Resources.errCategorize_Unknown);

			if (isExit)
			{
				CloseWaitControl();
				OnExit();
			}
		}

		/// <summary>
		/// The lock and flag make repeated calls harmless: a second Show while the overlay is up
		/// does nothing, and so does a Close when it is already gone.
		/// </summary>
		private void ShowWaitControl(string message)
		{
			lock (_lockForWaitControl)
			{
				if (_waitControlIsActive)
					return;

				_waitControl.Message = message;
				_waitControl.AddToForm(this);
				_waitControlIsActive = true;
				EnableUI_WaitControl(false);
			}
		}

		private void CloseWaitControl()
		{
			lock (_lockForWaitControl)
			{
				if (!_waitControlIsActive)
					return;

				_waitControl.RemoveFromForm();
				_waitControlIsActive = false;
				EnableUI_WaitControl(true);
			}
		}

		/// <summary>
		/// Expects a non-empty sequence; an empty one asserts and returns. The sequence is copied
		/// into a list so the lazy Select from callers is run once more into concrete items for the
		/// server. The mode switches to ModelDocAdd only when the server reports its thread was not
		/// already busy.
		/// </summary>
		private void ModelDocAdd(IEnumerable<ModelDocInfo> coll)
		{
			int count = coll.Count();
			if (count <= 0)
			{
				gl.Assert(false);
				return;
			}

			var colModelDoc = new List<ModelDocInfo>();
			foreach (ModelDocInfo info in coll)
				colModelDoc.Add(info);

			bool isThreadBusy;
			server.ModelDocWrite(colModelDoc, out isThreadBusy);
			if (!isThreadBusy)
				SetModeUI(UI_MODE.ModelDocAdd);

			IndicateOperation(colModelDoc, isThreadBusy);
		}

		/// <summary>
		/// Asks for files and adds each as a model document of the category chosen by
		/// GetCategorySelectedPlus. The id is copied to a local before the lambda builds the
		/// ModelDocInfo items.
		/// </summary>
		private void OnModelDocAdd(object sender, EventArgs e)
		{
			CCategory category;
			if (!ViewCategory.GetCategorySelectedPlus(out category))
				return;

			string filter = GetFilterOpenDialog();
			using (var dlg = new DlgFileOpen("", "", filter))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return;

				int idCategory = category.ident;
				ModelDocAdd(dlg.FileNames.Select(path => new ModelDocInfo(path, idCategory)));
			}
		}

		private void OnModelDocDelete(object sender, EventArgs e)
		{
			IModelDoc docModel;
			if (!ViewCategory.GetModelDocSelected(out docModel))
				return;

			string message = string.Format(Resources.tmplDocModelDelete, docModel.name);
			if (MessageBox.Show(message, "Remove Model Document", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;

			server.DeleteModelDoc(docModel);
		}

		/// <summary>
		/// Clears the results list after an optional confirmation, then turns off the result
		/// buttons and re-categorize.
		/// </summary>
		private void OnViewResultsClear(object sender, EventArgs e)
		{
			if (Settings.Default.isDlg_ResultsClear)
			{
				using (var dlg = new DlgMessageWithCheckbox("Current categorization results will be lost.\nDo you want to proceed?", Resources.msgCheckBox))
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
			EnableUI_ResultButtons(false);
			EnableRecategorize(false);
		}

		/// <summary>
		/// ResultCopy gets false to copy and true to move; its out value is not used here.
		/// </summary>
		private void OnViewResultsCopy(object sender, EventArgs e)
		{
			bool enable;
			ResultCopy(false, out enable);
		}

		private void OnViewResultsMove(object sender, EventArgs e)
		{
			bool enable;
			ResultCopy(true, out enable);
		}

		/// <summary>
		/// Does nothing when preparation returns null. During a running categorization the new
		/// files extend the progress bar: a maximum of 10 plus 4 new files becomes 14. Otherwise
		/// results columns are built from the current categories and the mode changes. The files
		/// are queued in the list inside one BeginUpdate/EndUpdate and sent with the current
		/// algorithm choice.
		/// </summary>
		protected override void CategorizeFiles(IEnumerable<string> colPath)
		{
			List<FilePathInfo> colFiles = CategorizeFilesPrepare(colPath, ViewResults);
			if (colFiles == null)
				return;

			bool isBusy = server.threadCategorizing_IsBusy();
			if (isBusy)
			{
				progressInStatus.Maximum += colFiles.Count;
			}
			else
			{
				ViewResults.ColumnsCreate(server.ReadColCategoryClient());
				SetModeUI(UI_MODE.Categorizing);
			}

			IndicateOperation(colFiles);

			ViewResults.BeginUpdate();
			foreach (FilePathInfo info in colFiles)
				ViewResults.AddFileInQueue(info.Path);
			ViewResults.EndUpdate();

			server.SetAlgorithmCategorization(_algProximity, _algWordsUsage);
			server.Categorize(colFiles);
		}

		private void OnFilesCategorize(object sender, EventArgs e)
		{
			// Null means the user chose no files.
			IEnumerable<string> colPath = GetFilesFromUser();
			if (colPath == null)
				return;

			CategorizeFiles(colPath);
		}

		/// <summary>
		/// Reopens the project named in the settings, if there is one, through the main frame, so
		/// the view it needs opens it. The connection-restored message is shown whether or not the
		/// project reopened.
		/// </summary>
		private void ProjectReload()
		{
			string nameProject = Settings.Default.nameLatestProject;
			if (nameProject != "")
			{
				IProject2 project = server.GetProject(nameProject);
				if (project != null)
					objMain.ProjectOpen(project);
			}

			gl.MessageShow(Resources.msgConnectionRestore, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Unsubscribes from server events when the active project closes.
		/// </summary>
		public override void ProjectActiveClose()
		{
			EventsDisconnect();
		}

		/// <summary>
		/// Refreshes the UI for the new project, then subscribes to server events.
		/// </summary>
		public override void ProjectActiveOpen()
		{
			UpdateUI_ProjectActiveChanged();
			EventsConnect();
		}

		private void ViewCategoryInitialize()
		{
			List<CCategory> colCategory = server.ReadColCategoryClient();
			ViewCategory.Initialize(colCategory);
		}

		/// <summary>
		/// Dropped files are categorized only while the Categorize button is enabled, so drops are
		/// refused in modes that disable it.
		/// </summary>
		private void DragDropViewResults(object sender, DragEventArgs e)
		{
			if (toolbarCategorize.Enabled && e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				CategorizeFiles(files);
			}
		}

		private void DragEnterViewResults(object sender, DragEventArgs e)
		{
			if (toolbarCategorize.Enabled && (e.AllowedEffect & DragDropEffects.Copy) != 0 && e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Adds model documents to the chosen category from either of two sources: files dropped
		/// from outside, or a CDataDragList of files dragged from the results list.
		/// </summary>
		private void DragDropViewCategory(object sender, DragEventArgs e)
		{
			CCategory category;
			if (!toolbarModelDocAdd.Enabled)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			if (!ViewCategory.GetCategorySelectedPlus(out category))
				return;

			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				// category is captured by the lambda; it is read while ModelDocAdd copies the
				// items, before this method returns.
				ModelDocAdd(files.Select(path => new ModelDocInfo(path, category.ident)));
				return;
			}

			if (e.Data.GetDataPresent(typeof(CDataDragList)))
			{
				CDataDragList dataDrag = e.Data.GetData(typeof(CDataDragList)) as CDataDragList;
				if (dataDrag == null)
				{
					gl.Assert(false);
					return;
				}

				var colModelDoc = new List<ModelDocInfo>();
				List<CFileViewResults> colFiles = dataDrag.GetListFiles();
				foreach (CFileViewResults file in colFiles)
					colModelDoc.Add(new ModelDocInfo(file.Path, category.ident));

				ModelDocAdd(colModelDoc);
			}
		}

		/// <summary>
		/// Only file drops get the Copy effect here; every other format is refused with None.
		/// </summary>
		private void DragEnterViewCategory(object sender, DragEventArgs e)
		{
			if (!toolbarModelDocAdd.Enabled)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			if ((e.AllowedEffect & DragDropEffects.Copy) != 0 && e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
				return;
			}

			e.Effect = DragDropEffects.None;
		}

		private void OnAbout(object sender, EventArgs e)
		{
			OnAbout();
		}

		private void learnMoreAboutRenlatecToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OnLearnMore();
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			Recategorize();
		}

		/// <summary>
		/// Puts the status bar cursor back to default before re-categorizing.
		/// </summary>
		protected override void OnRecategorize(object sender, EventArgs e)
		{
			statusStrip.Cursor = Cursors.Default;
			Recategorize();
		}

		/// <summary>
		/// Reads each item's path from its ToolTipText, clears the list, then queues them all
		/// again. For example, 3 listed files become 3 paths categorized anew with the current
		/// algorithms and model documents.
		/// </summary>
		private void Recategorize()
		{
			var colPath = new List<string>();
			foreach (ListViewItem item in ViewResults.Items)
				colPath.Add(item.ToolTipText);

			ViewResults.Items.Clear();
			EnableRecategorize(false);
			CategorizeFiles(colPath);
		}

		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			HelpFileOpen();
		}

		private void control_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
				HelpFileOpen();
		}

		private void OnProjectAdd(object sender, EventArgs e)
		{
			OnProjectAdd();
		}

		/// <summary>
		/// Re-categorize is rechecked only when the settings dialog reports a change.
		/// </summary>
		private void OnSettings(object sender, EventArgs e)
		{
			if (OnSettingsChange())
				EnableRecategorize();
		}

		/// <summary>
		/// Sets the silent flag first, so the closing handler skips all prompts.
		/// </summary>
		internal void CloseAppWithoutSaving()
		{
			isCloseSilent = true;
			OnExit();
		}

		private void MenuEnterKeyRemove()
		{
			menuHelp.DropDownItems.RemoveByKey("menuRegister");
		}

		/// <summary>
		/// Adds the Register item at index 2 of the Help menu, after Help and the learn-more item.
		/// MenuEnterKeyRemove finds it by the name set here.
		/// </summary>
		private void MenuEnterKeyAdd()
		{
			var menuRegister = new ToolStripMenuItem();
			menuRegister.Name = "menuRegister";
			menuRegister.ShortcutKeyDisplayString = "";
			menuRegister.AutoSize = true;
			menuRegister.Text = "&Register...";
			menuRegister.Click += OnRegisterClick;
			menuHelp.DropDownItems.Insert(2, menuRegister);
		}

		/// <summary>
		/// The menu item is removed only when the key dialog reports success.
		/// </summary>
		private void OnRegisterClick(object sender, EventArgs e)
		{
			if (Protection.ShowEnterKeyDialog())
				MenuEnterKeyRemove();
		}

		/// <summary>
		/// Resets the client and the UI to the lost-connection state, then asks the user. Cancel
		/// leaves the form in that state. Otherwise RECONNECT_COUNT timed retries are armed and one
		/// attempt starts at once. This method is also the fallback when the retries run out, so
		/// the dialog can appear again.
		/// </summary>
		internal void OnConnectionLost()
		{
			server.OnConnectionLost();
			MenuEnterKeyRemove();
			CloseAllChildDlg();
			SetModeUI(UI_MODE.ConnectionLost);
			Thread.Sleep(50);

			var dlg = new CDlgConnectionLost();
			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.Cancel)
				return;

			reasonToLoad = REASON_TOLOAD.Reconnect;
			attemptToReconnect = RECONNECT_COUNT;
			ServerConnectAsync();
		}

		/// <summary>
		/// Connects again through the shared client, as the main frame connects at start. The
		/// reconnect timer calls it from its own thread.
		/// </summary>
		private void ServerConnectAsync()
		{
			if (InvokeRequired)
			{
				// Queues the call on the UI thread and returns; the attempt itself then runs
				// there.
				BeginInvoke((MethodInvoker)ServerConnectAsync);
				return;
			}
			// Subscribed per attempt and removed again in the handler, so each attempt gets
			// exactly one completion callback.
			server.eventServerStart_Completed += ServerEvent_ServerStart_Completed;
			objMain.WaitControlShow("Connect to the server");
			server.ServerConnectAsync();
		}

		/// <summary>
		/// A failed attempt is tried again on the timer until the attempts run out; then the user
		/// is asked again.
		/// </summary>
		private void ServerEvent_ServerStart_Completed(EventArgs_ServerStart args)
		{
			server.eventServerStart_Completed -= ServerEvent_ServerStart_Completed;
			objMain.WaitControlClose();
			if (args.Error != null)
			{
				// A one-shot timer, because the period is Infinite. The next attempt fires after
				// RECONNECT_TIME seconds while retries remain; with none left the user is asked
				// again.
				if (attemptToReconnect > 0)
					timerReconnect = new System.Threading.Timer(functionForTimer, null, RECONNECT_TIME * 1000, Timeout.Infinite);
				else
					OnConnectionLost();
				return;
			}
			// After a successful connect the retry count returns to 0, then the modules are loaded
			// through ConnectionOpen.
			TimerReconnectDelete();
			objMain.WaitControlShow("Loading modules");
			server.eventConnection_Open += ServerEvent_Connection_Open;
			server.ConnectionOpen();
		}

		/// <summary>
		/// The second step of the reconnect: a failure goes back to OnConnectionLost, and success
		/// after a reconnect reloads the last project.
		/// </summary>
		private void ServerEvent_Connection_Open(EventArgs_Base args)
		{
			server.eventConnection_Open -= ServerEvent_Connection_Open;
			objMain.WaitControlClose();
			if (args.Error != null)
				OnConnectionLost();
			else if (reasonToLoad == REASON_TOLOAD.Reconnect)
				ProjectReload();
		}

		/// <summary>
		/// Runs on a timer thread: it uses up one retry and starts the next attempt, which
		/// ServerConnectAsync moves to the UI thread.
		/// </summary>
		private void functionForTimer(object state)
		{
			reasonToLoad = REASON_TOLOAD.Reconnect;
			attemptToReconnect--;
			ServerConnectAsync();
		}

		private void TimerReconnectDelete()
		{
			timerReconnect = null;
			attemptToReconnect = 0;
		}

		internal void OnServerException(ExceptionServer ex)
		{
			gl.MessageShow(ex.Message);
		}

		/// <summary>
		/// Fills each combo with every value of its enum and selects the current field value. The
		/// shared handler is attached only afterwards, so these start-up selections don't trigger
		/// it.
		/// </summary>
		private void InitializeAlgButtons()
		{
			comboAlgProximity.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (ALGORITHM_PROXIMITY alg in Enum.GetValues(typeof(ALGORITHM_PROXIMITY)))
				comboAlgProximity.Items.Add(alg);
			comboAlgProximity.SelectedItem = _algProximity;

			comboAlgWordsUsage.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (ALGORITHM_WORDS_USAGE alg in Enum.GetValues(typeof(ALGORITHM_WORDS_USAGE)))
				comboAlgWordsUsage.Items.Add(alg);
			comboAlgWordsUsage.SelectedItem = _algWordsUsage;

			comboAlgProximity.SelectedIndexChanged += comboAlgProximity_SelectedIndexChanged;
			comboAlgWordsUsage.SelectedIndexChanged += comboAlgProximity_SelectedIndexChanged;
		}

		/// <summary>
		/// One handler serves both combos. It tells them apart by sender, stores the new choice and
		/// rechecks re-categorize.
		/// </summary>
		private void comboAlgProximity_SelectedIndexChanged(object sender, EventArgs e)
		{
			var combo = sender as ToolStripComboBox;
			if (combo == comboAlgProximity)
				_algProximity = GetAlgProximity();
			if (combo == comboAlgWordsUsage)
				_algWordsUsage = GetAlgWordsUsage();

			EnableRecategorize();
		}

		private ALGORITHM_PROXIMITY GetAlgProximity()
		{
			return (ALGORITHM_PROXIMITY)comboAlgProximity.SelectedItem;
		}

		private ALGORITHM_WORDS_USAGE GetAlgWordsUsage()
		{
			return (ALGORITHM_WORDS_USAGE)comboAlgWordsUsage.SelectedItem;
		}

		/// <summary>
		/// Saves the results table as an HTML page headed by the two algorithm names. The suggested
		/// file name joins the two enum names with an underscore.
		/// </summary>
		private void OnSaveHtml(object sender, EventArgs e)
		{
			var dlg = new SaveFileDialog();
			dlg.Filter = "Html file (*.html)|*.html";
			dlg.FileName = _algProximity.ToString() + "_" + _algWordsUsage.ToString();
			dlg.DefaultExt = "html";
			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			string header = string.Format("Proximity:  <b>{0}</b><p>WordsUsage:  <b>{1}</b><p>", _algProximity.ToString(), _algWordsUsage.ToString());
			string table = ViewResults.GetHtmlTable();
			string html = "<html><body>" + header + table + "</body></html>";
			File.WriteAllText(dlg.FileName, html);
		}

		/// <summary>
		/// On OK from the key dialog, writes countIn = 0 and is_trial = false under the current
		/// user's subkey named here, creating the subkey if it is absent. Any other dialog result
		/// reports failure.
		/// </summary>
		private void activateFullVersionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var dlg = new DlgEnterKey();
			DialogResult result = dlg.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				RegistryKey keyRoot = Registry.CurrentUser;
				RegistryKey key = keyRoot.OpenSubKey("CATEGORIZER", true);
				if (key == null)
					key = keyRoot.CreateSubKey("CATEGORIZER");

				key.SetValue("countIn", 0);
				key.SetValue("is_trial", false);
				MessageBox.Show("Activation was successful");
				return;
			}

			MessageBox.Show("Activation failed");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container, which owns the context menu and image
			// list, before the base class disposes.
			if (disposing && (components != null))
				components.Dispose();
			
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUser));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategorize = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTopProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.categoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategoryAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategoryEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCategoryDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuModelDocAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuModelDocDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.learnMoreAboutRenlatecToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateFullVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextTopViewCategory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextCategoryAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.contextCategoryEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextCategoryDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextModelDocAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.contextModelDocDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialogDocs = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorkerCategorizing = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerLDBLoading = new System.ComponentModel.BackgroundWorker();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolbarProjectAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarCategorize = new System.Windows.Forms.ToolStripButton();
            this.toolbarReCategorize = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarCategoryAdd = new System.Windows.Forms.ToolStripButton();
            this.toolbarCategoryEdit = new System.Windows.Forms.ToolStripButton();
            this.toolbarCategoryDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarModelDocAdd = new System.Windows.Forms.ToolStripButton();
            this.toolbarModelDocDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarResultClear = new System.Windows.Forms.ToolStripButton();
            this.toolbarResultCopy = new System.Windows.Forms.ToolStripButton();
            this.toolbarResultMove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarSaveHtml = new System.Windows.Forms.ToolStripButton();
            this.comboAlgProximity = new System.Windows.Forms.ToolStripComboBox();
            this.comboAlgWordsUsage = new System.Windows.Forms.ToolStripComboBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerCopyOrMove = new System.ComponentModel.BackgroundWorker();
            this.ViewCategory = new ClientCategorizer.TreeViewEff();
            this.menuStrip.SuspendLayout();
            this.contextTopViewCategory.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.menuTopProject,
            this.categoryToolStripMenuItem,
            this.menuHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(995, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCategorize,
            this.toolStripSeparator4,
            this.menuExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.ShortcutKeyDisplayString = "Alt+F";
            this.fileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F)));
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // menuCategorize
            // 
            this.menuCategorize.Enabled = false;
            this.menuCategorize.Image = global::ClientCategorizer.Properties.Resources.docAdd;
            this.menuCategorize.Name = "menuCategorize";
            this.menuCategorize.ShortcutKeyDisplayString = "Ctrl+C";
            this.menuCategorize.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuCategorize.Size = new System.Drawing.Size(236, 22);
            this.menuCategorize.Text = "&Categorize Documents";
            this.menuCategorize.Click += new System.EventHandler(this.OnFilesCategorize);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(233, 6);
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.ShortcutKeyDisplayString = "Ctrl+E";
            this.menuExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.menuExit.Size = new System.Drawing.Size(236, 22);
            this.menuExit.Text = "&Exit";
            this.menuExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // menuTopProject
            // 
            this.menuTopProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuProjectSelect,
            this.menuProjectAdd,
            this.menuProjectDelete});
            this.menuTopProject.Name = "menuTopProject";
            this.menuTopProject.ShortcutKeyDisplayString = "Alt+D";
            this.menuTopProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D)));
            this.menuTopProject.Size = new System.Drawing.Size(56, 20);
            this.menuTopProject.Text = "&Project";
            this.menuTopProject.DropDownOpening += new System.EventHandler(this.OnMenuProject_Open);
            // 
            // menuProjectSelect
            // 
            this.menuProjectSelect.Image = global::ClientCategorizer.Properties.Resources.dbSelect;
            this.menuProjectSelect.Name = "menuProjectSelect";
            this.menuProjectSelect.ShortcutKeyDisplayString = "";
            this.menuProjectSelect.Size = new System.Drawing.Size(138, 22);
            this.menuProjectSelect.Text = "&Select";
            // 
            // menuProjectAdd
            // 
            this.menuProjectAdd.Image = global::ClientCategorizer.Properties.Resources.dbAdd;
            this.menuProjectAdd.Name = "menuProjectAdd";
            this.menuProjectAdd.ShortcutKeyDisplayString = "Ctrl+A";
            this.menuProjectAdd.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.menuProjectAdd.Size = new System.Drawing.Size(138, 22);
            this.menuProjectAdd.Text = "&Add";
            this.menuProjectAdd.Click += new System.EventHandler(this.OnProjectAdd);
            // 
            // menuProjectDelete
            // 
            this.menuProjectDelete.Image = global::ClientCategorizer.Properties.Resources.dbDelete;
            this.menuProjectDelete.Name = "menuProjectDelete";
            this.menuProjectDelete.ShortcutKeyDisplayString = "";
            this.menuProjectDelete.ShowShortcutKeys = false;
            this.menuProjectDelete.Size = new System.Drawing.Size(138, 22);
            this.menuProjectDelete.Text = "&Delete";
            // 
            // categoryToolStripMenuItem
            // 
            this.categoryToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCategoryAdd,
            this.menuCategoryEdit,
            this.menuCategoryDelete,
            this.toolStripSeparator1,
            this.menuModelDocAdd,
            this.menuModelDocDelete,
            this.toolStripSeparator3,
            this.menuSettings});
            this.categoryToolStripMenuItem.Name = "categoryToolStripMenuItem";
            this.categoryToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.categoryToolStripMenuItem.Text = "&Category";
            // 
            // menuCategoryAdd
            // 
            this.menuCategoryAdd.Image = global::ClientCategorizer.Properties.Resources.categAdd;
            this.menuCategoryAdd.Name = "menuCategoryAdd";
            this.menuCategoryAdd.Size = new System.Drawing.Size(213, 22);
            this.menuCategoryAdd.Text = "&Add";
            this.menuCategoryAdd.Click += new System.EventHandler(this.OnCategoryAdd);
            // 
            // menuCategoryEdit
            // 
            this.menuCategoryEdit.Image = global::ClientCategorizer.Properties.Resources.categEdit;
            this.menuCategoryEdit.Name = "menuCategoryEdit";
            this.menuCategoryEdit.Size = new System.Drawing.Size(213, 22);
            this.menuCategoryEdit.Text = "&Edit";
            this.menuCategoryEdit.Click += new System.EventHandler(this.OnCategoryEdit);
            // 
            // menuCategoryDelete
            // 
            this.menuCategoryDelete.Image = global::ClientCategorizer.Properties.Resources.categDelete;
            this.menuCategoryDelete.Name = "menuCategoryDelete";
            this.menuCategoryDelete.Size = new System.Drawing.Size(213, 22);
            this.menuCategoryDelete.Text = "&Remove";
            this.menuCategoryDelete.Click += new System.EventHandler(this.OnCategoryDelete);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(210, 6);
            // 
            // menuModelDocAdd
            // 
            this.menuModelDocAdd.Image = global::ClientCategorizer.Properties.Resources.docModelAdd;
            this.menuModelDocAdd.Name = "menuModelDocAdd";
            this.menuModelDocAdd.Size = new System.Drawing.Size(213, 22);
            this.menuModelDocAdd.Text = "Add &Model Document";
            this.menuModelDocAdd.Click += new System.EventHandler(this.OnModelDocAdd);
            // 
            // menuModelDocDelete
            // 
            this.menuModelDocDelete.Image = global::ClientCategorizer.Properties.Resources.docModelDelete;
            this.menuModelDocDelete.Name = "menuModelDocDelete";
            this.menuModelDocDelete.Size = new System.Drawing.Size(213, 22);
            this.menuModelDocDelete.Text = "Remove Model &Document";
            this.menuModelDocDelete.Click += new System.EventHandler(this.OnModelDocDelete);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(210, 6);
            // 
            // menuSettings
            // 
            this.menuSettings.Name = "menuSettings";
            this.menuSettings.Size = new System.Drawing.Size(213, 22);
            this.menuSettings.Text = "&Relevance Settings…";
            this.menuSettings.Click += new System.EventHandler(this.OnSettings);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.learnMoreAboutRenlatecToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.activateFullVersionToolStripMenuItem});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.ShortcutKeyDisplayString = "Alt+H";
            this.menuHelp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.H)));
            this.menuHelp.Size = new System.Drawing.Size(44, 20);
            this.menuHelp.Text = "&Help";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeyDisplayString = "F1";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // learnMoreAboutRenlatecToolStripMenuItem
            // 
            this.learnMoreAboutRenlatecToolStripMenuItem.Name = "learnMoreAboutRenlatecToolStripMenuItem";
            this.learnMoreAboutRenlatecToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.learnMoreAboutRenlatecToolStripMenuItem.Text = "Learn More About &Renlatec...";
            this.learnMoreAboutRenlatecToolStripMenuItem.Click += new System.EventHandler(this.learnMoreAboutRenlatecToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.OnAbout);
            // 
            // activateFullVersionToolStripMenuItem
            // 
            this.activateFullVersionToolStripMenuItem.Name = "activateFullVersionToolStripMenuItem";
            this.activateFullVersionToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.activateFullVersionToolStripMenuItem.Text = "Activate full version";
            this.activateFullVersionToolStripMenuItem.Click += new System.EventHandler(this.activateFullVersionToolStripMenuItem_Click);
            // 
            // contextTopViewCategory
            // 
            this.contextTopViewCategory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextCategoryAdd,
            this.contextCategoryEdit,
            this.contextCategoryDelete,
            this.toolStripSeparator2,
            this.contextModelDocAdd,
            this.contextModelDocDelete});
            this.contextTopViewCategory.Name = "contextMenuStripCategories";
            this.contextTopViewCategory.Size = new System.Drawing.Size(214, 120);
            // 
            // contextCategoryAdd
            // 
            this.contextCategoryAdd.Enabled = false;
            this.contextCategoryAdd.Image = global::ClientCategorizer.Properties.Resources.categAdd;
            this.contextCategoryAdd.Name = "contextCategoryAdd";
            this.contextCategoryAdd.Size = new System.Drawing.Size(213, 22);
            this.contextCategoryAdd.Text = "Add Category";
            this.contextCategoryAdd.Click += new System.EventHandler(this.OnCategoryAdd);
            // 
            // contextCategoryEdit
            // 
            this.contextCategoryEdit.Enabled = false;
            this.contextCategoryEdit.Image = global::ClientCategorizer.Properties.Resources.categEdit;
            this.contextCategoryEdit.Name = "contextCategoryEdit";
            this.contextCategoryEdit.Size = new System.Drawing.Size(213, 22);
            this.contextCategoryEdit.Text = "Edit Category";
            this.contextCategoryEdit.Click += new System.EventHandler(this.OnCategoryEdit);
            // 
            // contextCategoryDelete
            // 
            this.contextCategoryDelete.Enabled = false;
            this.contextCategoryDelete.Image = global::ClientCategorizer.Properties.Resources.categDelete;
            this.contextCategoryDelete.Name = "contextCategoryDelete";
            this.contextCategoryDelete.Size = new System.Drawing.Size(213, 22);
            this.contextCategoryDelete.Text = "Remove Category";
            this.contextCategoryDelete.Click += new System.EventHandler(this.OnCategoryDelete);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(210, 6);
            // 
            // contextModelDocAdd
            // 
            this.contextModelDocAdd.Enabled = false;
            this.contextModelDocAdd.Image = global::ClientCategorizer.Properties.Resources.docModelAdd;
            this.contextModelDocAdd.Name = "contextModelDocAdd";
            this.contextModelDocAdd.Size = new System.Drawing.Size(213, 22);
            this.contextModelDocAdd.Text = "Add Model Document";
            this.contextModelDocAdd.Click += new System.EventHandler(this.OnModelDocAdd);
            // 
            // contextModelDocDelete
            // 
            this.contextModelDocDelete.Enabled = false;
            this.contextModelDocDelete.Image = global::ClientCategorizer.Properties.Resources.docModelDelete;
            this.contextModelDocDelete.Name = "contextModelDocDelete";
            this.contextModelDocDelete.Size = new System.Drawing.Size(213, 22);
            this.contextModelDocDelete.Text = "Remove Model Document";
            this.contextModelDocDelete.Click += new System.EventHandler(this.OnModelDocDelete);
            // 
            // openFileDialogDocs
            // 
            this.openFileDialogDocs.Multiselect = true;
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbarProjectAdd,
            this.toolStripSeparator7,
            this.toolbarCategorize,
            this.toolbarReCategorize,
            this.toolStripSeparator5,
            this.toolbarCategoryAdd,
            this.toolbarCategoryEdit,
            this.toolbarCategoryDelete,
            this.toolStripSeparator6,
            this.toolbarModelDocAdd,
            this.toolbarModelDocDelete,
            this.toolStripSeparator8,
            this.toolbarResultClear,
            this.toolbarResultCopy,
            this.toolbarResultMove,
            this.toolStripSeparator9,
            this.toolbarSaveHtml,
            this.comboAlgProximity,
            this.comboAlgWordsUsage});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(995, 54);
            this.toolStrip.TabIndex = 3;
            this.toolStrip.Text = "toolStrip";
            // 
            // toolbarProjectAdd
            // 
            this.toolbarProjectAdd.Image = global::ClientCategorizer.Properties.Resources.dbAdd_x32;
            this.toolbarProjectAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarProjectAdd.Name = "toolbarProjectAdd";
            this.toolbarProjectAdd.Size = new System.Drawing.Size(75, 51);
            this.toolbarProjectAdd.Text = "New Project";
            this.toolbarProjectAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarProjectAdd.ToolTipText = "Create Project";
            this.toolbarProjectAdd.Click += new System.EventHandler(this.OnProjectAdd);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 54);
            // 
            // toolbarCategorize
            // 
            this.toolbarCategorize.Enabled = false;
            this.toolbarCategorize.Image = global::ClientCategorizer.Properties.Resources.categorize_x32;
            this.toolbarCategorize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarCategorize.Name = "toolbarCategorize";
            this.toolbarCategorize.Size = new System.Drawing.Size(67, 51);
            this.toolbarCategorize.Text = "Categorize";
            this.toolbarCategorize.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarCategorize.ToolTipText = "Categorize Documents";
            this.toolbarCategorize.Click += new System.EventHandler(this.OnFilesCategorize);
            // 
            // toolbarReCategorize
            // 
            this.toolbarReCategorize.Enabled = false;
            this.toolbarReCategorize.Image = global::ClientCategorizer.Properties.Resources.recategorize_x32;
            this.toolbarReCategorize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarReCategorize.Name = "toolbarReCategorize";
            this.toolbarReCategorize.Size = new System.Drawing.Size(83, 51);
            this.toolbarReCategorize.Text = "Re-categorize";
            this.toolbarReCategorize.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarReCategorize.ToolTipText = "Re-categorize Categorized Documents";
            this.toolbarReCategorize.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 54);
            // 
            // toolbarCategoryAdd
            // 
            this.toolbarCategoryAdd.Enabled = false;
            this.toolbarCategoryAdd.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolbarCategoryAdd.Image = global::ClientCategorizer.Properties.Resources.categAdd_x32;
            this.toolbarCategoryAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarCategoryAdd.Name = "toolbarCategoryAdd";
            this.toolbarCategoryAdd.Size = new System.Drawing.Size(78, 51);
            this.toolbarCategoryAdd.Text = "Add Category";
            this.toolbarCategoryAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarCategoryAdd.Click += new System.EventHandler(this.OnCategoryAdd);
            // 
            // toolbarCategoryEdit
            // 
            this.toolbarCategoryEdit.Enabled = false;
            this.toolbarCategoryEdit.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolbarCategoryEdit.Image = global::ClientCategorizer.Properties.Resources.categEdit_x32;
            this.toolbarCategoryEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarCategoryEdit.Name = "toolbarCategoryEdit";
            this.toolbarCategoryEdit.Size = new System.Drawing.Size(77, 51);
            this.toolbarCategoryEdit.Text = "Edit Category";
            this.toolbarCategoryEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarCategoryEdit.Click += new System.EventHandler(this.OnCategoryEdit);
            // 
            // toolbarCategoryDelete
            // 
            this.toolbarCategoryDelete.Enabled = false;
            this.toolbarCategoryDelete.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.toolbarCategoryDelete.Image = global::ClientCategorizer.Properties.Resources.categDelete_x32;
            this.toolbarCategoryDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarCategoryDelete.Name = "toolbarCategoryDelete";
            this.toolbarCategoryDelete.Size = new System.Drawing.Size(98, 51);
            this.toolbarCategoryDelete.Text = "Remove Category";
            this.toolbarCategoryDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarCategoryDelete.Click += new System.EventHandler(this.OnCategoryDelete);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 54);
            // 
            // toolbarModelDocAdd
            // 
            this.toolbarModelDocAdd.Enabled = false;
            this.toolbarModelDocAdd.Image = global::ClientCategorizer.Properties.Resources.docModelAdd_x32;
            this.toolbarModelDocAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarModelDocAdd.Name = "toolbarModelDocAdd";
            this.toolbarModelDocAdd.Size = new System.Drawing.Size(92, 51);
            this.toolbarModelDocAdd.Text = "Add Document";
            this.toolbarModelDocAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarModelDocAdd.ToolTipText = "Add Model Document";
            this.toolbarModelDocAdd.Click += new System.EventHandler(this.OnModelDocAdd);
            // 
            // toolbarModelDocDelete
            // 
            this.toolbarModelDocDelete.Enabled = false;
            this.toolbarModelDocDelete.Image = global::ClientCategorizer.Properties.Resources.docModelDelete_x32;
            this.toolbarModelDocDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarModelDocDelete.Name = "toolbarModelDocDelete";
            this.toolbarModelDocDelete.Size = new System.Drawing.Size(113, 51);
            this.toolbarModelDocDelete.Text = "Remove Document";
            this.toolbarModelDocDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarModelDocDelete.ToolTipText = "Remove Model Document";
            this.toolbarModelDocDelete.Click += new System.EventHandler(this.OnModelDocDelete);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 54);
            // 
            // toolbarResultClear
            // 
            this.toolbarResultClear.Enabled = false;
            this.toolbarResultClear.Image = global::ClientCategorizer.Properties.Resources.docDelete_x32;
            this.toolbarResultClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarResultClear.Name = "toolbarResultClear";
            this.toolbarResultClear.Size = new System.Drawing.Size(38, 51);
            this.toolbarResultClear.Text = "Clear";
            this.toolbarResultClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarResultClear.ToolTipText = "Clear Documents Panel";
            this.toolbarResultClear.Click += new System.EventHandler(this.OnViewResultsClear);
            // 
            // toolbarResultCopy
            // 
            this.toolbarResultCopy.Enabled = false;
            this.toolbarResultCopy.Image = global::ClientCategorizer.Properties.Resources.resultCopy_x32;
            this.toolbarResultCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarResultCopy.Name = "toolbarResultCopy";
            this.toolbarResultCopy.Size = new System.Drawing.Size(103, 51);
            this.toolbarResultCopy.Text = "Copy Documents";
            this.toolbarResultCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarResultCopy.ToolTipText = "Copy Categories and Categorized Documents";
            this.toolbarResultCopy.Click += new System.EventHandler(this.OnViewResultsCopy);
            // 
            // toolbarResultMove
            // 
            this.toolbarResultMove.Enabled = false;
            this.toolbarResultMove.Image = global::ClientCategorizer.Properties.Resources.resultMove_x32;
            this.toolbarResultMove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarResultMove.Name = "toolbarResultMove";
            this.toolbarResultMove.Size = new System.Drawing.Size(105, 51);
            this.toolbarResultMove.Text = "Move Documents";
            this.toolbarResultMove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolbarResultMove.ToolTipText = "Move Categories and Categorized Documents";
            this.toolbarResultMove.Click += new System.EventHandler(this.OnViewResultsMove);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 54);
            // 
            // toolbarSaveHtml
            // 
            this.toolbarSaveHtml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolbarSaveHtml.Image = ((System.Drawing.Image)(resources.GetObject("toolbarSaveHtml.Image")));
            this.toolbarSaveHtml.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarSaveHtml.Name = "toolbarSaveHtml";
            this.toolbarSaveHtml.Size = new System.Drawing.Size(65, 19);
            this.toolbarSaveHtml.Text = "Save Html";
            this.toolbarSaveHtml.Click += new System.EventHandler(this.OnSaveHtml);
            // 
            // comboAlgProximity
            // 
            this.comboAlgProximity.Name = "comboAlgProximity";
            this.comboAlgProximity.Size = new System.Drawing.Size(121, 23);
            // 
            // comboAlgWordsUsage
            // 
            this.comboAlgWordsUsage.Name = "comboAlgWordsUsage";
            this.comboAlgWordsUsage.Size = new System.Drawing.Size(121, 23);
            // 
            // imageList
            // 
            // The image list is read as one strip of its five 16x16 images.
            this.imageList.Images.AddStrip(((System.Drawing.Image)(resources.GetObject("imageList.ImageStrip"))));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "category.png");
            this.imageList.Images.SetKeyName(1, "category.png");
            this.imageList.Images.SetKeyName(2, "icon_Model document.png");
            this.imageList.Images.SetKeyName(3, "document_into.png");
            this.imageList.Images.SetKeyName(4, "icon_Document.png");
            // 
            // groupBoxCategories
            // 
            this.groupBoxCategories.Controls.Add(this.ViewCategory);
            // 
            // ViewCategory
            // 
            this.ViewCategory.AllowDrop = true;
            this.ViewCategory.ContextMenuStrip = this.contextTopViewCategory;
            this.ViewCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewCategory.HideSelection = false;
            this.ViewCategory.ImageIndex = 0;
            this.ViewCategory.Location = new System.Drawing.Point(3, 16);
            this.ViewCategory.Name = "ViewCategory";
            this.ViewCategory.SelectedImageIndex = 0;
            this.ViewCategory.SelectedNode = null;
            this.ViewCategory.ShowNodeToolTips = true;
            this.ViewCategory.Size = new System.Drawing.Size(208, 478);
            this.ViewCategory.TabIndex = 1;
            this.ViewCategory.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeViewCategory_AfterCollapse);
            this.ViewCategory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewCategory_MouseClick);
            this.ViewCategory.DragDrop += new System.Windows.Forms.DragEventHandler(this.DragDropViewCategory);
            this.ViewCategory.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewCategory_AfterSelect);
            this.ViewCategory.DragEnter += new System.Windows.Forms.DragEventHandler(this.DragEnterViewCategory);
            // 
            // ViewResults
            // 
            this.ViewResults.StateImageList = this.imageList;
            this.ViewResults.DragDrop += new System.Windows.Forms.DragEventHandler(this.DragDropViewResults);
            this.ViewResults.DragEnter += new System.Windows.Forms.DragEventHandler(this.DragEnterViewResults);
            // 
            // FormUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(995, 597);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormUser";
            this.Text = "SolreDor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormAboutToClose);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.contextTopViewCategory.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private MenuStrip menuStrip;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem menuExit;
		private ToolStripMenuItem menuTopProject;
		private ToolStripMenuItem menuProjectSelect;
		private ToolStripMenuItem menuProjectAdd;
		private ContextMenuStrip contextTopViewCategory;
		private ToolStripMenuItem contextCategoryAdd;
		private ToolStripMenuItem contextCategoryEdit;
		private ToolStripMenuItem contextCategoryDelete;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem contextModelDocAdd;
		private ToolStripMenuItem contextModelDocDelete;
		private OpenFileDialog openFileDialogDocs;
		private ToolStripMenuItem menuCategorize;
		private ToolStripSeparator toolStripSeparator3;
		private BackgroundWorker backgroundWorkerCategorizing;
		private BackgroundWorker backgroundWorkerLDBLoading;
		private ToolStripMenuItem menuHelp;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStrip toolStrip;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripSeparator toolStripSeparator6;
		private ImageList imageList;
		private BackgroundWorker backgroundWorkerCopyOrMove;
		/// <summary>
		/// Category tree: categories at top level with their model documents below them, used by
		/// every category and model-document handler.
		/// </summary>
		private TreeViewEff ViewCategory;
		private ToolStripMenuItem learnMoreAboutRenlatecToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem menuProjectDelete;
		private ToolStripMenuItem categoryToolStripMenuItem;
		private ToolStripMenuItem menuCategoryAdd;
		private ToolStripMenuItem menuCategoryEdit;
		private ToolStripMenuItem menuCategoryDelete;
		private ToolStripMenuItem menuModelDocAdd;
		private ToolStripMenuItem menuModelDocDelete;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolbarCategorize;
		private ToolStripButton toolbarReCategorize;
		private ToolStripButton toolbarResultClear;
		private ToolStripButton toolbarResultCopy;
		private ToolStripButton toolbarResultMove;
		private ToolStripButton toolbarModelDocAdd;
		private ToolStripButton toolbarModelDocDelete;
		private ToolStripButton toolbarCategoryAdd;
		private ToolStripButton toolbarCategoryEdit;
		private ToolStripButton toolbarCategoryDelete;
		private ToolStripButton toolbarProjectAdd;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem menuSettings;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripSeparator toolStripSeparator9;
		/// <summary>
		/// Algorithm pickers; InitializeAlgButtons fills them and keeps _algProximity and
		/// _algWordsUsage in step with their selection.
		/// </summary>
		private ToolStripComboBox comboAlgProximity;
		private ToolStripComboBox comboAlgWordsUsage;
		private ToolStripButton toolbarSaveHtml;
		private ToolStripMenuItem activateFullVersionToolStripMenuItem;
	}
}
