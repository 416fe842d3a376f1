/*
 * Carries the outcomes of connection, categorizing and database work to handlers; each delegate
 * takes one argument type derived from EventArgs_Base. Completion events put a boxed result enum
 * and any exception in Result and Error. Per-item events leave both null and carry the item
 * instead. Database add and error events also report whether another item follows and its name.
 * Every argument class is marked Serializable.
 */
using System;

namespace ServerInterface
{
    /// <summary>
    /// Open and close report only the base Result and Error, with no item of their own.
    /// </summary>
    public delegate void delegateConnection_Open(EventArgs_Base args);
    public delegate void delegateConnection_Close(EventArgs_Base args);
    public delegate void delegateCategorize_ItemCategorized(EventArgs_Categorize_ItemCategorized args);
    public delegate void delegateCategorize_ItemCategorizedEx(EventArgs_Categorize_ItemCategorizedEx args);
    public delegate void delegateCategorize_ItemError(EventArgs_Categorize_ItemError args);
    public delegate void delegateCategorize_Completed(EventArgs_Categorize_Completed args);
    public delegate void delegateDatabase_Completed(EventArgs_Database_Completed args);
    /// <summary>
    /// A failed add uses EventArgs_Database_ItemError, while failed deletes and moves have their
    /// own argument types.
    /// </summary>
    public delegate void delegateDatabase_ErrorItemAdd(EventArgs_Database_ItemError args);
    public delegate void delegateDatabase_ErrorItemDel(EventArgs_Database_ErrorItemDel args);
    public delegate void delegateDatabase_ErrorItemMove(EventArgs_Database_ErrorItemMove args);
    public delegate void delegateDatabase_ItemAdded(EventArgs_Database_ItemAdded args);
    public delegate void delegateDatabase_ItemDeleted(EventArgs_Database_ItemDeleted args);
    public delegate void delegateDatabase_ItemMoved(EventArgs_Database_ItemMoved args);
    /// <summary>
    /// Closing a project passes no arguments at all.
    /// </summary>
    public delegate void delegateDatabase_ProjectClosed();
    public delegate void delegateDatabase_ProjectOpened(EventArgs_Database args);

    [Serializable]
    public class EventArgs_Base : EventArgs
    {
        /// <summary>
        /// Result is typed object, so handlers must cast it by event kind: categorizing completion
        /// boxes a THREAD_RESULT_CATEGORIZING, database completion boxes a THREAD_RESULT_DATABASE,
        /// and per-item events leave it null.
        /// </summary>
        public object Result { get; private set; }
        public Exception Error { get; private set; }

        public EventArgs_Base(object result, Exception error)
        {
            Result = result;
            Error = error;
        }
    }

    [Serializable]
    public class EventArgs_Categorize_ItemCategorized : EventArgs_Base
    {
        public FileCategorizedInfo fileCategorized { get; private set; }

        /// <summary>
        /// Per-item arguments pass a null result and a null error, so a failure is told by which
        /// event fires, not by Error.
        /// </summary>
        public EventArgs_Categorize_ItemCategorized(FileCategorizedInfo fileCategorized_) : base(null, null)
        {
            fileCategorized = fileCategorized_;
        }
    }

    [Serializable]
    public class EventArgs_Categorize_ItemCategorizedEx : EventArgs_Categorize_ItemCategorized
    {
        public bool IsNextItem { get; private set; }
        public string NameNextItem { get; private set; }

        public EventArgs_Categorize_ItemCategorizedEx(FileCategorizedInfo fileCategorized_, bool isNextItem, string nameNextItem)
            : base(fileCategorized_)
        {
            IsNextItem = isNextItem;
            NameNextItem = nameNextItem;
        }
    }

    [Serializable]
    public class EventArgs_Categorize_ItemError : EventArgs_Base
    {
        public FilePathInfo infoFile { get; private set; }

        public EventArgs_Categorize_ItemError(FilePathInfo infoFile_) : base(null, null)
        {
            infoFile = infoFile_;
        }
    }

    [Serializable]
    public class EventArgs_Categorize_Completed : EventArgs_Base
    {
        public EventArgs_Categorize_Completed(THREAD_RESULT_CATEGORIZING result, Exception error) : base(result, error) { }
    }

    /// <summary>
    /// isNextItem and nameNextItem tell what the database work takes next.
    /// </summary>
    [Serializable]
    public class EventArgs_Database : EventArgs_Base
    {
        public bool isNextItem { get; private set; }
        public string nameNextItem { get; private set; }

        /// <summary>
        /// Completion uses this constructor, which leaves isNextItem false and nameNextItem null.
        /// </summary>
        public EventArgs_Database(THREAD_RESULT_DATABASE result, Exception error) : base(result, error) { }

        /// <summary>
        /// Per-item database arguments always report THREAD_RESULT_DATABASE.NORMAL and no error,
        /// even when they describe an item that failed.
        /// </summary>
        public EventArgs_Database(bool isNextItem_, string nameNextItem_) : base(THREAD_RESULT_DATABASE.NORMAL, null)
        {
            isNextItem = isNextItem_;
            nameNextItem = nameNextItem_;
        }
    }

    [Serializable]
    public class EventArgs_Database_Completed : EventArgs_Database
    {
        public EventArgs_Database_Completed(THREAD_RESULT_DATABASE result, Exception error) : base(result, error) { }
    }

    /// <summary>
    /// item: the ICategory or IModelDoc written.
    /// </summary>
    [Serializable]
    public class EventArgs_Database_ItemAdded : EventArgs_Database
    {
        public object item { get; private set; }

        public EventArgs_Database_ItemAdded(object item_, bool isNextItem_, string nameNextItem_) : base(isNextItem_, nameNextItem_)
        {
            item = item_;
        }
    }

    /// <summary>
    /// item: the CategoryInfo or ModelDocInfo that could not be written.
    /// </summary>
    [Serializable]
    public class EventArgs_Database_ItemError : EventArgs_Database
    {
        public object item { get; private set; }

        public EventArgs_Database_ItemError(object item_, bool isNextItem_, string nameNextItem_) : base(isNextItem_, nameNextItem_)
        {
            item = item_;
        }
    }

    /// <summary>
    /// item: the ICategory or IModelDoc deleted.
    /// </summary>
    [Serializable]
    public class EventArgs_Database_ItemDeleted : EventArgs_Base
    {
        public object item { get; private set; }

        /// <summary>
        /// Derives from EventArgs_Base rather than EventArgs_Database, so deletions carry no
        /// next-item information.
        /// </summary>
        public EventArgs_Database_ItemDeleted(object item_) : base(null, null)
        {
            item = item_;
        }
    }

    [Serializable]
    public class EventArgs_Database_ErrorItemDel : EventArgs_Database_ItemDeleted
    {
        /// <summary>
        /// Reuses the item field of EventArgs_Database_ItemDeleted, so a handler given the base
        /// type can test for this subtype to tell a failed delete.
        /// </summary>
        public EventArgs_Database_ErrorItemDel(object item_) : base(item_) { }
    }

    [Serializable]
    public class EventArgs_Database_ItemMoved : EventArgs_Base
    {
        public IModelDoc docModel { get; private set; }
        /// <summary>
        /// The category the document was in before the move.
        /// </summary>
        public int idCategoryPrev { get; private set; }

        public EventArgs_Database_ItemMoved(IModelDoc docModel_, int idCategoryPrev_) : base(null, null)
        {
            docModel = docModel_;
            idCategoryPrev = idCategoryPrev_;
        }
    }

    [Serializable]
    public class EventArgs_Database_ErrorItemMove : EventArgs_Base
    {
        public IModelDoc docModel { get; private set; }
        /// <summary>
        /// The category the document was to be moved into.
        /// </summary>
        public int idCategoryNew { get; private set; }

        public EventArgs_Database_ErrorItemMove(IModelDoc docModel_, int idCategoryNew_) : base(null, null)
        {
            docModel = docModel_;
            idCategoryNew = idCategoryNew_;
        }
    }
}
