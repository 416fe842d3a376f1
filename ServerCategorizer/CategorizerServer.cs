/*
 * Serves one client connection as a remoted categorization object: it holds a shared linguistic
 * database handle, a project manager and the category manager of the project that is currently
 * open. ConnectionOpen runs initialization on a BackgroundWorker, which gets the database and the
 * project store and then starts one long-lived worker thread. The asynchronous client calls only
 * enqueue work into thread-safe queues or set flags, then signal an AutoResetEvent. The worker
 * loop takes one item per pass in a fixed priority order and reports results through the public
 * events. The methods ending in _Sync and the project read and write methods run directly on the
 * caller's thread against the same managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceProcess;
using System.IO;
using GalroTia.Renlatec;
using GalroTia.Renlatec.DataProvider;
using GalroTia.Renlatec.Preformatting;
using GalroTia.Renlatec.Categorization;
// The fields and calls below name these namespaces by their last part.
using Renlatec = GalroTia.Renlatec;
using DataProvider = GalroTia.Renlatec.DataProvider;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Configuration.Install;
using ServerCategorizer.Properties;
using ServerInterface;
using System.Diagnostics;
using System.Threading;

namespace ServerCategorizer
{
    /// <summary>
    /// One instance serves one connection. The constructor builds the queues and the worker thread,
    /// ConnectionOpen starts them, and ConnectionClose makes the worker tear everything down and
    /// exit.
    /// </summary>
    public class CategorizerServer : MarshalByRefObject,
                                     ICategorizerInterface2, ICategorizerInterface,
                                     IProtection
    {
        /// <summary>
        /// Defaults to EXTERNAL. It is passed to Protection.AddRef and Protection.Release, so it
        /// should not change between ConnectionOpen and release. Otherwise the Release call would
        /// not match the AddRef. It also hides one project from APPLICATION clients.
        /// </summary>
        internal TYPE_CLIENT TypeClient { get; set; }
         
        /// <summary>
        /// Project name that ReadColProject and ReadColProjectEx skip for APPLICATION clients. The
        /// match is CompareTo equal to zero on the whole name.
        /// </summary>
        private const string NameProjectOutlook = "ProjectOutlookAddin";
        
        /// <summary>
        /// Comes from the MutualLDB instance during initialization and again in
        /// PopulateProjectWithTopics. It is handed to CreateFBCategoryManager and Preformator.
        /// While it is null, ReleaseLDB skips the license release and the shared release.
        /// </summary>
        Renlatec.LinguisticDatabase Ldb;
        /// <summary>
        /// Category manager of the open project, or null when no project is open. The methods that
        /// use it inside a try return false or an error when it is null, because the resulting
        /// exception is caught.
        /// </summary>
        DataProvider.CategoryManager managerCategory;
        /// <summary>
        /// Built once in threadInitialize_DoWork from the projects database file. It serves
        /// listing, adding and removing projects regardless of which project is open.
        /// </summary>
        DataProvider.ProjectManager managerProject;

        /// <summary>
        /// Starts true and is cleared by the first ReleaseLDB, so the release runs at most once
        /// whether it comes from ConnectionClose_Server or from the finalizer.
        /// </summary>
        bool isUnload;
        /// <summary>
        /// Set by ConnectionClose on the client's thread and checked first on every pass of the
        /// worker loop.
        /// </summary>
        bool isCloseConnection;

        /// <summary>
        /// INIT_VIA_TOPICS sends categorization to the topic-based path. Null, which is set by
        /// every open except a successful IProject2 open, sends it to CategorizeUser.
        /// </summary>
        TYPE_PROJECT? typeProject;


#region Constructor, Finalizer

        /// <summary>
        /// Order matters: the queues built by InitPart_Database and InitPart_Categorize must exist
        /// before any client call enqueues. InitPart_Manager only creates the thread, which starts
        /// at the end of a successful initialization.
        /// </summary>
        internal CategorizerServer()
        {
            TypeClient = TYPE_CLIENT.EXTERNAL;
            Ldb = null;
            isUnload = true;
            isCloseConnection = false;
            typeProject = null;

            InitPart_Initialize();
            InitPart_Database();
            InitPart_Categorize();
            InitPart_Manager();
        }

        /// <summary>
        /// Runs ReleaseLDB in case the connection was never closed. If ConnectionClose_Server
        /// already released, the isUnload guard turns this into a no-op.
        /// </summary>
        ~CategorizerServer()
        {
            ReleaseLDB();
        }

        /// <summary>
        /// The client holds this object for the whole connection.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting lease never expires, so the object is not collected
            // by lease timeout between client calls.
            return null;
        }
        #region  private void ReleaseLDB()

        /// <summary>
        /// Releases the license reference, disposes both managers and releases the shared
        /// MutualLDB, in that order, so the managers built on Ldb are gone before the database is
        /// released. Exceptions from disposal are swallowed, so the finalizer cannot throw.
        /// </summary>
        private void ReleaseLDB()
        {
            // The flag is cleared before any work, so a second call returns here even if the first
            // one stopped partway.
            if (!isUnload) return;
            isUnload = false;

            // Ldb is null when initialization never got the database. In that case nothing was
            // acquired that needs releasing here.
            if (Ldb == null) return;

            // Balances the Protection.AddRef made in ConnectionOpen.
            Protection.Release(TypeClient);

            try
            {
                if (managerCategory != null)
                {
                    managerCategory.Dispose(); managerCategory = null;
                }
                if (managerProject != null)
                {
                    managerProject.Dispose(); managerProject = null;
                }

                // The database handle is shared through MutualLDB, so this releases this
                // connection's use of that shared instance, not a private copy.
                MutualLDB myLdb = MutualLDB.GetInstance();
                if (myLdb != null)
                {
                    myLdb.Release();
                }
            }
            catch (Exception e)
            { }
        }
        #endregion  private void ReleaseLDB()

#endregion   Constructor, Finalizer


#region ICategorizerInterface Members

        /// <summary>
        /// Only requests the close. The worker thread performs ConnectionClose_Server on its next
        /// pass, ahead of any queued work, and then leaves its loop.
        /// </summary>
        public void ConnectionClose()
        {
            isCloseConnection = true;
            StartOperation();
        }

        /// <summary>
        /// Execute in current thread.
        /// </summary>
        public bool DeleteCategory_Sync(ICategory category)
        {
            // Runs on the caller's thread and bypasses the queues. Unlike DeleteCategory_Server,
            // it does not purge pending documents of that category from queueModelDoc. Any
            // exception, including having no open project, yields false.
            try
            {
                managerCategory.RemoveCategory(category.ident);
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handled later by DeleteCategory_Server on the worker, which reports through
        /// eventDatabase_ItemDeleted or eventDatabase_ErrorItemDel instead of a return value.
        /// </summary>
        public void DeleteCategory(ICategory category)
        {
            queueCategoryDelete.Enqueue(category);
            StartOperation();
        }


        /// <summary>
        /// Execute in current thread.
        /// </summary>
        public bool DeleteModelDoc_Sync(IModelDoc docModel)
        {
            // Synchronous counterpart of DeleteModelDoc. The document is addressed by both its own
            // ident and its current idCategory.
            try
            {
                managerCategory.RemoveModelDocument(docModel.ident, docModel.idCategory);
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        public void DeleteModelDoc(IModelDoc docModel)
        {
            // Processed by DeleteModelDoc_Server after any pending project open or close and
            // category deletions.
            queueModelDocDelete.Enqueue(docModel);
            StartOperation();
        }
        

        /// <summary>
        /// Execute in current thread.
        /// </summary>
        public bool DocModelChangeCategory_Sync(IModelDoc docModel, int idCategoryNew)
        {
            try
            {
                // The database call uses the document's current idCategory as the source category.
                managerCategory.ChangeModelDocumentCategory(docModel.ident, docModel.idCategory, idCategoryNew);
                // The caller's object is updated only after the database call succeeds, so on
                // failure it keeps its old category.
                docModel.idCategory = idCategoryNew;
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        public void DocModelChangeCategory(IModelDoc docModel, int idCategoryNew)
        {
            // ModelDocInfo_Move pairs the document with its target category so that
            // DocModelChangeCategory_Server can later report the old and new ids.
            queueModelDocReplace.Enqueue(new ModelDocInfo_Move(docModel, idCategoryNew));
            StartOperation();
        }
         
        public void ProjectActiveClose()
        {
            // The worker clears every pending queue, disposes the category manager and raises
            // eventDatabase_ProjectClosed. The request takes effect after a close request or a
            // pending project open, but before any queued deletions or writes.
            isProjectActiveClose = true;
            StartOperation();
        }

        /// <summary>
        /// Execute in current thread
        /// </summary>
        public void ProjectActiveClose_Sync()
        {
            // Only disposes the manager. Pending queues, typeProject and the topic map are left as
            // they are, unlike ProjectActiveClose_Server.
            if (managerCategory != null)
            {
                managerCategory.Dispose(); managerCategory = null;
            }
        }

        public bool ProjectDelete(IProject project)
        {
            // Only CProjectImpl instances are accepted, such as those made by ReadColProject or
            // WriteProject. Any other IProject implementation returns false without touching the
            // database.
            CProjectImpl projectImpl = project as CProjectImpl;
            if (projectImpl == null) return false;

            try
            {
                managerProject.RemoveProject(projectImpl);
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        public bool ProjectOpen(IProject project)
        {
            // Disposes any previously open manager before it is replaced.
            ProjectActiveClose_Sync();
            // Opened without a project type, so it is categorized as a user project.
            typeProject = null;

            try
            {
                // Builds the category manager for this project over the shared Ldb.
                managerCategory =
                    DataProvider.ProjectManager.CreateFBCategoryManager(Ldb, (project as CProjectImpl));
            }
            catch (RenlatecDataProviderException e)
            {
                // Data-provider errors reach the client as ExceptionServer with the provider's
                // error code. Other failures return false and leave no project open.
                throw new ExceptionServer(e.Message, e.ErrorCode);
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null instead of an empty list on any failure, including having no open project.
        /// An empty list therefore means the open project has no categories.
        /// </summary>
        public List<ICategory> ReadColCategory()
        {
            List<ICategory> colCategory = new List<ICategory>();

            try
            {
                Queue queue = managerCategory.GetAllCategories();
                Category category;

                // The manager returns a non-generic Queue. Entries that are not Category are
                // skipped.
                foreach (object obj in queue)
                {
                    category = obj as Category;
                    if (category != null)
                    {
                        colCategory.Add(new CCategoryImpl(category));
                    }
                }
            }
            catch (Exception e)
            {
                colCategory = null;
            }
            return colCategory;
        }

        public List<IProject> ReadColProject()
        {
            List<IProject> colProject = new List<IProject>();

            try
            {
                Queue queue = managerProject.GetAllProjects();
                Project project;

                foreach (object obj in queue)
                {
                    project = obj as Project;
                    if (project != null)
                    {
                        // Hides the reserved add-in project from APPLICATION clients. Other client
                        // types see it.
                        if (TypeClient == TYPE_CLIENT.APPLICATION && project.Name.CompareTo(NameProjectOutlook) == 0)
                            continue;
                        
                        colProject.Add(new CProjectImpl(project));
                    }
                }
            }
            catch (Exception e)
            {
                colProject = null;
            }
            return colProject;
        }

        /// <summary>
        /// Информация обо всех документах категории.
        /// </summary>
        public List<IModelDoc> ReadColModelDoc(int idCategory)
        {
            // Unlike the other read methods, failures are thrown as ExceptionServer rather than
            // turned into null. Provider errors keep their code, and all other errors use
            // CODE_ERROR.GENERAL.
            List<IModelDoc> colModelDoc = new List<IModelDoc>();

            try
            {
                Queue queue = managerCategory.GetModelDocuments(idCategory);
                IndexDocumentInfo docInfo;

                foreach (object obj in queue)
                {
                    docInfo = obj as IndexDocumentInfo;
                    if (docInfo != null)
                    {
                        // Each wrapper gets the idCategory that was asked for, since the document
                        // info returned by the manager is wrapped together with that id.
                        colModelDoc.Add(new CModelDocImpl(docInfo, idCategory));
                    }
                }
            }
            catch (DataProvider.RenlatecDataProviderException e)
            {
                throw new ExceptionServer(e.Message, e.ErrorCode);
            }
            catch (Exception e)
            {
                throw new ExceptionServer(e.Message, (int)CODE_ERROR.GENERAL);
            }

            return colModelDoc;
        }

        public bool UpdateCategory(ICategory category)
        {
            // Only CCategoryImpl instances, as produced by ReadColCategory or WriteCategory, can
            // be updated.
            CCategoryImpl categoryImpl = category as CCategoryImpl;
            if (categoryImpl == null) return false;

            try
            {
                managerCategory.UpdateCategory(categoryImpl);
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create a new project in database.
        /// Created project will have only default category 
        /// and ident greater than 0.
        /// </summary>
        public bool WriteProject(string name, out IProject project)
        {
            // The new project gets the same database folder that threadInitialize_DoWork uses for
            // the projects file.
            string path = gl.pathDatabase;
            CProjectImpl projectImpl = new CProjectImpl(name, path);
            project = projectImpl;

            try
            {
                managerProject.AddProject(projectImpl);
                // A non-positive ident after AddProject counts as not stored. On this path the out
                // parameter still holds the unsaved object, whereas the exception path sets it to
                // null.
                if (projectImpl.ident <= 0)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                project = null;
                return false;
            }
            return true; 
        }

        /// <summary>
        /// Write a list of documents in Categorizer's database.
        /// </summary>
        public void ModelDocWrite(List<ModelDocInfo> colModelDoc, out bool stateThread)
        {
            // Reports whether database work was already pending before these items are added,
            // which tells the client whether the worker was already busy. For example, with empty
            // queues this returns false, even though the call then queues items.
            stateThread = IsNextItem_Database();

            foreach (ModelDocInfo infoModelDoc in colModelDoc)
            {
                queueModelDoc.Enqueue(infoModelDoc);
            }

            StartOperation();
        }

        /// <summary>
        /// Write category and it's dependent documents.
        /// </summary>
        public void CategoryWrite(CategoryInfo infoCategory)
        {
            // Queued categories are written before any queued documents. The category's own
            // documents follow once it has an ident.
            queueCategory.Enqueue(infoCategory);
            StartOperation();
        }

        /// <summary>
        /// Write categories and dependent documents.
        /// </summary>
        public void CategoryWrite(List<CategoryInfo> colCategory,
                                  out bool stateThread)
        {
            // Same rule as ModelDocWrite: evaluated before the new categories are queued.
            stateThread = IsNextItem_Database();

            foreach (CategoryInfo infoCategory in colCategory)
            {
                queueCategory.Enqueue(infoCategory);
            }
            StartOperation();
        }

        /// <summary>
        /// Categorize files colFiles.
        /// Request for operation.
        /// </summary>
        /// <param name="colFiles">Array of files fullpathes, might be overlapped</param>
        public void Categorize(List<FilePathInfo> colFiles)
        {
            ProtectionCheck();
            foreach (FilePathInfo filePath in colFiles)
            {
                // Files are handled one per worker pass by DoOperationCategorize, in arrival
                // order, and each is reported through the categorize events.
                queueCategorize.Enqueue(filePath);
            }
            StartOperation();
        }

        public void Categorize(List<FileWithBufferInfo> colFiles)
        {
            ProtectionCheck();
            foreach (FileWithBufferInfo file in colFiles)
            {
                // FileWithBufferInfo items go into the same FilePathInfo queue, so categorization
                // reads only their Path.
                queueCategorize.Enqueue(file);
            }
            StartOperation();
        }

        /// <summary>
        /// Same listing and filtering as ReadColProject, but each project is wrapped as
        /// CProject2Impl, so the client also receives its type.
        /// </summary>
        public List<IProject2> ReadColProjectEx()
        {
            List<IProject2> colProject = new List<IProject2>();

            try
            {
                Queue queue = managerProject.GetAllProjects();
                Project project;

                foreach (object obj in queue)
                {
                    project = obj as Project;
                    if (project != null)
                    {
                        if (TypeClient == TYPE_CLIENT.APPLICATION && project.Name.CompareTo(NameProjectOutlook) == 0)
                            continue;
                        
                        colProject.Add(new CProject2Impl(project));
                    }
                }
            }
            catch (Exception e)
            {
                colProject = null;
            }

            return colProject;
        }

        public bool ProjectDelete(IProject2 project)
        {
            // CProject2Impl is used through a CProjectImpl variable, so any IProject2 that is not
            // a CProject2Impl returns false.
            CProjectImpl projectImpl = project as CProject2Impl;
            if (projectImpl == null) return false;

            try
            {
                managerProject.RemoveProject(projectImpl);
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same flow as the IProject overload. In addition, a successful open records the project
        /// type and resets the topic map.
        /// </summary>
        public bool ProjectOpen(IProject2 project)
        {
            ProjectActiveClose_Sync();
            typeProject = null;

            try
            {
                managerCategory =
                    ProjectManager.CreateFBCategoryManager(Ldb, project as CProjectImpl);
            }
            catch (RenlatecDataProviderException e)
            {
                throw new ExceptionServer(e.Message, e.ErrorCode);
            }
            catch (Exception e)
            {
                return false;
            }

            // Set only after the manager was created, so a failed open leaves typeProject null.
            typeProject = project.type;
            // Forces GetIdCategory to rebuild the name-to-id map from this project's categories on
            // its first lookup.
            topicToCategoryId = null;
            return true;
        }

        /// <summary>
        /// Creates, opens, optionally fills with topic categories, and closes a new project. It
        /// uses managerCategory for this, so on success no project is left open.
        /// </summary>
        public bool ProjectWrite(string name, TYPE_PROJECT type, out IProject2 project)
        {
            project = null;
            // Refused while a project is open, because opening the new project would replace the
            // client's open category manager.
            if (managerCategory != null) return false;

            // create new project
            CProject2Impl projectImpl = new CProject2Impl(name, type, gl.pathDatabase);
            try
            {
                managerProject.AddProject(projectImpl);
                // A non-positive ident after AddProject means the project was not stored.
                if (projectImpl.ident <= 0)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
            project = projectImpl;

            // open project
            if (!ProjectOpen(project))
            {
                return false;
            }

            // populate with topics for InitViaTopics project
            if (type == TYPE_PROJECT.INIT_VIA_TOPICS)
            {
                // If topic population fails, the half-built project is closed and removed, so the
                // client is not left with a partial topic project.
                if (!PopulateProjectWithTopics(project))
                {
                    ProjectActiveClose_Sync();
                    ProjectDelete(project);   // can't topicize project
                    return false;
                }
            }

            // close project
            ProjectActiveClose_Sync();
            return true;
        }

        public bool SetAlgorithmCategorization(ALGORITHM_PROXIMITY algProximity, ALGORITHM_WORDS_USAGE algWordsUsage)
        {
            // Both enum values are translated first. An unknown value throws inside the try, and
            // so does having no open project, so either case returns false without changing the
            // algorithm.
            try
            {
                ProximityAlgorithm sdkProx = GetAlgorithmSDK(algProximity);
                FindSimilarAlgorithm sdkWordsUsage = GetAlgorithmSDK(algWordsUsage);
                managerCategory.SetCategorizingAlgorithm(sdkProx, sdkWordsUsage);
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        public string GetBuyNowUrl()
        {
            // Pass-through to Protection, like the three members after it.
            return Protection.GetBuyNowUrl();
        }

        public ProtectionInfo GetProtectionInfo()
        {
            return Protection.GetProtectionInfo();
        }

        public bool InstallKey(string name, string key)
        {
            return Protection.InstallKey(name, key);
        }

        public bool IsProtected(out string nameUser)
        {
            return Protection.IsProtected(out nameUser);
        }

        /// <summary>
        /// Maps the client's proximity enum one-to-one onto the SDK enum. Any unlisted value
        /// throws, and the caller turns that into false.
        /// </summary>
        ProximityAlgorithm GetAlgorithmSDK(ALGORITHM_PROXIMITY algProximity)
        {
            switch(algProximity)
            {
                case ALGORITHM_PROXIMITY.COMBINED:
                    return ProximityAlgorithm.Combined;
                case ALGORITHM_PROXIMITY.ONE_TO_ALL:
                    return ProximityAlgorithm.OneToAll;
                case ALGORITHM_PROXIMITY.ONE_TO_MAX:
                    return ProximityAlgorithm.OneToMax;
                case ALGORITHM_PROXIMITY.ONE_TO_MEAN:
                    return ProximityAlgorithm.OneToMean;
                default: // never get here
                    throw new Exception("Unknown proximity definition algorithm.");
            }
        }

        /// <summary>
        /// PLABLE maps to BySimilarExp and USABLE to BySimilarOccurs. Any other value throws.
        /// </summary>
        FindSimilarAlgorithm GetAlgorithmSDK(ALGORITHM_WORDS_USAGE algWordsUsage)
        {
            switch(algWordsUsage)
            {
                case ALGORITHM_WORDS_USAGE.PLABLE:
                    return FindSimilarAlgorithm.BySimilarExp;
                case ALGORITHM_WORDS_USAGE.USABLE:
                    return FindSimilarAlgorithm.BySimilarOccurs;
                default: // never get here
                    throw new Exception("Unknown words usage algorithm.");
            }
        }

        string GetNameProjectComplex(string name, TYPE_PROJECT type)
        {
            return "";
        }

        /// <summary>
        /// Creates one category per topic listed in topics_config.txt under gl.pathLdb\Topics. Each
        /// category is named after its topic, with the config path as description and "True" as
        /// special info. The new project must be open. The method stops at the first failed write
        /// or exception and returns false, leaving earlier categories in place; ProjectWrite then
        /// closes and deletes the project.
        /// </summary>
        bool PopulateProjectWithTopics(IProject project)
        {
            // Fetches the database again from MutualLDB and overwrites Ldb before the topic
            // manager is created.
            MutualLDB myLdb = MutualLDB.GetInstance();
            Ldb = myLdb.GetLDB();
            if (Ldb == null)
            {
                return false;
            }

            // !!! open topics manager here instead of server constructor
            // because MutualLDB change it's path of topics after releasing ldb !!!
            CTopicDictMan man;

            // acquire topics
            try
            {
                man = new CTopicDictMan();

                // create path to topics
                string pathTopics = gl.pathLdb;
                pathTopics += "\\Topics\\" + "topics_config.txt";

                // open topics
                ICategory categoryTmp;
                // A return value of 0 from Open is taken as success. Any other value goes to the
                // error branch.
                if (man.Open(pathTopics) == 0)
                {
                    // populate project with topics
                    for (uint i = 0; i < man.TopicsCount(); ++i)
                    {
                        // get i-th topic name
                        string nameTopic = man.GetTopicById(i);
                        // Each topic becomes a category named after it. Writes go through
                        // managerCategory, so the new project must already be open here.
                        if (!WriteCategory(nameTopic, pathTopics, true.ToString(), out categoryTmp))
                        {
                            return false;
                        }
                    }
                }
                else // write error topic
                {
                    // When the topic list cannot be opened, a single "Error" category is written,
                    // its result is ignored, and the method still returns true.
                    WriteCategory("Error", "cannot opentopic ldb", true.ToString(), out categoryTmp);
                }

            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }
#endregion  ICategorizerInterface Members

#region  internal members

        /// <summary>
        /// Runs on the worker thread. After it returns, functionThread exits its loop. The state is
        /// reset to IDLE before eventConnection_Close is raised.
        /// </summary>
        void ConnectionClose_Server()
        {
            ReleaseLDB();
            isCloseConnection = false;
            stateManagerThreads = STATE_MANAGER.IDLE;

            if (eventConnection_Close != null)
            {
                eventConnection_Close(new EventArgs_Base(null, null));
            }
        }

        bool WriteCategory(string name, string description,
                           string specialInfo, out ICategory categoryOut)
        {
            // categoryOut is set only on success, so callers receive null on every failure path.
            categoryOut = null;
            
            CCategoryImpl category = new CCategoryImpl(name, description, specialInfo);
            try
            {
                managerCategory.AddCategory(category);
                // A non-positive ident after AddCategory means the database did not store the
                // category.
                if (category.ident <= 0)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
            categoryOut = category;
            return true;
        }

        bool WriteModelDoc(ModelDocInfo infoModelDoc, out IModelDoc docModelOut)
        {
            docModelOut = null;

            // The target category comes from infoModelDoc.idCategory. For documents that belong to
            // a new category, Database_WriteCategory fills it in first.
            CModelDocImpl modelDoc = new CModelDocImpl(infoModelDoc);
            try
            {
                managerCategory.AddModelDocument(modelDoc, infoModelDoc.idCategory);
                // A non-positive ident means the document was not stored. Database_WriteModelDoc
                // then queues the info as an error item.
                if (modelDoc.ident <= 0)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
            docModelOut = modelDoc;
            return true;
        }

        #region  protection
        void ProtectionCheck()
        {
        }

        void ProtectionCheckLicence()
        {
            if (Protection.IsKeyExpired())
            {
                throw new ExceptionServer(Resources.msgError_TrialOver,
                                          2);
            }

            int countMax;
            int countCurrent;
            if (Protection.IsAnotherAppCopy(out countMax, out countCurrent))
            {
                if (countCurrent > countMax)
                {
                    string msg = string.Format(Resources.msgError_CopyLimit,
                                               countMax, countCurrent);
                    throw new ExceptionServer(msg, 2);
                }
            }

            if (TypeClient == TYPE_CLIENT.ADDIN &&
                !Protection.IsAddinAllowed())
            {
                throw new ExceptionServer(
                    "ADD_IN: " + Resources.msgError_TrialOver,
                    2);
            }
        }
        #endregion  protection
#endregion  internal members

    
#region Manager part

        /// <summary>
        /// The thread is only constructed here. threadInitialize_DoWork starts it after a
        /// successful initialization.
        /// </summary>
        void InitPart_Manager()
        {
            stateManagerThreads = STATE_MANAGER.IDLE;

            eventOperation = new AutoResetEvent(false);
            threadOperations = new Thread(functionThread);
        }

        /// <summary>
        /// IDLE makes the loop wait on eventOperation before its next pass. WORK keeps it looping
        /// without waiting until a pass finds nothing to do.
        /// </summary>
        enum STATE_MANAGER {IDLE, WORK};
        STATE_MANAGER stateManagerThreads;

        /// <summary>
        /// An AutoResetEvent releases one wait per Set, and several Sets during WORK collapse into
        /// one. Nothing is lost, because the loop keeps passing until every branch is empty.
        /// </summary>
        AutoResetEvent eventOperation;
        Thread threadOperations;
        

        void StartOperation()
        {
            eventOperation.Set();
        }

        /// <summary>
        /// Each pass handles at most one item and then starts again from the first condition. Close
        /// requests, project opens and closes, and deletions therefore jump ahead of queued writes
        /// and categorization. For example, with three documents pending, a ConnectionClose ends
        /// the loop before the remaining documents are written.
        /// </summary>
        void functionThread()
        {
            while (true)
            {
                if (stateManagerThreads == STATE_MANAGER.IDLE)
                {
                    // Blocks only when the last pass found nothing. A signal from StartOperation
                    // wakes it.
                    eventOperation.WaitOne();
                }
                stateManagerThreads = STATE_MANAGER.WORK;

                // important order
                if (isCloseConnection)
                {
                    ConnectionClose_Server();
                    return;
                }
                else if (queueProjectOpen.Count > 0)
                {
                    // All pending opens are drained and only the last one is opened, since earlier
                    // ones would be discarded by the later open anyway.
                    IProject project = queueProjectOpen.Dequeue();
                    while (queueProjectOpen.Count > 0)
                    {
                        project = queueProjectOpen.Dequeue();
                    }
                    ProjectOpen_Server(project);
                }
                else if (isProjectActiveClose)
                {
                    isProjectActiveClose = false;
                    ProjectActiveClose_Server();
                }
                else if (queueCategoryDelete.Count > 0)
                {
                    ICategory categoryDel = queueCategoryDelete.Dequeue();
                    DeleteCategory_Server(categoryDel);
                }
                else if (queueModelDocDelete.Count > 0)
                {
                    IModelDoc docModelDel = queueModelDocDelete.Dequeue();
                    DeleteModelDoc_Server(docModelDel);
                }
                else if (queueModelDocReplace.Count > 0)
                {
                    ModelDocInfo_Move infoDocModelMove = queueModelDocReplace.Dequeue();
                    DocModelChangeCategory_Server(infoDocModelMove);
                }
                else if (isOperationCancel_Database)
                {
                    isOperationCancel_Database = false;
                    RaiseEventDatabase_OprationCanceled();
                }
                else if (IsNextItem_Database() &&
                         stateThreadDatabase != STATE_THREAD_DATABASE.WAIT_DECISION)
                {
                    DoOperationDatabase();
                }
                else if (isOperationCancel_Categorize)
                {
                    isOperationCancel_Categorize = false;
                    RaiseEventCategorize_OprationCanceled();
                }
                else if (queueCategorize.Count > 0)
                {
                    // Handles only the head file. Any remaining files are picked up on later
                    // passes.
                    DoOperationCategorize();
                }

                // it's essential that each part of if and else if
                //  would modify queues independantly from
                //  boolean variables isBusy(), isNextItem()
                // This additional order of conditions modification can lead to message to client:
                // "Operation is completed" 
                // when operation itself haven't started yet,
                // due to boolean variabels misstate.

                else
                {
                    // Reached when nothing is pending, or when only database items remain and wait
                    // for a decision. threadDatabase_WaitContinue signals the loop again.
                    stateManagerThreads = STATE_MANAGER.IDLE;
                }
            }
        }

#endregion  Manager part

#region  Initialize part

        /// <summary>
        /// File name of the project store. It is combined with the database folder in
        /// threadInitialize_DoWork.
        /// </summary>
        readonly string NAME_DB_PROJECTS = "projects.fdb";

        public event delegateConnection_Open eventConnection_Open;
        public event delegateConnection_Close eventConnection_Close;

        BackgroundWorker threadInitialize;

        string pathLdb;
        string pathPlugins;

        void InitPart_Initialize()
        {
            // The DoWork handler runs on a thread-pool thread. Its exceptions arrive in
            // threadInitialize_Completed as e.Error instead of reaching the client call.
            threadInitialize = new BackgroundWorker();

            threadInitialize.DoWork +=
                new DoWorkEventHandler(threadInitialize_DoWork);
            threadInitialize.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(threadInitialize_Completed);
        }

        public void SetPathSDK(string pathLdb_, string pathPlugins_)
        {
            pathLdb = pathLdb_;
            pathPlugins = pathPlugins_;
        }

        /// <summary>
        /// Returns at once. The outcome is reported through eventConnection_Open. BackgroundWorker
        /// throws if RunWorkerAsync is called while a previous run is still busy.
        /// </summary>
        public void ConnectionOpen()
        {
            // protection addref
            Protection.AddRef(TypeClient);
            threadInitialize.RunWorkerAsync();
        }

        void threadInitialize_Completed(object sender,
                                        RunWorkerCompletedEventArgs e)
        {
            // A failed initialization undoes the AddRef made in ConnectionOpen here, because
            // ReleaseLDB skips the release while Ldb is null.
            if (e.Error != null)
            {   // protection release
                Protection.Release(TypeClient);
            }

            if (eventConnection_Open != null)
            {
                // The event carries the initialization exception, or null on success, so
                // subscribers learn the result from this single event.
                eventConnection_Open(new EventArgs_Base(null, e.Error));
            }
        }

        static string AddCurrentDir(string dir)
        {
            return Path.Combine(Directory.GetCurrentDirectory(), dir);
        }

        /// <summary>
        /// Gets the shared database and the project manager, translates each failure into an
        /// ExceptionServer with a resource message and code, and starts the worker thread only when
        /// everything succeeded.
        /// </summary>
        void threadInitialize_DoWork(object sender,
                                     DoWorkEventArgs args)
        {
            ProtectionCheck();

            try
            {
                MutualLDB myLdb = MutualLDB.GetInstance();
                Ldb = myLdb.GetLDB();
                // A null database from MutualLDB is treated as a general initialization failure.
                if (Ldb == null)
                {
                    throw new ExceptionServer(Resources.errInitialize_General,
                                              (int)CODE_ERROR.GENERAL);
                }

                string pathDBProjects = Path.Combine(gl.pathDatabase, NAME_DB_PROJECTS);
                // The driver name string is passed through to ProjectManager as it stands.
                managerProject = new ProjectManager("FBCategoryDriver", pathDBProjects);
            }
            catch (RenlatecLicenseException e)
            {
                throw new ExceptionServer(Resources.errInitialize_License,
                                          4);
            }
            catch (RenlatecDataProviderException e)
            {
                string message;
                if (e.ErrorCode == 335544344)
                {   // can't create file, not enough disk space
                    message = Resources.errInitialize_DiskSpace;
                }
                else if (e.ErrorCode == 335544352)
                {   // no permissions to create file
                    message = Resources.errInitialize_Permition;
                }
                else
                {
                    message = e.Message;
                }
                throw new ExceptionServer(message, e.ErrorCode);
            }
            catch (FileLoadException e)
            {
                throw new ExceptionServer(Resources.errInitialize_FileLoad,
                                          (int)CODE_ERROR.FILE_LOAD_ERR);
            }
            catch (FileNotFoundException e)
            {
                throw new ExceptionServer(Resources.errInitialize_FileAbsent,
                                          (int)CODE_ERROR.FILE_NOTFOUND);
            }
            catch (ExceptionServer e) // from Protection
            {
                // This catch precedes the general one, so an ExceptionServer is rethrown with its
                // own message and code instead of being rewrapped as GENERAL.
                throw;
            }
            catch (Exception e)
            {
                throw new ExceptionServer(e.Message, (int)CODE_ERROR.GENERAL);
            }

            // Reached only if no exception escaped, so the worker loop never runs without a
            // database and project manager.
            threadOperations.Start();
        }
#endregion  Initialize part


#region  Categorize part

        public event delegateCategorize_ItemCategorized eventCategorize_ItemCategorized;
        public event delegateCategorize_ItemCategorizedEx eventCategorize_ItemCategorizedEx;
        public event delegateCategorize_ItemError eventCategorize_ItemError;
        public event delegateCategorize_Completed eventCategorize_Completed;

        /// <summary>
        /// The file being worked on stays at the head (Peek) until it is finished, so
        /// IsNextItem_Categorize reports busy during processing.
        /// </summary>
        CQueueSafe<FilePathInfo> queueCategorize;

        /// <summary>
        /// Maps a category name to its id for topic projects. It is null until first needed and
        /// reset by a successful IProject2 open.
        /// </summary>
        Dictionary<string, int> topicToCategoryId;

        /// <summary>
        /// Volatile because threadCategorize_CancelOperation sets it on a client thread and the
        /// worker reads it.
        /// </summary>
        volatile bool isOperationCancel_Categorize;


        #region  Operation interrupt

        public bool threadCategorizing_IsBusy()
        {
            return IsNextItem_Categorize();
        }

        /// <summary>
        /// Returns false when nothing is queued. Otherwise the worker handles the cancel before the
        /// next file, but after the file currently in progress.
        /// </summary>
        public bool threadCategorize_CancelOperation()
        {
            if (!IsNextItem_Categorize()) return false;

            isOperationCancel_Categorize = true;
            return true;
        }
        #endregion  Operation interrupt

        void InitPart_Categorize()
        {
            queueCategorize = new CQueueSafe<FilePathInfo>();
            isOperationCancel_Categorize = false;
        }


        #region  Operation part

        /// <summary>
        /// Runs on the worker. If the queue emptied before the cancel was seen, no CANCELED event
        /// is raised, and the normal Completed event was already sent.
        /// </summary>
        public void RaiseEventCategorize_OprationCanceled()
        {
            if (IsNextItem_Categorize())
            {
                ClearQueues_Categorize();
            
                if (eventCategorize_Completed != null)
                {
                    eventCategorize_Completed(
                        new EventArgs_Categorize_Completed(THREAD_RESULT_CATEGORIZING.CANCELED, null));
                }
            }
        }

        /// <summary>
        /// Categorizes the head file and reports it as an item or as an error. After each file it
        /// checks whether the queue is empty and, if so, raises Completed. For example, a file
        /// matching no category yields an empty list and is reported as an error item.
        /// </summary>
        void DoOperationCategorize()
        {
            THREAD_RESULT_CATEGORIZING state = THREAD_RESULT_CATEGORIZING.NORMAL;

            FilePathInfo filePathInfo = queueCategorize.Peek();
            List<CategoryProximity> colProximity;

            if (!Categorize(filePathInfo.Path, out colProximity))
                state = THREAD_RESULT_CATEGORIZING.WITH_ERROR;

            // Success with no proximities counts as an error, so a categorized event always
            // carries at least one category.
            if (colProximity == null || colProximity.Count <= 0)
                state = THREAD_RESULT_CATEGORIZING.WITH_ERROR;

            if (state == THREAD_RESULT_CATEGORIZING.WITH_ERROR)
            {
                RaiseEventCategorize_Error();
            }
            else
            {
                List<ProximityInfo> colProximityInfo = ColProximityConvert(colProximity);
                FileCategorizedInfo fileCategorized =
                    new FileCategorizedInfo(filePathInfo, colProximityInfo);

                // Dequeued before the event, so the Ex event reports the following file as the
                // next item.
                queueCategorize.Dequeue();
                RaiseEventCategorize_ItemCategorized(fileCategorized);
            }

            // Completed fires once the last file has been handled, whether that last file
            // succeeded or failed.
            if (queueCategorize.Count <= 0)
            {
                RaiseEventCategorize_OperationCompleted();
            }
        }

        /// <summary>
        /// Removes the failed head file from the queue, so one bad file cannot block the queue.
        /// </summary>
        void RaiseEventCategorize_Error()
        {
            FilePathInfo filePathInfo = queueCategorize.Dequeue();

            if (eventCategorize_ItemError != null)
            {
                eventCategorize_ItemError(new EventArgs_Categorize_ItemError(filePathInfo));
            }
        }

        void RaiseEventCategorize_OperationCompleted()
        {
            if (eventCategorize_Completed != null)
            {
                EventArgs_Categorize_Completed args = new EventArgs_Categorize_Completed(
                                                THREAD_RESULT_CATEGORIZING.NORMAL,
                                                null);
                eventCategorize_Completed(args);
            }
        }

        void RaiseEventCategorize_ItemCategorized(FileCategorizedInfo fileCategorized)
        {
            if (eventCategorize_ItemCategorized != null)
            {
                EventArgs_Categorize_ItemCategorized args = new EventArgs_Categorize_ItemCategorized(fileCategorized);
                eventCategorize_ItemCategorized(args);
            }

            // The Ex variant also tells the client whether another file follows and its path. The
            // empty string means there is none.
            if (eventCategorize_ItemCategorizedEx != null)
            {
                bool isNextItem;
                string nameNextItem;
                isNextItem = IsNextItem_Categorize(out nameNextItem);
                EventArgs_Categorize_ItemCategorizedEx args =
                    new EventArgs_Categorize_ItemCategorizedEx(fileCategorized,
                                                               isNextItem, nameNextItem);
                eventCategorize_ItemCategorizedEx(args);
            }
        }

        /// <summary>
        /// Wraps each SDK proximity as ProximityImpl, keeping the order returned by the
        /// categorizer.
        /// </summary>
        List<ProximityInfo> ColProximityConvert(
            List<CategoryProximity> colProximity)
        {
            List<ProximityInfo> colProximityInfo = new List<ProximityInfo>();
            foreach (CategoryProximity proximity in colProximity)
            {
                colProximityInfo.Add(new ProximityImpl(proximity));
            }
            return colProximityInfo;
        }


        /// <summary>
        /// Only a project opened through the IProject2 overload with INIT_VIA_TOPICS uses topic
        /// matching. A null typeProject goes to CategorizeUser.
        /// </summary>
        bool Categorize(string pathFile, out List<CategoryProximity> colProximity)
        {
            if (typeProject == TYPE_PROJECT.INIT_VIA_TOPICS)
            {
                return CategorizePredefined(pathFile, out colProximity);
            }
            else
            {
                return CategorizeUser(pathFile, out colProximity);
            }
        }
        #region  CategorizePredefined

        /// <summary>
        /// Preformats the file over Ldb and reads its topics. Each topic is turned into a proximity
        /// for the category with the same name, using the topic's weight. Topics with no matching
        /// category are dropped. On any exception the list is emptied and false is returned.
        /// </summary>
        bool CategorizePredefined(string pathFile,
                                  out List<CategoryProximity> colProximity)
        {
            colProximity = null;
            if (managerCategory == null ||
                typeProject != TYPE_PROJECT.INIT_VIA_TOPICS) return false;

            colProximity = new List<CategoryProximity>();
            try
            {               
                Document doc;
                Preformator preformator;

                preformator = new Preformator(Ldb);
                doc = preformator.Process(pathFile);

                int idCategory;
                foreach (DocumentTopicInfo info in doc.GetAllTopicsInfo())
                {
                    idCategory = GetIdCategory(info.Topic);
                    // GetIdCategory returns 0 for "not found", so this relies on real category ids
                    // being non-zero.
                    if (idCategory != 0)
                    {
                        colProximity.Add(
                            new CategoryProximity(idCategory, info.Weight));
                    }
                }
            }
            catch (Exception e)
            {
                colProximity.Clear();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the name-to-id map on first use from all categories of the open project.
        /// Afterwards each lookup is a dictionary hit. For example, a topic named like an existing
        /// category returns that category's id, and any other name returns 0.
        /// </summary>
        int GetIdCategory(string nameTopic)
        {
            if (topicToCategoryId == null)
            {
                if (managerCategory == null) return 0;

                // lazy initialization
                topicToCategoryId = new Dictionary<string, int>();
                try
                {
                    Queue queue = managerCategory.GetAllCategories();
                    Category category;

                    foreach (object obj in queue)
                    {
                        category = obj as Category;
                        if (category != null)
                        {
                            // Dictionary.Add throws on a duplicate name. The catch below then
                            // discards the map and returns 0, and the next call retries the build.
                            topicToCategoryId.Add(category.Name, category.CategoryId);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Resetting to null keeps a half-filled map from being used, so the next
                    // lookup rebuilds it from scratch.
                    topicToCategoryId = null;
                    return 0;
                }
            }

            if (!topicToCategoryId.ContainsKey(nameTopic))
            {
                return 0;
            }
            return topicToCategoryId[nameTopic];
        }
        #endregion  CategorizePredefined

        /// <summary>
        /// Asks the category manager to categorize the file directly. Entries that are not
        /// CategoryProximity are skipped, and an exception leaves an empty list and false.
        /// </summary>
        bool CategorizeUser(string pathFile,
                            out List<CategoryProximity> colProximity)
        {
            colProximity = null;
            if (managerCategory == null) return false;

            colProximity = new List<CategoryProximity>();
            try
            {
                Queue queue = managerCategory.Categorize(pathFile);
                CategoryProximity proximity;

                foreach (object obj in queue)
                {
                    proximity = obj as CategoryProximity;
                    if (proximity != null)
                    {
                        colProximity.Add(proximity);
                    }
                }
            }
            catch (Exception e)
            {
                colProximity.Clear();
                return false;
            }

            return true;
        }

        void ClearQueues_Categorize()
        {
            queueCategorize.Clear();
        }

        /// <summary>
        /// Reports the head file's path as the next item. The head is the file currently being
        /// processed or the next to be processed.
        /// </summary>
        bool IsNextItem_Categorize(out string nameNextItem)
        {
            nameNextItem = "";
            if (queueCategorize.Count > 0)
            {
                nameNextItem = queueCategorize.Peek().Path;
                return true;
            }
            return false;
        }

        bool IsNextItem_Categorize()
        {
            return queueCategorize.Count > 0;
        }
        #endregion  Operation part
#endregion  Categorize part


#region  Database part

        public event delegateDatabase_Completed eventDatabase_Completed;
        public event delegateDatabase_ErrorItemAdd eventDatabase_ErrorItemAdd;
        public event delegateDatabase_ErrorItemDel eventDatabase_ErrorItemDel;
        public event delegateDatabase_ErrorItemMove eventDatabase_ErrorItemMove;
        public event delegateDatabase_ItemAdded eventDatabase_ItemAdded;
        public event delegateDatabase_ItemDeleted eventDatabase_ItemDeleted;
        public event delegateDatabase_ItemMoved eventDatabase_ItemMoved;

        public event delegateDatabase_ProjectClosed eventDatabase_ProjectClosed;
        public event delegateDatabase_ProjectOpened eventDatabase_ProjectOpened;

        /// <summary>
        /// WAIT_DECISION pauses database processing after a failed add when more items remain.
        /// INFORM only reports the failure. InitPart_Database sets WAIT_DECISION.
        /// </summary>
        enum ACTION_FOR_ERROR { INFORM, WAIT_DECISION };
        ACTION_FOR_ERROR actionForError;

        /// <summary>
        /// WAIT_DECISION makes the worker loop skip database items until
        /// threadDatabase_WaitContinue or threadDatabase_WaitBreak sets WORK again.
        /// </summary>
        enum STATE_THREAD_DATABASE { WORK, WAIT_DECISION }
        STATE_THREAD_DATABASE stateThreadDatabase;

        /// <summary>
        /// queueError and queueReady each receive the result of one write step.
        /// threadDatabase_Completed or RaiseEventDatabase_ItemAdded consumes it right after that
        /// step.
        /// </summary>
        CQueueSafe<object> queueError;
        CQueueSafe<object> queueReady;
        /// <summary>
        /// All pending categories are written before any document. Documents of a written category
        /// are appended to queueModelDoc.
        /// </summary>
        CQueueSafe<CategoryInfo> queueCategory;
        CQueueSafe<ModelDocInfo> queueModelDoc;

        CQueueSafe<ICategory> queueCategoryDelete;
        CQueueSafe<IModelDoc> queueModelDocDelete;
        CQueueSafe<ModelDocInfo_Move> queueModelDocReplace;
        /// <summary>
        /// Only the worker loop dequeues from this queue. It drains the queue and opens the last
        /// project in it.
        /// </summary>
        CQueueSafe<IProject> queueProjectOpen;

        /// <summary>
        /// Volatile because these flags are set on client threads and cleared by the worker.
        /// </summary>
        volatile bool isProjectActiveClose;
        volatile bool isOperationCancel_Database;

        void InitPart_Database()
        {
            queueError = new CQueueSafe<object>();
            queueReady = new CQueueSafe<object>();
            queueCategory = new CQueueSafe<CategoryInfo>();
            queueModelDoc = new CQueueSafe<ModelDocInfo>();

            queueCategoryDelete = new CQueueSafe<ICategory>();
            queueModelDocDelete = new CQueueSafe<IModelDoc>();
            queueModelDocReplace = new CQueueSafe<ModelDocInfo_Move>();
            queueProjectOpen = new CQueueSafe<IProject>();

            actionForError = ACTION_FOR_ERROR.WAIT_DECISION;
            stateThreadDatabase = STATE_THREAD_DATABASE.WORK;
            isProjectActiveClose = false;
            isOperationCancel_Database = false;
        }

        #region  Operation interrupt

        /// <summary>
        /// Runs on the worker. It clears pending and result queues, and reports CANCELED only if
        /// database items were still pending.
        /// </summary>
        public void RaiseEventDatabase_OprationCanceled()
        {
            if (IsNextItem_Database())
            {
                ClearQueues_Database();
            
                if (eventDatabase_Completed != null)
                {
                    eventDatabase_Completed(new EventArgs_Database_Completed(
                                                THREAD_RESULT_DATABASE.CANCELED, null));
                }
            }
        }

        /// <summary>
        /// Returns false when no database work is pending, so a cancel request never outlives its
        /// operation.
        /// </summary>
        public bool threadDatabase_CancelOperation()
        {
            if (!IsNextItem_Database()) return false;

            isOperationCancel_Database = true;
            return true;
        }

        public void threadDatabase_WaitContinue()
        {
            // Resumes after a paused error. The signal makes the worker re-check its queues, since
            // it may have gone IDLE while waiting.
            stateThreadDatabase = STATE_THREAD_DATABASE.WORK;
            StartOperation();
        }

        public void threadDatabase_WaitBreak()
        {
            // The queues are cleared while the pause still holds, so the worker takes no item from
            // them meanwhile.
            ClearQueues_Database();
            // Set after the clearing. Completed is reported as NORMAL rather than CANCELED, and no
            // signal is needed because nothing is left to do.
            stateThreadDatabase = STATE_THREAD_DATABASE.WORK;

            if (eventDatabase_Completed != null)
            {
                EventArgs_Database_Completed args = new EventArgs_Database_Completed(
                                                THREAD_RESULT_DATABASE.NORMAL,
                                                null);
                eventDatabase_Completed(args);
            }
        }
        #endregion  Operation interrupt

        #region  Operation part

        /// <summary>
        /// Takes one document info and writes it. The stored document or the failed info goes to
        /// the matching result queue for the reporting step.
        /// </summary>
        bool Database_WriteModelDoc()
        {
            ModelDocInfo infoModelDoc = queueModelDoc.Dequeue();

            IModelDoc docModel;
            if (!WriteModelDoc(infoModelDoc, out docModel))
            {
                queueError.Enqueue(infoModelDoc);
                return false;
            }
            queueReady.Enqueue(docModel);
            return true;
        }

        /// <summary>
        /// Writes one category. On success, its documents get the new category id and are appended
        /// after any documents already pending. For example, two categories with three documents
        /// each produce two category writes, then six document writes. On failure, that category's
        /// documents are never queued.
        /// </summary>
        bool Database_WriteCategory()
        {
            CategoryInfo category = queueCategory.Dequeue();

            ICategory categoryRes;
            if (!WriteCategory(category.name, category.description,
                               category.specialInfo, out categoryRes))
            {
                queueError.Enqueue(category);
                return false;
            }
            queueReady.Enqueue(categoryRes);

            List<ModelDocInfo> colModelDoc = category.GetColModelDoc();
            if (colModelDoc != null)
            {
                foreach (ModelDocInfo infoModelDoc in colModelDoc)
                {
                    // This changes the caller's ModelDocInfo objects in place, so they carry the
                    // database id of their new category.
                    infoModelDoc.idCategory = categoryRes.ident;
                    queueModelDoc.Enqueue(infoModelDoc);
                }
            }
            return true;
        }

        /// <summary>
        /// Performs a single write per call, giving categories priority over documents, and then
        /// hands the outcome to threadDatabase_Completed.
        /// </summary>
        void DoOperationDatabase()
        {
            THREAD_RESULT_DATABASE state = THREAD_RESULT_DATABASE.NORMAL;

            if (IsNextItem_Database())
            {
                if (queueCategory.Count > 0)
                {
                    if (!Database_WriteCategory())
                        state = THREAD_RESULT_DATABASE.WITH_ERROR;
                }
                else
                {
                    if (!Database_WriteModelDoc())
                        state = THREAD_RESULT_DATABASE.WITH_ERROR;
                }
            }
            threadDatabase_Completed(state);
        }

        /// <summary>
        /// Decides what to report after one write. The next item is computed after the write, so
        /// documents just queued by a category count. If a failed item has a subscriber,
        /// WAIT_DECISION is active and more items remain, the database side pauses. Completed is
        /// raised only when nothing is left. For example, when the last item fails, the error event
        /// reports no next item and Completed follows.
        /// </summary>
        void threadDatabase_Completed(THREAD_RESULT_DATABASE stateThread)
        {
            bool isNextItem;
            string nameNextItem;
            isNextItem = IsNextItem_Database(out nameNextItem);

            if (stateThread == THREAD_RESULT_DATABASE.WITH_ERROR)
            {
                if (queueError.Count > 0)
                {
                    object obj = queueError.Dequeue();

                    // Without a subscriber the failed item is dropped and no pause happens, so
                    // processing simply continues.
                    if (eventDatabase_ErrorItemAdd != null)
                    {
                        if (actionForError == ACTION_FOR_ERROR.WAIT_DECISION)
                        {
                            if (isNextItem)
                            {
                                stateThreadDatabase = STATE_THREAD_DATABASE.WAIT_DECISION;
                            }
                        }
                        eventDatabase_ErrorItemAdd(new EventArgs_Database_ItemError(
                                                        obj, isNextItem, nameNextItem));
                    }
                }
            }
            else
            {
                RaiseEventDatabase_ItemAdded();
            }

            if (!isNextItem)
            {
                RaiseEventDatabase_OperationCompleted();
            }
        }

        void RaiseEventDatabase_OperationCompleted()
        {
            if (eventDatabase_Completed != null)
            {
                EventArgs_Database_Completed args = new EventArgs_Database_Completed(
                                                THREAD_RESULT_DATABASE.NORMAL,
                                                null);
                eventDatabase_Completed(args);
            }
        }

        void RaiseEventDatabase_ItemAdded()
        {
            // Takes the stored result even when no handler is attached, so queueReady never builds
            // up.
            if (queueReady.Count <= 0) return;

            object obj = queueReady.Dequeue();

            if (eventDatabase_ItemAdded == null) return;

            bool isNextItem;
            string nameNextItem;
            isNextItem = IsNextItem_Database(out nameNextItem);

            EventArgs_Database_ItemAdded args =
                new EventArgs_Database_ItemAdded(obj, isNextItem, nameNextItem);
            eventDatabase_ItemAdded(args);
        }

        /// <summary>
        /// The next item is the head category's name, or else the file name of the head document's
        /// path.
        /// </summary>
        bool IsNextItem_Database(out string nameNextItem)
        {
            nameNextItem = "";
            if (queueCategory.Count > 0)
            {
                nameNextItem = queueCategory.Peek().name;
                return true;
            }

            if (queueModelDoc.Count > 0)
            {
                nameNextItem = Path.GetFileName(queueModelDoc.Peek().path);
                return true;
            }
            return false;
        }

        bool IsNextItem_Database()
        {
            if (queueCategory.Count > 0)
                return true;
            if (queueModelDoc.Count > 0)
                return true;
            return false;
        }


        /// <summary>
        /// Removes the category and reports it, then drops any pending document writes aimed at
        /// that category. Any exception is reported through eventDatabase_ErrorItemDel.
        /// </summary>
        void DeleteCategory_Server(ICategory category)
        {
            try
            {
                managerCategory.RemoveCategory(category.ident);

                if (eventDatabase_ItemDeleted != null)
                {
                    EventArgs_Database_ItemDeleted args
                        = new EventArgs_Database_ItemDeleted(category);
                    eventDatabase_ItemDeleted(args);
                }
                RemoveModelDocs(category.ident);
            }
            catch (Exception e)
            {
                if (eventDatabase_ErrorItemDel != null)
                {
                    EventArgs_Database_ErrorItemDel args =
                        new EventArgs_Database_ErrorItemDel(category);
                    eventDatabase_ErrorItemDel(args);
                }
            }
        }

        /// <summary>
        /// Rebuilds queueModelDoc without the documents of the given category, keeping the order of
        /// the rest, by swapping in a new queue and copying from the old one.
        /// </summary>
        void RemoveModelDocs(int idCategory)
        {
            CQueueSafe<ModelDocInfo> queueOld;
            queueOld = queueModelDoc;
            queueModelDoc = new CQueueSafe<ModelDocInfo>();

            foreach (ModelDocInfo modelDoc in queueOld)
            {
                if (modelDoc.idCategory != idCategory)
                {
                    queueModelDoc.Enqueue(modelDoc);
                }
            }
        }

        void DeleteModelDoc_Server(IModelDoc docModel)
        {
            try
            {
                managerCategory.RemoveModelDocument(docModel.ident, docModel.idCategory);

                if (eventDatabase_ItemDeleted != null)
                {
                    EventArgs_Database_ItemDeleted args
                        = new EventArgs_Database_ItemDeleted(docModel);
                    eventDatabase_ItemDeleted(args);
                }
            }
            catch (Exception e)
            {
                if (eventDatabase_ErrorItemDel != null)
                {
                    EventArgs_Database_ErrorItemDel args = 
                        new EventArgs_Database_ErrorItemDel(docModel);
                    eventDatabase_ErrorItemDel(args);
                }
            }
        }

        /// <summary>
        /// The old category id is captured first, so the moved event can report both ends of the
        /// move.
        /// </summary>
        void DocModelChangeCategory_Server(ModelDocInfo_Move infoDocModel)
        {
            IModelDoc docModel = infoDocModel.docModel;
            int idCategoryOld = docModel.idCategory;

            try
            {
                managerCategory.ChangeModelDocumentCategory(docModel.ident, docModel.idCategory,
                                        infoDocModel.idCategoryNew);
                // The in-memory document follows the move only after the database call succeeds.
                docModel.idCategory = infoDocModel.idCategoryNew;

                if (eventDatabase_ItemMoved != null)
                {
                    EventArgs_Database_ItemMoved args =
                        new EventArgs_Database_ItemMoved(docModel, idCategoryOld);
                    eventDatabase_ItemMoved(args);
                }
            }
            catch (Exception e)
            {
                if (eventDatabase_ErrorItemMove != null)
                {
                    EventArgs_Database_ErrorItemMove args =
                        new EventArgs_Database_ErrorItemMove(docModel, infoDocModel.idCategoryNew);
                    eventDatabase_ErrorItemMove(args);
                }
            }
        }

        /// <summary>
        /// Clears the result queues along with the pending ones, so no stale result is reported
        /// after a cancel or close.
        /// </summary>
        void ClearQueues_Database()
        {
            queueModelDoc.Clear();
            queueCategory.Clear();
            queueReady.Clear();
            queueError.Clear();
        }

        /// <summary>
        /// Discards all pending work for the old project before disposing its manager, so no queued
        /// item runs against a closed or different project. typeProject and the topic map are left
        /// unchanged.
        /// </summary>
        void ProjectActiveClose_Server()
        {
            ClearQueues_Database();
            ClearQueues_Categorize();
            queueCategoryDelete.Clear();
            queueModelDocDelete.Clear();
            queueModelDocReplace.Clear();

            if (managerCategory != null)
            {
                managerCategory.Dispose(); managerCategory = null;
            }

            if (eventDatabase_ProjectClosed != null)
            {
                eventDatabase_ProjectClosed();
            }
        }

        /// <summary>
        /// Discards all pending work and any pending close request, since this open supersedes
        /// them, then replaces the manager. typeProject stays null, so this project is categorized
        /// as a user project. The outcome, with the exception on failure, goes to
        /// eventDatabase_ProjectOpened.
        /// </summary>
        void ProjectOpen_Server(IProject project)
        {
            ClearQueues_Database();
            ClearQueues_Categorize();
            queueCategoryDelete.Clear();
            queueModelDocDelete.Clear();
            queueModelDocReplace.Clear();

            isProjectActiveClose = false;
            ProjectActiveClose_Sync();
            typeProject = null;


            EventArgs_Database args = null;
            try
            {
                managerCategory =
                    ProjectManager.CreateFBCategoryManager(Ldb, project as CProjectImpl);
                args = new EventArgs_Database(THREAD_RESULT_DATABASE.NORMAL, null);
            }
            catch (Exception e)
            {
                // On failure no project is left open, because the previous manager was already
                // disposed above.
                args = new EventArgs_Database(THREAD_RESULT_DATABASE.WITH_ERROR, e);
            }


            if (eventDatabase_ProjectOpened != null)
            {
                eventDatabase_ProjectOpened(args);
            }
        }
        #endregion  Operation part
#endregion  Database part

    }
}
