/*
 * Declares the contract between a client and the categorizer server. The abstract factories derive
 * from MarshalByRefObject and hand out server objects for a TYPE_CLIENT. ICategorizerInterface
 * covers the connection, projects, categories, model documents and categorizing, and
 * ICategorizerInterface2 adds typed projects and the choice of algorithm. IProject, ICategory and
 * IModelDoc describe the items those calls return.
 */
using System;
using System.Collections.Generic;

namespace ServerInterface
{
    /// <summary>
    /// The calls a client makes on its CategorizerServer over .NET Remoting. Queued calls report
    /// through the events; the _Sync calls run on the caller's thread.
    /// </summary>
    public interface ICategorizerInterface
    {
        /// <summary>
        /// Each event's delegate type fixes the data a handler receives; a client subscribes to
        /// these for the outcome of the calls that are not _Sync.
        /// </summary>
        event delegateConnection_Open eventConnection_Open;
        event delegateConnection_Close eventConnection_Close;
        event delegateCategorize_ItemCategorized eventCategorize_ItemCategorized;
        event delegateCategorize_ItemCategorizedEx eventCategorize_ItemCategorizedEx;
        event delegateCategorize_ItemError eventCategorize_ItemError;
        event delegateCategorize_Completed eventCategorize_Completed;
        event delegateDatabase_Completed eventDatabase_Completed;
        event delegateDatabase_ErrorItemAdd eventDatabase_ErrorItemAdd;
        event delegateDatabase_ErrorItemDel eventDatabase_ErrorItemDel;
        event delegateDatabase_ErrorItemMove eventDatabase_ErrorItemMove;
        event delegateDatabase_ItemAdded eventDatabase_ItemAdded;
        event delegateDatabase_ItemDeleted eventDatabase_ItemDeleted;
        event delegateDatabase_ItemMoved eventDatabase_ItemMoved;
        event delegateDatabase_ProjectClosed eventDatabase_ProjectClosed;
        event delegateDatabase_ProjectOpened eventDatabase_ProjectOpened;

        void SetPathSDK(string pathLdb, string pathPlugins);
        void ConnectionOpen();
        void ConnectionClose();

        List<IProject> ReadColProject();
        /// <summary>
        /// Success comes back as the bool, and the created project comes back through the out
        /// parameter.
        /// </summary>
        bool WriteProject(string name, out IProject project);
        bool ProjectOpen(IProject project);
        bool ProjectDelete(IProject project);
        void ProjectActiveClose();
        void ProjectActiveClose_Sync();

        List<ICategory> ReadColCategory();
        List<IModelDoc> ReadColModelDoc(int idCategory);
        void CategoryWrite(CategoryInfo infoCategory);
        /// <summary>
        /// Besides the written categories, the call reports stateThread through its out parameter.
        /// </summary>
        void CategoryWrite(List<CategoryInfo> colCategory, out bool stateThread);
        void ModelDocWrite(List<ModelDocInfo> colModelDoc, out bool stateThread);
        bool UpdateCategory(ICategory category);
        void DeleteCategory(ICategory category);
        /// <summary>
        /// Unlike DeleteCategory, which returns nothing, this form returns a bool result to its
        /// caller.
        /// </summary>
        bool DeleteCategory_Sync(ICategory category);
        void DeleteModelDoc(IModelDoc docModel);
        bool DeleteModelDoc_Sync(IModelDoc docModel);
        void DocModelChangeCategory(IModelDoc docModel, int idCategoryNew);
        bool DocModelChangeCategory_Sync(IModelDoc docModel, int idCategoryNew);

        bool threadDatabase_CancelOperation();
        void threadDatabase_WaitContinue();
        void threadDatabase_WaitBreak();
        void RaiseEventDatabase_OprationCanceled();

        void Categorize(List<FilePathInfo> colFiles);
        void Categorize(List<FileWithBufferInfo> colFiles);
        bool threadCategorizing_IsBusy();
        bool threadCategorize_CancelOperation();
        void RaiseEventCategorize_OprationCanceled();
    }

    /// <summary>
    /// Typed projects (user or topic ones) and the choice of categorizing algorithm.
    /// </summary>
    public interface ICategorizerInterface2 : ICategorizerInterface
    {
        List<IProject2> ReadColProjectEx();
        bool ProjectWrite(string name, TYPE_PROJECT type, out IProject2 project);
        /// <summary>
        /// Because IProject2 extends IProject, an argument typed IProject2 binds to this overload,
        /// while an argument typed IProject binds to the base one.
        /// </summary>
        bool ProjectOpen(IProject2 project);
        bool ProjectDelete(IProject2 project);
        /// <summary>
        /// Takes one choice for proximity and one for word usage together, and returns a bool
        /// result.
        /// </summary>
        bool SetAlgorithmCategorization(ALGORITHM_PROXIMITY algProximity, ALGORITHM_WORDS_USAGE algWordsUsage);
    }

    public interface IProtection
    {
        string GetBuyNowUrl();
        ProtectionInfo GetProtectionInfo();
        bool InstallKey(string name, string key);
        /// <summary>
        /// Returns a bool and hands back a user name through the out parameter.
        /// </summary>
        bool IsProtected(out string nameUser);
    }

    /// <summary>
    /// Well-known object "ServiceCategorizer": hands each client its own server object.
    /// </summary>
    public abstract class CategorizerFactory : MarshalByRefObject
    {
        /// <summary>
        /// Each call returns a server object for the given client type.
        /// </summary>
        public abstract ICategorizerInterface GetCategorizerObj(TYPE_CLIENT type);
        public abstract void OnClientClose();
    }

    /// <summary>
    /// Well-known object "ServiceCategorizer2".
    /// </summary>
    public abstract class CategorizerFactory2 : MarshalByRefObject
    {
        public abstract ICategorizerInterface2 GetCategorizerObj(TYPE_CLIENT type);
    }

    public interface IProject
    {
        string name { get; }
    }

    public interface IProject2 : IProject
    {
        /// <summary>
        /// The new name hides IProject.name, so an implementer may give two different
        /// implementations; code that holds only an IProject reads the base member.
        /// </summary>
        new string name { get; }
        TYPE_PROJECT type { get; }
    }

    public interface ICategory
    {
        /// <summary>
        /// The identifier is read-only; name, description and info can be set.
        /// </summary>
        int ident { get; }
        string name { get; set; }
        string description { get; set; }
        string info { get; set; }
    }

    public interface IModelDoc
    {
        /// <summary>
        /// idCategory can be set directly, as well as changed through DocModelChangeCategory and
        /// DocModelChangeCategory_Sync.
        /// </summary>
        int idCategory { get; set; }
        int ident { get; }
        string path { get; }
        string name { get; set; }
        string info { get; set; }
    }
}
