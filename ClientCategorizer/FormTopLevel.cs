/*
 * Runs the client's start-up from its top-level window. When the window is shown it checks that
 * the service is installed, registers a TCP remoting channel for callbacks and connects to the
 * server asynchronously. Once the connection opens, it checks the licence with the key request
 * service and falls back to registry values when that request fails. A passing check starts the
 * project wizard when the server has no projects, or otherwise a project selection dialog. Opening
 * a project picks a child form by project type and keeps it in formActive, which delete, reopen
 * and shutdown then act on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;
using Common;
using ServerInterface;
using ClientCategorizer.LoggerNs;
using ClientCategorizer.Properties;
using WizardNS.Logics;
using System.Net.NetworkInformation;
using System.Linq;
using Microsoft.Win32;

namespace ClientCategorizer
{
	using ClientCategorizer.Commands;
	using Microsoft.Win32;

	
	//========================================================================
	public class FormTopLevel : Form, IMainFrame, IInfoProjects
	{
		/// <summary>
		/// Why the window is loading. Only FirstRun carries an opened connection on into the
		/// licence check and project selection. On a connection error FirstRun exits, while any
		/// other value offers the lost-connection dialog.
		/// </summary>
		private enum REASON_TOLOAD
		{
			FirstRun,
			Reconnect
		}

		private System.ComponentModel.IContainer components = null;

		private REASON_TOLOAD reasonToLoad = REASON_TOLOAD.FirstRun;
					
		//--------------------------------------------------------------------
		private FormBase formActive = null;
		/// <summary>
		/// Both child forms are created once in the constructor and reused. GetForm maps a project
		/// type to one of them, and formActive points at whichever one is shown.
		/// </summary>
		private FormUser formUserCategory = null;
		private FormTopics formTopics;
		/// <summary>
		/// Client proxy for the service. Every connection, project and count query in this window
		/// goes through it.
		/// </summary>
		public CategorizerClient server { get; private set; }


        /// <summary>
        /// Static flag, reset to false by each constructor run. It is set true wherever a non-trial
        /// state is confirmed: key entry, a stored is_trial of false, or key data whose is_trial
        /// text is "false". A server status of "true" on its own does not set it.
        /// </summary>
        public static bool isProgrammActivate = false;
			
		
		//------------------------------------------------------------------------
		public FormTopLevel()
		{
			// The proxy and both child forms exist before the form can be shown, because
			// OnFormShown uses server at once.
			server = new CategorizerClient();
			reasonToLoad = REASON_TOLOAD.FirstRun;

			formUserCategory = new FormUser(this, this);
			// Program.pMainFrm is given the user-category form, not this window.
			Program.pMainFrm = formUserCategory;
            formTopics = new FormTopics(this, this);

			// Closing is forwarded to the active child form. After the close, OnCloseApplication
			// shuts down the project, the connection and the settings.
			this.FormClosing += new FormClosingEventHandler(this.OnFormAboutToClose);
			this.FormClosed += new FormClosedEventHandler(this.OnCloseApplication);

			InitializeComponent();

            isProgrammActivate = false;
		}
		//------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//------------------------------------------------------------------------
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTopLevel));
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(607, 383);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormTopLevel";
			this.Text = "SolreDor";
			this.Shown += new System.EventHandler(this.OnFormShown);
			this.ResumeLayout(false);
		}
		//------------------------------------------------------------------------
		private void OnFormShown(object sender, EventArgs e)
		{
            // Start-up chain: service check, callback channel, then an asynchronous connect whose
            // completion arrives in ServerEvent_ServerStart_Completed. The handler is attached
            // before the call so that a completion raised during the call still reaches it.
            if (!server.IsServiceInstalled())
            {
                gl.MessageShow(Resources.msgServiceNotInstalled, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Application.Exit ends the message loop. The return stops the channel and connect
                // steps from running in the meantime.
                Application.Exit();
                return;
            }
            TcpChannelCreate();
            server.eventServerStart_Completed += new delegateServerStart_Completed(ServerEvent_ServerStart_Completed);
            WaitControlShow("Connect to the server");
            server.ServerConnectAsync();
		}
        //------------------------------------------------------------------------
        private void TcpChannelCreate()
        {
            // Creates and registers a TCP channel to receive callbacks from the server.
            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
            // Full filter level on the server-side sink lets the remoting runtime accept object
            // references and delegates passed back from the server. The client sink serves
            // outgoing calls.
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
            System.Collections.IDictionary props = new System.Collections.Hashtable();
            // Port 0 lets the system pick a free port, and rejectRemoteRequests limits the
            // listener to requests from the local machine.
            props["port"] = 0;
            props["rejectRemoteRequests"] = true;
            props["typeFilterLevel"] = TypeFilterLevel.Full;
            TcpChannel chan = new TcpChannel(props, clientProvider, serverProvider);
            // Registering a second channel under the same default name throws, so this is called
            // only from OnFormShown. Later reconnects reuse the channel registered here.
            ChannelServices.RegisterChannel(chan);
        }

		//------------------------------------------------------------------------
		private void AlgInitializationStart()
		{
            // Only the first load runs the licence check and project selection. For any other
            // reason nothing further happens here.
            if (reasonToLoad == REASON_TOLOAD.FirstRun)
                this.OnProgramStart();
		}
        //------------------------------------------------------------------------
        private bool CheckValidityTrial(ProtectionData data)
        {
            // Counts whole days since the date in the key data. A date 15 days and 20 hours back
            // gives Days = 15 and passes; 16 days gives false. The text is parsed with the current
            // culture, and text it cannot parse throws FormatException.
            DateTime date = System.DateTime.Now;
            DateTime dateLicence = System.DateTime.Parse(data.date);
            int answer = date.Subtract(dateLicence).Days;
            if (answer > 15)
                return false;
            return true;
        }
        //------------------------------------------------------------------------
        private bool CheckProtectionData(ProtectionData data)
        {
            // Works on the per-user CATEGORIZER key and resets countIn to 0 on every call.
            // is_trial records the key's status. A trial past its period leaves is_trial unchanged
            // and returns false.
            RegistryKey rk = Registry.CurrentUser;
            RegistryKey rks = rk.OpenSubKey("CATEGORIZER", true);

            if(rks != null)
                rks.SetValue("countIn", 0);
            else
            {
                rks = rk.CreateSubKey("CATEGORIZER");
                rks.SetValue("countIn", 0);
            }
            // is_trial is compared as text. Only the exact string "false" counts as a full
            // licence; anything else goes through the date check as a trial.
            if (data.is_trial == "false")
            {
                isProgrammActivate = true;
                rks.SetValue("is_trial", false);
                rks.Close();
                return true;
            }
            else
                if (CheckValidityTrial(data))
                {
                    rks.SetValue("is_trial", true);
                    rks.Close();
                    return true;
                }
            rks.Close();
            return false;
        }
        //------------------------------------------------------------------------
        private bool ActivateTrialVersion()
        {
            // Registers a trial key for this machine. It sends the hash code of the address text,
            // the address itself, the literal "true" and the current local time as text, and
            // returns the request's result unchanged.
            String mac = FormTopLevel.GetMACAddress2();
            ProtectionData data = new ProtectionData(mac.GetHashCode().ToString(), mac, "true", DateTime.Now.ToString());
            bool answer = ProtectionRequests.addKeyRequest(data);
            return answer;
        }
        //------------------------------------------------------------------------
        public static string GetMACAddress2()
        {
            // Returns the first non-empty physical address text, in adapter enumeration order, as
            // hex digits without separators, e.g. 001122AABBCC. An adapter with no address gives
            // an empty string, so the loop moves on to the next adapter. With no adapters the
            // result is empty.
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            String sMacAddress = string.Empty;
            foreach (NetworkInterface adapter in nics)
            {
                if (sMacAddress == string.Empty) // only return MAC Address from first card
                {
                    sMacAddress = adapter.GetPhysicalAddress().ToString();
                }
            }
            return sMacAddress;
        }
        //------------------------------------------------------------------------
        private void OnProgramStart()
        {
            // Decides whether the program may run. A null status means no key is on record, so the
            // user chooses key entry, a trial or leaving. A status of "true" passes, and any other
            // status asks for a key. Any exception switches to the registry fallback in the catch
            // block. A passing result opens the wizard or the project dialog; a failing one closes
            // the window.
            bool answer = false;
            try
            {
                Status answer_from_server = ProtectionRequests.checkKeyRequest(new ComputerInfo(GetMACAddress2()));
                if (answer_from_server == null)
                {
                    // DlgSelectVersion results map as follows: OK leads to key entry, No to trial
                    // registration, and anything else to Exit.
                    DialogResult result = new DlgSelectVersion().ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        // The key dialog returning OK is taken as success. countIn = 0 and
                        // is_trial = false are then written, so later offline starts count as
                        // fully activated.
                        DialogResult request = new DlgEnterKey().ShowDialog(this);
                        if (request == DialogResult.OK)
                        {
                            answer = true;
                            RegistryKey rk = Registry.CurrentUser;
                            RegistryKey rks = rk.OpenSubKey("CATEGORIZER", true);
                            if (rks != null)
                            {
                                rks.SetValue("countIn", 0);
                                rks.SetValue("is_trial", false);
                                MessageBox.Show("Activation was successful");
                            }
                            else
                            {
                                rks = rk.CreateSubKey("CATEGORIZER");
                                rks.SetValue("countIn", 0);
                                rks.SetValue("is_trial", false);
                                MessageBox.Show("Activation was successful");
                            }
                            FormTopLevel.isProgrammActivate = true;
                        }
                        else
                        {
                            answer = false;
                            MessageBox.Show("Activation failed");
                        }

                    }
                    else
                        if (result == DialogResult.No)
                        {
                            // A registered trial writes is_trial = true and resets countIn, which
                            // starts the offline allowance counted in the catch block.
                            if(ActivateTrialVersion())
                            {
                                RegistryKey rk = Registry.CurrentUser;
                                RegistryKey rks = rk.OpenSubKey("CATEGORIZER", true);
                                if (rks != null)
                                {
                                    rks.SetValue("countIn", 0);
                                    rks.SetValue("is_trial", true);
                                    rks.Close();
                                }
                                else
                                {
                                    rks = rk.CreateSubKey("CATEGORIZER");
                                    rks.SetValue("countIn", 0);
                                    rks.SetValue("is_trial", true);
                                    rks.Close();
                                }
                                MessageBox.Show("Activation of trial version was successful");
                                answer = true;
                            }
                            else
                            {
                                answer = false;
                                MessageBox.Show("Activation of trial version was failed");
                            }
                        }
                        else
                            this.Exit();
                }
                else
                    if (answer_from_server.status == "true")
                    {
                        // This path leaves the registry untouched, so countIn and is_trial keep
                        // their values from earlier runs.
                        answer = true;
                    }
                    else
                    {
                        // Any other status text leads to the key dialog, with the same registry
                        // writes as a first-time key entry.
                        DialogResult request = new DlgEnterKey().ShowDialog(this);
                        if (request == DialogResult.OK)
                        {
                            RegistryKey rk = Registry.CurrentUser;
                            RegistryKey rks = rk.OpenSubKey("CATEGORIZER", true);
                            if(rks != null)
                            {
                                rks.SetValue("countIn", 0);
                                rks.SetValue("is_trial", false);
                                rks.Close();
                            }
                            else
                            {
                                rks = rk.CreateSubKey("CATEGORIZER");
                                rks.SetValue("countIn", 0);
                                rks.SetValue("is_trial", false);
                                rks.Close();
                            }
                            answer = true;
                            FormTopLevel.isProgrammActivate = true;
                            MessageBox.Show("Activation was successful");
                        }
                        else
                        {
                            answer = false;
                            MessageBox.Show("Activation was failed");
                        }
                    }
            }
            catch (Exception)
            {
                // Offline fallback. Without the CATEGORIZER key or its countIn value the program
                // refuses to run. A stored is_trial of false runs freely. A trial runs while
                // countIn is 10 or less and increments it each time. From countIn 0 that allows
                // eleven offline starts (stored values 0 through 10); the twelfth sees 11 and is
                // refused.
                RegistryKey rk = Registry.CurrentUser;
                RegistryKey rks = rk.OpenSubKey("CATEGORIZER", true);
                if (rks != null)
                {
                    Object uuu = rks.GetValue("is_trial");
                    Object count = rks.GetValue("countIn");
                    if (count != null)
                    {
                        int countIn = Convert.ToInt32(count);
                        // Convert.ToBoolean parses the "True"/"False" text that
                        // RegistryKey.SetValue stores for a bool.
                        bool is_trial = Convert.ToBoolean(uuu);
                        if (!is_trial)
                        {
                            FormTopLevel.isProgrammActivate = true;
                            answer = true;
                        }
                        else
                        {
                            if (countIn > 10)
                            {
                                answer = false;
                                MessageBox.Show("Please connect to the Internet for check your version");
                            }
                            else
                            {
                                answer = true;
                                countIn++;
                                rks.SetValue("countIn", countIn);
                            }
                        }
                        rks.Close();
                    }
                    else
                    {
                        answer = false;
                        MessageBox.Show("Please connect to the Internet to activate the program.");
                    }
                }
                else
                {
                    answer = false;
                    MessageBox.Show("Please connect to the Internet to activate the program.");
                }
            }

            if (answer)
            {
                // With no projects on the server the wizard starts in project mode, and its finish
                // and cancel handlers take over from there. Otherwise the saved or selected
                // project is opened.
                if (server.CountProjects <= 0)
                {
                    // IsProjectExist is passed so the wizard can check a proposed name against the
                    // server's projects.
                    WizardClass wiz = new WizardClass(TYPE_WIZARD.TYPE_PROJECT, true, new delegateCheckProject(this.IsProjectExist));
                    wiz.WizardFinish += new WizardClass.delegateFinish(this.OnWizardFinish);
                    wiz.WizardCancel += new WizardClass.delegateFinish(this.OnWizardCancel);
                    wiz.ParentWindow = (IWin32Window)this;

                    wiz.Start();
                }
                else
                {
                    this.ProjectOpenWithDialog();
                }
            }
            else
            {
                this.Exit();
            }
        }
        //------------------------------------------------------------------------
        private void OnWizardCancel(WizardEventArgs e)
        {
            // A cancelled wizard keeps the user's show-wizard choice. With still no projects the
            // window closes; otherwise the selection dialog is shown again.
            if (e.TypeWizard == TYPE_WIZARD.TYPE_PROJECT)
			{
				Settings.Default.isUseWizard = e.IsShowWizard;
			}
			
            if (server.CountProjects <= 0)
            {
                this.Exit();
            }
            else
            {
                this.ProjectOpenWithDialog();
            }
        }
        //------------------------------------------------------------------------
        private void OnWizardFinish(WizardEventArgs e)
		{
			// Two paths: a user project built from the wizard's database name and categories, or a
			// predefined project created by name as TOPIC. Both close the active project before
			// ProjectWrite, raise CountProjectsChanged, add a menu item to FormBase.AddedProject
			// and open the new project.
			if (e.IsPredefinedProject == false)
			{
				CategoryInfo category;

				string nameDatabase = e.nameDatabase;

				if (e.TypeWizard == TYPE_WIZARD.TYPE_PROJECT)
				{
					Settings.Default.isUseWizard = e.IsShowWizard;
				}

				// Добавляем этот проект
				server.ProjectActiveClose_Sync();

				IProject2 projectAdd;

				// ProjectWrite returns the created project through projectAdd. On false the method
				// returns before any category is written.
				if (server.ProjectWrite(nameDatabase, TYPE_PROJECT.USER, out projectAdd) == false)
				{
					MessageBox.Show("Error Create project " + e.nameDatabase);
					gl.MessageShow(Resources.errWizard_General, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				RaiseEvent_CountProjectsChanged();


				ToolStripMenuItem item = new ToolStripMenuItem(nameDatabase);
				item.Tag = projectAdd;
				// FormBase.AddedProject holds items for projects added in this session.
				// GetProjectDialog appends their Tag values to the server's list.
				FormBase.AddedProject.Add(item);

				ProjectOpen(projectAdd);
				FormUser.isAddCategory = true;

				// Categories are written after ProjectOpen, once the new project is open. A null
				// or empty list ends the method with the empty project open.
				if (e.Categories == null) return;

				if (e.Categories.Count <= 0) return;

				for (int i = 0; i < e.Categories.Count; ++i)
				{
					WizardCategory cat = e.Categories[i];
					category = new CategoryInfo(cat.Name, cat.Description, "");
					// Each model document path becomes a ModelDocInfo paired with the loop index
					// i, e.g. the documents of the third category go with 2.
					category.ModelDocAdd(cat.ModelDocuments.Select(path => new ModelDocInfo(path, i)));
					server.CategoryWrite(category);
				}
			}
			else
			{
				string nameProject = e.PredefinedProjectName;
				server.ProjectActiveClose_Sync();
				
				IProject2 projectAdd;
				TYPE_PROJECT type;

				type = TYPE_PROJECT.TOPIC;
				// Predefined projects are created as TOPIC, so FormOpen shows formTopics for them.
				if (server.ProjectWrite(nameProject, type, out projectAdd) == false)
				{
                    MessageBox.Show(Resources.errProjectAdd, Resources.msgCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				RaiseEvent_CountProjectsChanged();
				
				
				ToolStripMenuItem item = new ToolStripMenuItem(nameProject);
				item.Tag = projectAdd;
				FormBase.AddedProject.Add(item);
				
				ProjectOpen(projectAdd);
			}
		}		
		//------------------------------------------------------------------------
		public void ProjectOpenWithDialog()
		{
            // A null project means either that no projects exist or that the user chose No in the
            // dialog, so the wizard starts. Otherwise the chosen project is opened.
            IProject2 project = this.GetProjectDialog();
			// Cancel in the project dialog has closed the program.
			if (IsDisposed)
				return;
			if(project == null)
			{
				WizardClass wiz = new WizardClass(TYPE_WIZARD.TYPE_PROJECT, true, new delegateCheckProject(this.IsProjectExist));
				wiz.WizardFinish += new WizardClass.delegateFinish(this.OnWizardFinish);
				wiz.WizardCancel += new WizardClass.delegateFinish(this.OnWizardCancel);
				wiz.ParentWindow = this;
				
				wiz.Start();
			}
			else
			{
				// Выбран проект и загружаем его
				ProjectOpen(project);
			}
		}
		//------------------------------------------------------------------------
		private IProject2 GetProjectDialog()
		{
			//----------
			string     nameProject = "";
			bool       isLoadProject;
			int        countProjects;
            IProject2 projectCurrent = null;
			//----------
			countProjects = server.CountProjects;
			// With auto-load on, if the saved name still resolves on the server, that project is
			// returned with no dialog. Otherwise the dialog lists the server's projects plus those
			// added this session. No returns null, Cancel closes the window, OK returns the picked
			// project, and any other result returns the last project or null.
			if (countProjects == 0)
				return null;
			
			isLoadProject = Settings.Default.isLoadLatestProject;
			nameProject   = Settings.Default.nameLatestProject;

            // An empty saved name skips the lookup, which leaves projectCurrent null and forces
            // the dialog.
            if (nameProject != "")
            {
                projectCurrent = server.GetProject(nameProject);
            }

			if ( (!isLoadProject) || (projectCurrent == null) )
			{
                List<IProject2> list = server.ReadColProjectEx();
				
				if (list == null)
				{
					gl.Assert(false);
					return null;
				}

                for (int i = 0; i < FormBase.AddedProject.Count; i++)
                {
                    list.Add((IProject2)FormBase.AddedProject[i].Tag);
                }
				
				
				using (CDlgProjectSelect dlg = new CDlgProjectSelect(list, projectCurrent))
				{

					dlg.IsLoadProject = isLoadProject;
					DialogResult res = dlg.ShowDialog(this);

					// The dialog's auto-load choice is stored only when it changed. It reaches
					// disk at shutdown through Settings.Default.Save.
					if (dlg.IsLoadProject != isLoadProject)
					{
						Settings.Default.isLoadLatestProject = dlg.IsLoadProject;
					}

                    if (res == DialogResult.No)
                    {
                        return null;
                    }
                    else
                    {
                        if (res == DialogResult.Cancel)
                        {
                            this.Exit();
                            return null;
                        }
                        else
                        {
                            if (res == DialogResult.OK)
                            {
                                projectCurrent = dlg.project;
                            }
                        }
                    }
				}
			}

            // The session list is cleared only on this path. Returning through No or Cancel keeps
            // its entries for the next dialog.
            FormBase.AddedProject.Clear();
			return projectCurrent;
		}
		//------------------------------------------------------------------------
		private void ServerConnectAsync()
		{
			// Проверяем наличие сервиса
			if (!server.IsServiceInstalled())
			{
                // Same connect sequence as OnFormShown, without channel registration. It is used
                // to retry after a lost connection.
                gl.MessageShow(Resources.msgServiceNotInstalled, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
				return;

			}

            server.eventServerStart_Completed += new delegateServerStart_Completed(ServerEvent_ServerStart_Completed);
            WaitControlShow("Connect to the server");

			// Проверяем и запускаем, если это не так, сервис на сервере
			server.ServerConnectAsync();
		}
		//------------------------------------------------------------------------
		// Обработка события завершения установки связи с сервером
		private void ServerEvent_ServerStart_Completed(EventArgs_ServerStart args)
		{
            // Removing a newly created delegate works because delegates compare equal by target
            // and method. Detaching first means a retry through ServerConnectAsync leaves a single
            // subscription.
            server.eventServerStart_Completed -= new delegateServerStart_Completed(ServerEvent_ServerStart_Completed);
			
			WaitControlClose();
			
			// Была ошибка при соединении с сервером
			if (args.Error != null)
			{
                // During the first load a connection error is fatal. Later errors offer the
                // lost-connection dialog: Cancel leaves the window without a connection, and any
                // other choice retries.
                if (reasonToLoad == REASON_TOLOAD.FirstRun)
                {
                    gl.MessageShow(args.Error.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }

                // Выдаем диалог с предложением закрыть сервер
                CDlgConnectionLost dlg = new CDlgConnectionLost();

                DialogResult res = dlg.ShowDialog();

                if (res == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    ServerConnectAsync();
                }
                return;
			}
	
			// Открываем соединение
			WaitControlShow("Loading modules");
            // Second stage: opening the connection, whose result arrives in
            // ServerEvent_Connection_Open.
            server.eventConnection_Open += new ServerInterface.delegateConnection_Open(ServerEvent_Connection_Open);
			server.ConnectionOpen();
		}
		//------------------------------------------------------------------------
		// Событие завершения открытия соединения
		private void ServerEvent_Connection_Open(ServerInterface.EventArgs_Base args)
		{
			// Only a successful open continues to AlgInitializationStart. On an ExceptionServer
			// the message goes to the event log. The server's text is shown unless its code is
			// CANCELED, in which case the generic text stays. The window then closes.
			WaitControlClose();

			server.eventConnection_Open -= new ServerInterface.delegateConnection_Open(ServerEvent_Connection_Open);
			
			// Нет ошибки при открытии соединения
			if (args.Error == null)
			{
				AlgInitializationStart();
				return;
			}
			
			// Ошибка при открытии соединения
            string error = "Unknown server error.";
			ExceptionServer e1 = args.Error as ExceptionServer;
			if (e1 != null)
			{
				EventLog.WriteEntry("SolreDor", e1.Message);
				
				if (e1.codeError != (Int32)CERR_SERVER.CANCELED)
				{
					error = e1.Message;
				}
			}
            gl.MessageShow(error);
			Close();
		}
		//------------------------------------------------------------------------
		private static readonly object _lockForWaitControl = new object();
		/// <summary>
		/// Static, so the active flag is shared by all instances while each instance has its own
		/// control. The lock guards the flag together with the add or remove it pairs with.
		/// </summary>
		private static bool _waitControlIsActive = false;
		private readonly WaitControl _waitControl = new WaitControl();
		/// <summary>
		/// A second Show while active keeps the first message. The "Loading modules" text only
		/// appears because the connect handler has already closed the earlier overlay.
		/// </summary>
		public void WaitControlShow(string message)
		{
			lock (_lockForWaitControl)
			{
				if (_waitControlIsActive)
					return; // уже активен
				
				_waitControl.Message = message;
				_waitControl.AddToForm(this);
				_waitControlIsActive = true;
			}
		}
		//------------------------------------------------------------------------
		public void WaitControlClose()
		{
			lock (_lockForWaitControl)
			{
				if (!_waitControlIsActive)
					return; // не активен
				
				_waitControl.RemoveFromForm();
				_waitControlIsActive = false;
			}
		}
		//------------------------------------------------------------------------
		public void Exit()
		{
			this.Close();
		}
		//------------------------------------------------------------------------
		public IProject2 ProjectAdd(ServerInterface.TYPE_PROJECT type, string nameProject)
		{
			// Closes the active project, then creates the new one. On failure it shows a message
			// and returns null. On success it notifies CountProjectsChanged listeners but does not
			// open the project.
			server.ProjectActiveClose_Sync();
			IProject2 projectAdd;
			
			if (server.ProjectWrite(nameProject, type, out projectAdd) == false)
			{
				MessageBox.Show
				(
					Resources.errProjectAdd
				, 	Resources.msgCaption
				, 	MessageBoxButtons.OK
				, 	MessageBoxIcon.Exclamation
				);
				return null;
			}
			
			RaiseEvent_CountProjectsChanged();
			
			return projectAdd;
		}
		//------------------------------------------------------------------------
		public void ProjectDelete(IProject2 project)
		{
			// The child form closes its view of the project before the server closes it. Only
			// after a successful delete is the form hidden and formActive cleared. If the delete
			// fails, the project stays closed and the form stays shown.
			bool isOpen = server.IsProjectActive(project);
			if (isOpen)
			{
				formActive.ProjectActiveClose(); // сначала закроем проект в окне отображения
				
				// А дальше все как обычно
				server.ProjectActiveClose_Sync();
			}
			
			
			if (server.ProjectDelete(project) == false) 
                return;
			
			RaiseEvent_CountProjectsChanged();
			
			if (isOpen)
			{
				formActive.FormChildHide();
				formActive = null;
			}
		}
		//------------------------------------------------------------------------
        public void ProjectOpen(IProject2 project)
		{
			// The server opens the project first, then FormOpen shows the matching child form. A
			// failure shows the generic message; after an ExceptionServer the user sees that
			// exception's message first.
			if (ProjectOpenInner(project) == false)
			{
				gl.MessageShow(Resources.msgError_ProjectOpen, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			FormOpen();
		}
		//------------------------------------------------------------------------
		public void UpdateNameMainWindow()
		{
			// The caption is the resource caption alone, or the caption plus " - " and the active
			// project name, e.g. "Caption - Sales".
			string str = Resources.msgCaption;
			
			if (server.isProject)
			{
		    	str += " - " + server.nameProject;
			}

			this.Text = str;
		}
		//------------------------------------------------------------------------
		//------------------------------------------------------------------------
		public event EventHandler CountProjectsChanged;
		//------------------------------------------------------------------------
		public int GetCountProjects()
		{
			// Returns 0 while disconnected rather than querying the proxy.
			if (server.IsConnected == false)
			{
				return 0;
			}

			return server.CountProjects;
		}
		//------------------------------------------------------------------------
		public void RaiseEvent_CountProjectsChanged()
		{
			// Handlers receive this window as sender and null event args.
			if (CountProjectsChanged != null)
			{
				CountProjectsChanged(this, null);
			}
		}
		//------------------------------------------------------------------------
		//------------------------------------------------------------------------
		//------------------------------------------------------------------------
		//------------------------------------------------------------------------
		private void OnFormAboutToClose(object sender, FormClosingEventArgs e)
		{
			// The active child form receives the same args, so it can cancel the close.
			if (formActive != null)
			{
				formActive.OnFormAboutToClose(sender, e);
			}
		}
		//------------------------------------------------------------------------
		public void OnCloseApplication(Object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Runs after the window has closed. The active project is closed in its form, then the
			// connection is closed. Last, the settings changed during the session are saved: last
			// project name, auto-load and wizard choices.
			if (formActive != null)
			{
				formActive.ProjectActiveClose();
			}
			
			server.ConnectionClose();
			
			Settings.Default.Save();
		}
		//------------------------------------------------------------------------
		private void FormOpen()
		{
			// With no open project on the server, any shown form is closed. A form of the same
			// type is reused after closing its previous project; a form of another type is closed
			// and hidden, and GetForm supplies the replacement. The form then opens the server's
			// active project.
			if (!server.isProject)
			{
				FormActiveClose();
				return;
			}
			
			IProject2 project = server.GetProjectActive();
			// Если не выбран проект
			if (project == null)
				return;
			
			if (formActive != null)
			{
				if (formActive.TypeProject == project.type)
				{
					formActive.ProjectActiveClose();
				}
				else
				{
					FormActiveClose();
				}
			}

			if (formActive == null)
			{
				// A BOTH project has no form, so nothing is shown and formActive stays null.
				FormBase form = this.GetForm(project.type);
				if (form == null)
					return;
				formActive = form;
				formActive.FormChildShow(this);
			}
			
			formActive.ProjectActiveOpen();

		}
		//------------------------------------------------------------------------
        private FormBase GetForm(TYPE_PROJECT type)
        {
            // USER and any unlisted type map to formUserCategory, TOPIC maps to formTopics, and
            // BOTH maps to null.
            switch(type){
                case TYPE_PROJECT.USER:
                {
                    return formUserCategory;
                }
                case TYPE_PROJECT.TOPIC:
                {
                    return formTopics;
                }
                case TYPE_PROJECT.BOTH:
                {
                    return null;
                }
                default:
                {
                    return formUserCategory;
                }
            }

        }
		//------------------------------------------------------------------------
		private void FormActiveClose()
		{
			// Closes the project before hiding the form, then clears formActive so that FormOpen
			// chooses a form again.
			if (formActive == null)
				return;
			// Закрываем проект
			formActive.ProjectActiveClose();
			// Скрываем форму
			formActive.FormChildHide();
			formActive = null;
		}
		//------------------------------------------------------------------------
		private bool IsProjectExist(string nameProject)
		{
			if (server.IsProjectExist(nameProject) == true) 
                return true;
			return false;
		}
		//------------------------------------------------------------------------
		//------------------------------------------------------------------------
		internal bool ProjectOpenInner(IProject2 project)
		{
			// Only a successful open records the project name for auto-load at the next start. An
			// ExceptionServer is shown and reported as false; other exceptions pass to the caller.
			try
			{
				if (server.ProjectOpen(project) == false)
				{
					return false;
				}
				
				Settings.Default.nameLatestProject = server.nameProject;
			}
			catch (ExceptionServer e1)
			{
                gl.MessageShow(e1.Message);
				return false;
			}
			return true;
		}
		//------------------------------------------------------------------------
	}
}
