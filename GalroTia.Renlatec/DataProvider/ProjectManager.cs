using System;
using System.Collections;

using NsSemSDK;


namespace GalroTia.Renlatec.DataProvider
{
    public partial class ProjectManager : IDisposable
    {

        /// <summary>
        /// Native project store, released only through DoDispose.
        /// </summary>
        private unsafe IProjectManager* projectManager;

        /// <summary>
        /// Opens the project database file through the named driver; the file is made when absent.
        /// </summary>
        public unsafe ProjectManager(string driverName, string pathDatabaseFile)
        {
            RenlatecDataProviderException.Check(IProjectManager.Open(driverName, pathDatabaseFile, out projectManager));
        }

        public unsafe Queue GetAllProjects()
        {
            Queue result = new Queue();
            foreach (string[] row in projectManager->GetProjects())
            {
                result.Enqueue(new Project { ProjectId = int.Parse(row[0]), Name = row[1], Path = row[2] });
            }
            return result;
        }

        /// <summary>
        /// Sets the new project's ProjectId.
        /// </summary>
        public unsafe void AddProject(Project project)
        {
            int id;
            RenlatecDataProviderException.Check(projectManager->AddProject(project.Name, project.Path, out id));
            project.ProjectId = id;
        }

        /// <summary>
        /// Removes the project with its categories and model documents.
        /// </summary>
        public unsafe void RemoveProject(Project project)
        {
            RenlatecDataProviderException.Check(projectManager->RemoveProject(project.ProjectId));
        }

        /// <summary>
        /// Opens the categories of the project, kept in a database file in the project's Path.
        /// </summary>
        public static unsafe CategoryManager CreateFBCategoryManager(LinguisticDatabase linguisticDatabase, Project project)
        {
            ICategoryManager* manager;
            RenlatecDataProviderException.Check(ICategoryManager.Open((IIndexerDB*)linguisticDatabase.GetIndexerDB(),
                project.Path, project.ProjectId, out manager));
            return new CategoryManager(linguisticDatabase, manager);
        }

        private unsafe void DoDispose()
        {
            if (projectManager != null)
            {
                Sem.Release(projectManager);
                projectManager = null;
            }
        }
        /// <summary>
        /// The finalizer calls DoDispose directly. Dispose suppresses finalization, so after
        /// Dispose only that path runs.
        /// </summary>
        ~ProjectManager()
        {
            unsafe
            {
                DoDispose();
            }
        }

         ///  <summary>
         ///      Please use Dispose(bool disposing) as it cleans 
         ///      up all resources used by this instance
         ///      including managed ones.
         ///  </summary>
         protected virtual void Dispose(bool disposing)
         {
             // Both branches run the same DoDispose, which must tolerate repeated Dispose calls.
             if (disposing)
             {
                 DoDispose();
             }
             else
             {
                 DoDispose();
             }
         }

        /// <summary>
        ///     Please do NOT override this method as it suppresses
        ///     resource clean-up of any derived classes.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            
            /// Since Dispose(bool disposing) has done the clean-up
            // This call is to let the GC know that it does not have 
            /// to call the object's finalizer.
            GC.SuppressFinalize(this);
        }
   }
}
