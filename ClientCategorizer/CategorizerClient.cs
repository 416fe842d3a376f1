// CQueueSafe, linked from the server, keeps the server's namespace.
global using ServerCategorizer;

using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using ServerInterface;

namespace ClientCategorizer
{
    /// <summary>
    /// The args carry either the server object with a null error, or a null server with the
    /// exception from the connect attempt.
    /// </summary>
    public delegate void delegateServerStart_Completed(EventArgs_ServerStart args);

    /// <summary>
    /// The client's side of the connection to the categorizer service: it reaches
    /// ServiceCategorizer2 on localhost:gl.portTCP (app.config), keeps the active project, and hands
    /// the server's events to the forms on the UI thread, a server ICategory as a CCategory.
    /// The server calls the public On* methods back over the client's TCP channel.
    /// </summary>
    public class CategorizerClient : MarshalByRefObject
    {
        /// <summary>
        /// Used both to look the service up among installed services and to start it, so it has to
        /// match the registered service name exactly.
        /// </summary>
        private const string NAME_SERVICE = "Renlatec Categorizer";

        /// <summary>
        /// Null until ServerConnectAsync succeeds, and null again after OnConnectionLost. Only
        /// ConnectionClose checks for null; the other members call through it directly, so they
        /// need a successful connect first.
        /// </summary>
        private ICategorizerInterface2 server;
        /// <summary>
        /// Set only by a successful ProjectOpen. ConnectionClose, OnConnectionLost,
        /// ProjectActiveClose_Sync and a failed open all clear it.
        /// </summary>
        private IProject2 projectActive;
        /// <summary>
        /// Every event for the forms is posted through this context. Handlers therefore run on one
        /// thread, even though server callbacks and the connect work arrive on other threads.
        /// </summary>
        private readonly SynchronizationContext context;

        public event delegateServerStart_Completed eventServerStart_Completed;
        public event delegateConnection_Open eventConnection_Open;
        public event delegateConnection_Close eventConnection_Close;
        public event delegateCategorize_ItemCategorizedEx eventCategorize_ItemCategorizedEx;
        public event delegateCategorize_ItemError eventCategorize_ItemError;
        public event delegateCategorize_Completed eventCategorize_Completed;
        public event delegateDatabase_Completed eventDatabase_Completed;
        public event delegateDatabase_ErrorItemAdd eventDatabase_ErrorItemAdd;
        public event delegateDatabase_ErrorItemDel eventDatabase_ErrorItemDel;
        public event delegateDatabase_ErrorItemMove eventDatabase_ErrorItemMove;
        public event delegateDatabase_ItemAdded eventDatabase_ItemAdded;
        public event delegateDatabase_ItemDeleted eventDatabase_ItemDeleted;
        public event delegateDatabase_ItemMoved eventDatabase_ItemMoved;

        /// <summary>
        /// Made on the UI thread: the events are posted to it.
        /// </summary>
        public CategorizerClient()
        {
            // Taken from the constructing thread, so that thread's message loop runs every posted
            // event. A new WindowsFormsSynchronizationContext is made when the thread has none
            // yet.
            context = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
        }

        /// <summary>
        /// The server holds this object's callbacks for the whole connection.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease never expires, so this remoted object stays reachable for the server's
            // calls as long as the process lives.
            return null;
        }

        /// <summary>
        /// True once the connection is open (eventConnection_Open without error).
        /// </summary>
        public bool IsConnected { get; private set; }

        public bool IsServiceInstalled()
        {
            try
            {
                // Compares ServiceName with ==, which is exact and case-sensitive, against every
                // installed service.
                return ServiceController.GetServices().Any(s => s.ServiceName == NAME_SERVICE);
            }
            catch (NotImplementedException)
            {
                return true; // no service manager (mono): the server is started by hand
            }
        }

        /// <summary>
        /// Starts the service if it is stopped, then gets a server object; the outcome arrives
        /// through eventServerStart_Completed.
        /// </summary>
        public void ServerConnectAsync()
        {
            // Returns at once. The service start can wait up to 30 seconds, so all blocking work
            // runs on a thread-pool thread.
            string url = "tcp://localhost:" + Common.gl.portTCP + "/ServiceCategorizer2";
            ThreadPool.QueueUserWorkItem(delegate
            {
                EventArgs_ServerStart args;
                try
                {
                    ServiceStart();
                    // Activator.GetObject only builds a remoting proxy. The first real call,
                    // GetCategorizerObj, is where an unreachable server throws and lands in the
                    // catch.
                    CategorizerFactory2 factory = (CategorizerFactory2)Activator.GetObject(typeof(CategorizerFactory2), url);
                    server = factory.GetCategorizerObj(TYPE_CLIENT.STAND_ALONE);
                    // Subscribing hands this MarshalByRefObject to the server, which then calls
                    // the On* methods back. If any step throws, server is reset to null and the
                    // exception goes out in the args.
                    EventsConnect();
                    args = new EventArgs_ServerStart(server, null);
                }
                catch (Exception e)
                {
                    server = null;
                    args = new EventArgs_ServerStart(null, e);
                }
                // Raised on the context's thread after server has been set, so handlers can use
                // the other members straight away.
                Post(() => { if (eventServerStart_Completed != null) eventServerStart_Completed(args); });
            });
        }

        private void ServiceStart()
        {
            try
            {
                using (ServiceController service = new ServiceController(NAME_SERVICE))
                {
                    // Any state but Running triggers Start. A timeout in WaitForStatus throws, and
                    // only NotImplementedException is caught here, so every other failure reaches
                    // ServerConnectAsync and ends the connect with an error.
                    if (service.Status != ServiceControllerStatus.Running)
                    {
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                }
            }
            catch (NotImplementedException)
            {
                // no service manager (mono): the server is started by hand
            }
        }

        /// <summary>
        /// Wires each of the twelve server events to the On* method of the same name. Each of those
        /// methods ends in Post.
        /// </summary>
        private void EventsConnect()
        {
            server.eventConnection_Open += OnConnection_Open;
            server.eventConnection_Close += OnConnection_Close;
            server.eventCategorize_ItemCategorizedEx += OnCategorize_ItemCategorizedEx;
            server.eventCategorize_ItemError += OnCategorize_ItemError;
            server.eventCategorize_Completed += OnCategorize_Completed;
            server.eventDatabase_Completed += OnDatabase_Completed;
            server.eventDatabase_ErrorItemAdd += OnDatabase_ErrorItemAdd;
            server.eventDatabase_ErrorItemDel += OnDatabase_ErrorItemDel;
            server.eventDatabase_ErrorItemMove += OnDatabase_ErrorItemMove;
            server.eventDatabase_ItemAdded += OnDatabase_ItemAdded;
            server.eventDatabase_ItemDeleted += OnDatabase_ItemDeleted;
            server.eventDatabase_ItemMoved += OnDatabase_ItemMoved;
        }

        private void Post(Action action)
        {
            // Post is asynchronous: the server's callback returns before the forms see the event,
            // and handlers get events in the order they were posted.
            context.Post(state => action(), null);
        }

        #region Server callbacks
        public void OnConnection_Open(EventArgs_Base args)
        {
            Post(() =>
            {
                // IsConnected is set on the UI thread before the handlers run, so a handler
                // already sees the new state. Any Error leaves it false.
                IsConnected = args.Error == null;
                if (eventConnection_Open != null) eventConnection_Open(args);
            });
        }

        public void OnConnection_Close(EventArgs_Base args)
        {
            Post(() => { if (eventConnection_Close != null) eventConnection_Close(args); });
        }

        public void OnCategorize_ItemCategorizedEx(EventArgs_Categorize_ItemCategorizedEx args)
        {
            Post(() => { if (eventCategorize_ItemCategorizedEx != null) eventCategorize_ItemCategorizedEx(args); });
        }

        public void OnCategorize_ItemError(EventArgs_Categorize_ItemError args)
        {
            Post(() => { if (eventCategorize_ItemError != null) eventCategorize_ItemError(args); });
        }

        public void OnCategorize_Completed(EventArgs_Categorize_Completed args)
        {
            Post(() => { if (eventCategorize_Completed != null) eventCategorize_Completed(args); });
        }

        public void OnDatabase_Completed(EventArgs_Database_Completed args)
        {
            Post(() => { if (eventDatabase_Completed != null) eventDatabase_Completed(args); });
        }

        public void OnDatabase_ErrorItemAdd(EventArgs_Database_ItemError args)
        {
            Post(() => { if (eventDatabase_ErrorItemAdd != null) eventDatabase_ErrorItemAdd(args); });
        }

        public void OnDatabase_ErrorItemDel(EventArgs_Database_ErrorItemDel args)
        {
            // A category arrives as the server's ICategory and is wrapped in a CCategory on the
            // callback thread, before posting. Other items pass through unchanged.
            ICategory category = args.item as ICategory;
            if (category != null)
                args = new EventArgs_Database_ErrorItemDel(new CCategory(category));
            Post(() => { if (eventDatabase_ErrorItemDel != null) eventDatabase_ErrorItemDel(args); });
        }

        public void OnDatabase_ErrorItemMove(EventArgs_Database_ErrorItemMove args)
        {
            Post(() => { if (eventDatabase_ErrorItemMove != null) eventDatabase_ErrorItemMove(args); });
        }

        public void OnDatabase_ItemAdded(EventArgs_Database_ItemAdded args)
        {
            // Same wrapping as for a deletion error. isNextItem and nameNextItem are copied into
            // the new args.
            ICategory category = args.item as ICategory;
            if (category != null)
                args = new EventArgs_Database_ItemAdded(new CCategory(category), args.isNextItem, args.nameNextItem);
            Post(() => { if (eventDatabase_ItemAdded != null) eventDatabase_ItemAdded(args); });
        }

        public void OnDatabase_ItemDeleted(EventArgs_Database_ItemDeleted args)
        {
            ICategory category = args.item as ICategory;
            // Wraps a deleted category in a CCategory, as the other item callbacks do.
            if (category != null)
                args = new EventArgs_Database_ItemDeleted(new CCategory(category));
            Post(() => { if (eventDatabase_ItemDeleted != null) eventDatabase_ItemDeleted(args); });
        }

        public void OnDatabase_ItemMoved(EventArgs_Database_ItemMoved args)
        {
            Post(() => { if (eventDatabase_ItemMoved != null) eventDatabase_ItemMoved(args); });
        }
        #endregion

        #region Connection
        /// <summary>
        /// The outcome arrives through eventConnection_Open.
        /// </summary>
        public void ConnectionOpen()
        {
            // Needs a server from ServerConnectAsync. IsConnected changes only later, when
            // OnConnection_Open arrives.
            server.ConnectionOpen();
        }

        public void ConnectionClose()
        {
            // Does nothing without a server. Local state is cleared before the server call, so it
            // stays cleared even if that call throws.
            if (server == null)
                return;
            IsConnected = false;
            projectActive = null;
            server.ConnectionClose();
        }

        /// <summary>
        /// The server can't be reached any more: forget it until the next ServerConnectAsync.
        /// </summary>
        public void OnConnectionLost()
        {
            // Nothing is sent to the server and no event is raised. The next ServerConnectAsync
            // builds a new server proxy.
            IsConnected = false;
            projectActive = null;
            server = null;
        }
        #endregion

        #region Projects
        public List<IProject2> ReadColProjectEx()
        {
            return server.ReadColProjectEx();
        }

        public int CountProjects
        {
            get
            {
                // Reads the whole project list from the server on each access. A null list counts
                // as zero.
                List<IProject2> colProject = server.ReadColProjectEx();
                return colProject == null ? 0 : colProject.Count;
            }
        }

        /// <summary>
        /// The project of that name (case ignored), or null.
        /// </summary>
        public IProject2 GetProject(string name)
        {
            List<IProject2> colProject = server.ReadColProjectEx();
            // Returns the first match in the server's order. A null list gives null.
            return colProject == null ? null : colProject.Find(p => String.Compare(p.name, name, true) == 0);
        }

        public bool IsProjectExist(string name)
        {
            return GetProject(name) != null;
        }

        public bool ProjectWrite(string name, TYPE_PROJECT type, out IProject2 project)
        {
            return server.ProjectWrite(name, type, out project);
        }

        /// <summary>
        /// The server closes the active project first, so on failure none is active.
        /// </summary>
        public bool ProjectOpen(IProject2 project)
        {
            // Cleared before the call, so an open that fails or throws leaves no active project.
            projectActive = null;
            if (!server.ProjectOpen(project))
                return false;
            projectActive = project;
            return true;
        }

        public bool ProjectOpen(IProject project)
        {
            // The cast throws InvalidCastException when the object does not implement IProject2.
            return ProjectOpen((IProject2)project);
        }

        public bool ProjectDelete(IProject2 project)
        {
            return server.ProjectDelete(project);
        }

        public void ProjectActiveClose_Sync()
        {
            // projectActive is cleared only after the server call has returned.
            server.ProjectActiveClose_Sync();
            projectActive = null;
        }

        public bool IsProjectActive(IProject2 project)
        {
            // Compares names with ==, so case matters here, unlike GetProject. A null on either
            // side gives false.
            return projectActive != null && project != null && projectActive.name == project.name;
        }

        public IProject2 GetProjectActive()
        {
            return projectActive;
        }

        public bool isProject
        {
            get { return projectActive != null; }
        }

        public string nameProject
        {
            // An empty string when no project is open, so callers can show the name without a null
            // check.
            get { return projectActive == null ? "" : projectActive.name; }
        }
        #endregion

        #region Categories and model documents
        public List<CCategory> ReadColCategoryClient()
        {
            List<ICategory> colCategory = server.ReadColCategory();
            // Each ICategory becomes a new CCategory, whose model documents are read again on
            // first request. A null list stays null.
            return colCategory == null ? null : colCategory.ConvertAll(c => new CCategory(c));
        }

        public int CountCategory
        {
            get
            {
                List<ICategory> colCategory = server.ReadColCategory();
                // Like CountProjects, reads the full list from the server on each access.
                return colCategory == null ? 0 : colCategory.Count;
            }
        }

        public List<IModelDoc> ReadColModelDoc(int idCategory)
        {
            return server.ReadColModelDoc(idCategory);
        }

        public void CategoryWrite(CategoryInfo infoCategory)
        {
            server.CategoryWrite(infoCategory);
        }

        public bool UpdateCategory(CCategory category)
        {
            // Unwraps the CCategory so the server gets back its own object. DeleteCategory does
            // the same.
            return server.UpdateCategory(category.Category);
        }

        public void DeleteCategory(CCategory category)
        {
            server.DeleteCategory(category.Category);
        }

        public void ModelDocWrite(List<ModelDocInfo> colModelDoc, out bool stateThread)
        {
            server.ModelDocWrite(colModelDoc, out stateThread);
        }

        public void DeleteModelDoc(IModelDoc docModel)
        {
            server.DeleteModelDoc(docModel);
        }

        public void DocModelChangeCategory(IModelDoc docModel, int idCategoryNew)
        {
            server.DocModelChangeCategory(docModel, idCategoryNew);
        }

        public bool threadDatabase_CancelOperation()
        {
            return server.threadDatabase_CancelOperation();
        }

        public void threadDatabase_WaitContinue()
        {
            server.threadDatabase_WaitContinue();
        }

        public void threadDatabase_WaitBreak()
        {
            server.threadDatabase_WaitBreak();
        }
        #endregion

        #region Categorize
        public bool SetAlgorithmCategorization(ALGORITHM_PROXIMITY algProximity, ALGORITHM_WORDS_USAGE algWordsUsage)
        {
            return server.SetAlgorithmCategorization(algProximity, algWordsUsage);
        }

        public void Categorize(List<FilePathInfo> colFiles)
        {
            server.Categorize(colFiles);
        }

        public bool threadCategorizing_IsBusy()
        {
            return server.threadCategorizing_IsBusy();
        }

        public bool threadCategorize_CancelOperation()
        {
            return server.threadCategorize_CancelOperation();
        }
        #endregion

        #region Protection
        public string GetBuyNowUrl()
        {
            // Casts the server proxy to IProtection. The cast throws when the server object does
            // not implement it, and so do the other two protection calls.
            return ((IProtection)server).GetBuyNowUrl();
        }

        public bool IsProtected(out string nameUser)
        {
            return ((IProtection)server).IsProtected(out nameUser);
        }

        public bool InstallKey(string name, string key)
        {
            return ((IProtection)server).InstallKey(name, key);
        }
        #endregion
    }
}
