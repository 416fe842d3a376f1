/*
 * Declares the enums and serializable data classes that pass between client and server: project
 * kinds, algorithm choices, thread results, protection state, categories with their model
 * documents, file paths or contents, and categorizing results. ExceptionServer carries an int
 * error code that survives serialization. CategoryInfo gathers ModelDocInfo items lazily, and
 * FileCategorizedInfo pairs a path with its ProximityInfo list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServerInterface
{
    /// <summary>
    /// The kind of a project. The client, the server and the older files name the same kinds
    /// differently, so those names share one value.
    /// </summary>
    public enum TYPE_PROJECT
    {
        /// <summary>
        /// These five names share the value 0, so they cannot be separate cases of one switch, and
        /// ToString on 0 may give any of them.
        /// </summary>
        FILES = 0,
        USER = FILES,
        PROJECT = FILES,
        WITH_DOCUMENTS = FILES,
        TYPE_PROJECT_MODEL_DOCUMENT = FILES,
        /// <summary>
        /// TOPIC is the same value, 1.
        /// </summary>
        INIT_VIA_TOPICS = 1,
        TOPIC = INIT_VIA_TOPICS,
        BOTH = 2,
        MAIL = 3,
        DISK = 4,
    }

    public enum TYPE_CLIENT { STAND_ALONE, ADDIN, APPLICATION, EXTERNAL }

    public enum ALGORITHM_PROXIMITY { ONE_TO_ALL, ONE_TO_MAX, ONE_TO_MEAN, COMBINED }

    public enum ALGORITHM_WORDS_USAGE { PLABLE, USABLE }

    /// <summary>
    /// A run the user cancelled is CANCELED; the client's newer code names it ERR_USER_CANCELED.
    /// </summary>
    public enum THREAD_RESULT_CATEGORIZING { NORMAL, WITH_ERROR, CANCELED, ERR_USER_CANCELED = CANCELED }

    /// <summary>
    /// Unlike THREAD_RESULT_CATEGORIZING, this has no alias for a cancelled run.
    /// </summary>
    public enum THREAD_RESULT_DATABASE { NORMAL, WITH_ERROR, CANCELED }

    /// <summary>
    /// Error codes of ExceptionServer that are not the server's own CODE_ERROR values.
    /// </summary>
    public enum CERR_SERVER { CANCELED = 0 }

    [Serializable]
    public class ExceptionServer : Exception
    {
        /// <summary>
        /// Holds either a server CODE_ERROR value or a CERR_SERVER value; CERR_SERVER.CANCELED is
        /// 0.
        /// </summary>
        public int codeError { get; private set; }

        public ExceptionServer(string message, int code) : base(message)
        {
            codeError = code;
        }

        /// <summary>
        /// Reads codeError back under the key written by GetObjectData; if the two keys differ,
        /// deserializing throws.
        /// </summary>
        protected ExceptionServer(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            codeError = info.GetInt32("codeError");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("codeError", codeError);
        }
    }

    [Serializable]
    public class ProtectionInfo
    {
        public bool isAddinAllowed;
        public bool isAnotherCopy;
        public bool isExpired;
        public bool isProtected;
        public bool isReminderDaysLeft;
        public bool isRegistered;
        public int copiesAllowed;
        public int copiesRunning;
        public int daysLeft;
    }

    /// <summary>
    /// A category to write, with the model documents to write into it once it exists.
    /// </summary>
    [Serializable]
    public class CategoryInfo
    {
        public string name;
        public string description;
        public string specialInfo;
        /// <summary>
        /// Stays null until the first ModelDocAdd call.
        /// </summary>
        private List<ModelDocInfo> colModelDoc;

        public CategoryInfo(string name_, string description_, string specialInfo_)
        {
            name = name_;
            description = description_;
            specialInfo = specialInfo_;
        }

        public void ModelDocAdd(IEnumerable<ModelDocInfo> coll)
        {
            if (colModelDoc == null) colModelDoc = new List<ModelDocInfo>();
            // Duplicates are kept, and a null collection makes AddRange throw; adding 2 and then 3
            // documents gives CountModelDoc 5.
            colModelDoc.AddRange(coll);
        }

        public List<ModelDocInfo> GetColModelDoc()
        {
            // Returns the list itself, not a copy, or null when nothing was added, so callers must
            // check for null.
            return colModelDoc;
        }

        public int CountModelDoc
        {
            // Reports 0 while the list is still null.
            get { return colModelDoc == null ? 0 : colModelDoc.Count; }
        }
    }

    [Serializable]
    public class ModelDocInfo
    {
        public string path;
        public int idCategory;
        /// <summary>
        /// Not set by the constructor, so it is null until assigned.
        /// </summary>
        public string info;

        public ModelDocInfo(string path_, int idCategory_)
        {
            path = path_;
            idCategory = idCategory_;
        }
    }

    [Serializable]
    public class FilePathInfo
    {
        public string Path { get; private set; }

        public FilePathInfo(string path)
        {
            Path = path;
        }
    }

    /// <summary>
    /// A file sent with its contents.
    /// </summary>
    [Serializable]
    public class FileWithBufferInfo : FilePathInfo
    {
        /// <summary>
        /// Holds the array that was passed in, so later changes to that array show here.
        /// </summary>
        public byte[] Buffer { get; private set; }

        public FileWithBufferInfo(string path, byte[] buffer) : base(path)
        {
            Buffer = buffer;
        }
    }

    [Serializable]
    public class ProximityInfo
    {
        public int IdCategory { get; private set; }
        public double Proximity { get; private set; }

        public ProximityInfo(int idCategory, double proximity)
        {
            IdCategory = idCategory;
            Proximity = proximity;
        }
    }

    [Serializable]
    public class FileCategorizedInfo
    {
        public string Path { get; private set; }
        public List<ProximityInfo> colProximity { get; private set; }

        public FileCategorizedInfo(FilePathInfo file, List<ProximityInfo> colProximity_)
        {
            // Only the path is taken from file, and a null file throws NullReferenceException.
            Path = file.Path;
            // The list is kept as given, not copied.
            colProximity = colProximity_;
        }
    }
}
