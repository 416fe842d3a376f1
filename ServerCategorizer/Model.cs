/*
 * Exposes data-provider records (categories, indexed documents, projects) to remoting clients.
 * Each wrapper holds one record, forwards its properties to it, and converts implicitly back to
 * the record for the data layer. Every wrapper returns a null lease, so clients can keep it for
 * the whole connection. CProject2Impl stores the project type inside the saved name as "name#TYPE"
 * and splits it off again on load. The static gl class resolves database, LDB, plugin and port
 * settings from app config with built-in fallbacks, and writes port values into the config files
 * of this program, of the client and of the add-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using ServerInterface;
using GalroTia.Renlatec.DataProvider;

namespace ServerCategorizer
{
    #region CCategoryImpl
    /// <summary>
    /// Derives from MarshalByRefObject, so clients work on this server-side object through a proxy.
    /// Setting name, description or info remotely changes the wrapped Category directly.
    /// </summary>
    public class CCategoryImpl : MarshalByRefObject, ICategory
    {
        private Category categoryBase;

        public int ident { get { return categoryBase.CategoryId; } }

        public string name { get { return categoryBase.Name; } set { categoryBase.Name = value; } }

        public string description { get { return categoryBase.Description; } set { categoryBase.Description = value; } }

        public string info { get { return categoryBase.SpecialInfo; } set { categoryBase.SpecialInfo = value; } }

        /// <summary>
        /// Создание участка данных для Индекса 
        /// </summary>
        public CCategoryImpl(string name, string description, string specialInfo)
        {
            // Builds a fresh record from client values. CategoryId is not set here, so ident is
            // whatever the new Category holds until the data layer fills it.
            categoryBase = new Category();
            categoryBase.Name = name;
            categoryBase.Description = description;
            categoryBase.SpecialInfo = specialInfo;
        }

        /// <summary>
        /// Создание участка данных - считывание из Индекса
        /// </summary>
        internal CCategoryImpl(Category category)
        {
            categoryBase = category;
        }

        /// <summary>
        /// Hands the wrapped record to the data layer. The argument must not be null, because the
        /// operator reads its field.
        /// </summary>
        public static implicit operator Category(CCategoryImpl obj)
        {
            return obj.categoryBase;
        }

        /// <summary>
        /// The client holds this object for the whole connection.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease is infinite, so the remoting runtime does not expire this object on a
            // lease timeout.
            return null;
        }
    }
    #endregion

    #region CategorizerFactoryImpl2
    /// <summary>
    /// Фабрика для получения указателя на объект - Категоризатор
    /// </summary>
    public class CategorizerFactoryImpl2 : CategorizerFactory2
    {
        /// <summary>
        /// Фабричная поставка объекта ICategorizerInterface 
        /// </summary>
        /// <param name="type">Какой объект запрашивается - клиент Окружения или модуля Аддина</param>
        /// <returns>Указатель на объект typeof(ICategorizerInterface), используемый как Событие</returns>
        public override ICategorizerInterface2 GetCategorizerObj(TYPE_CLIENT type)
        {
            // Builds a new server object for every call and records the client type on it. The
            // factory itself is the singleton registered under the second URI.
            CategorizerServer tmp = new CategorizerServer();
            tmp.TypeClient = type;
            return tmp;
        }        
    }
    #endregion

    /// <summary>
    /// Pairs a document with the category id it is to be moved to. The id can be set only through
    /// the constructor.
    /// </summary>
    internal class ModelDocInfo_Move
    {
        internal IModelDoc docModel;
        internal int idCategoryNew { get; private set; }

        internal ModelDocInfo_Move(IModelDoc docModel_, int idCategoryNew_)
        {
            docModel = docModel_;
            idCategoryNew = idCategoryNew_;
        }
    }

    #region CModelDocImpl
    /// <summary>
    /// The category id and the display name live in this wrapper and not in the record, so
    /// converting to IndexDocumentInfo passes on only the path, the id and the special info.
    /// </summary>
    public class CModelDocImpl : MarshalByRefObject, IModelDoc
    {
        private IndexDocumentInfo documentBase;

        public int idCategory { get; set; }

        public int ident { get { return documentBase.DocumentId; } }

        public string path { get { return documentBase.Path; } }

        public string name { get; set; }

        public string info { get { return documentBase.SpecialInfo; } set { documentBase.SpecialInfo = value; } }

        public CModelDocImpl(IndexDocumentInfo docModel, int idCategory_)
        {
            documentBase = docModel; 
            idCategory = idCategory_;
            // Only the file part of the path becomes the name. For example, "C:\docs\report.doc"
            // gives "report.doc".
            name = Path.GetFileName(docModel.Path);
        }

        public CModelDocImpl(ModelDocInfo infoModelDoc)
        {
            // Creates a new record from client data. DocumentId is left as the new record sets it,
            // so ident has no stored value yet.
            documentBase = new IndexDocumentInfo();
            documentBase.Path = infoModelDoc.path;
            documentBase.SpecialInfo = infoModelDoc.info;
            idCategory = infoModelDoc.idCategory;
            name = Path.GetFileName(infoModelDoc.path);
        }

        public static implicit operator IndexDocumentInfo(CModelDocImpl docModel)
        {
            return docModel.documentBase;
        }

        /// <summary>
        /// The client holds this object for the whole connection.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
    #endregion

    #region CProjectImpl
    public class CProjectImpl : MarshalByRefObject, IProject
    {
        protected Project projectBase;
        /// <summary>
        /// Created lazily by GetColCategory and filled only through CategoryAdd.
        /// </summary>
        protected List<ICategory> colCategory;

        internal int ident { get { return projectBase.ProjectId; } }

        /// <summary>
        /// Название проекту (название в обычном случае)
        /// </summary>
        public virtual string name { get { return projectBase.Name; } }

        /// <summary>
        /// Путь к проекту (физическая папка проекта в обычном случае)
        /// </summary>
        internal string path { get { return projectBase.Path; } }

        internal CProjectImpl(Project project)
        {
            projectBase = project;
        }

        public CProjectImpl(string name, string path)
        {
            projectBase = new Project();
            projectBase.Name = name;
            projectBase.Path = path;
        }

        public override string ToString()
        {
            return name;
        }

        public static implicit operator Project(CProjectImpl obj)
        {
            return obj.projectBase;
        }

        /// <summary>
        /// The client holds this object for the whole connection.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }


        /// <summary>
        /// Вдруг потребуется получение информации о проекте
        /// </summary>
        private List<ICategory> GetColCategory()
        {
            // Creates the list on first use, so CategoryAdd never meets a null list.
            if (colCategory == null)
            {
                colCategory = new List<ICategory>();
            }
            return colCategory;
        }

        private void CategoryAdd(ICategory category)
        {
            GetColCategory().Add(category);
        }
    }
    #endregion

    #region CProject2Impl
    /// <summary>
    /// Keeps the combined "name#TYPE" form in projectBase.Name, which is what reaches the database,
    /// and shows clients only the plain part through the overridden name.
    /// </summary>
    public class CProject2Impl : CProjectImpl, IProject2
    {
        private string nameParsed;
        public override string name { get { return nameParsed; } }

        public TYPE_PROJECT type { get; private set; }

        internal CProject2Impl(Project project) : base(project)
        {
            // The base constructor has already stored the record, so parsing its saved name fills
            // nameParsed and type.
            ComplexNameParse(projectBase.Name);
        }
        public CProject2Impl(string name_, TYPE_PROJECT type_, string path) : base(name_, path)
        {
            // For example, name_ "Mail" with FILES is saved as "Mail#FILES", while name returns
            // "Mail".
            projectBase.Name = ComplexNameCreate(name_, type_);
            nameParsed = name_;
            type = type_;
        }

        /// <summary>
        /// Returns the same record as the base class operator.
        /// </summary>
        public static implicit operator Project(CProject2Impl obj)
        {
            return obj.projectBase;
        }

        private string ComplexNameCreate(string name, TYPE_PROJECT type)
        {
            // Enum ToString gives the member name, or the number when the value matches no named
            // member. ComplexNameParse accepts both forms.
            return name + "#" + type.ToString();
        }

        private void ComplexNameParse(string nameInDatabase)
        {
            // The type follows the last '#', so a name may hold '#' itself.
            int index = nameInDatabase.LastIndexOf('#');
            // Splits only at the last '#'. For example, "A#B#FILES" gives {"A#B", "FILES"}, and
            // "Plain" with no '#' gives {"Plain"}.
            string[] str = index < 0 ? new[] { nameInDatabase } : new[] { nameInDatabase.Substring(0, index), nameInDatabase.Substring(index + 1) };
            nameParsed = str[0];

            // A name without '#' has no stored type, so it is treated as FILES.
            if (str.Length != 2) { type = TYPE_PROJECT.FILES; return; }

            // Any name ComplexNameCreate writes is read back (aliases share one value).
            TYPE_PROJECT typeRead;
            // Enum.TryParse is case-sensitive here. A suffix that matches no member, such as the
            // empty text after a trailing '#', falls through to FILES.
            if (Enum.TryParse(str[1], out typeRead)) { type = typeRead; return; }

            // в случае, когда заведомо неизвестная ошибка (мало ли как долбанет)
            type = TYPE_PROJECT.FILES;
        }
    }
    #endregion

    #region static gl

    /// <summary>
    /// Resolves settings from the appSettings section of the running program's config, each with a
    /// fallback when the key is absent, and writes port values to config files.
    /// </summary>
    public static class gl
    {
        /// <summary>
        /// These limits are the starting values and upper caps of the client counters in
        /// Protection: one add-in and one standalone client.
        /// </summary>
        internal const byte MAX_STANDALONE = 1;
        internal const byte MAX_ADDIN = 1;

        #region pathDatabase
        /// <summary>
        /// Получить расположение файла базы данных (путь к файлу базы данных)
        /// </summary>
        /// <returns>путь к файлу базы данных</returns>
        public static string pathDatabase
        {
            get
            {
                // AppSettings returns null for a missing key, and only then is the default folder
                // used. Any value that is present is returned unchecked.
                string path = System.Configuration.ConfigurationManager.AppSettings["pathDatabase"];
                if (path != null)
                    return path;

                return GetAppFolder();
            }
        }

        /// <summary>
        /// На случай предпочтительного расположения папки программы.
        /// В данном случае LocalAppData под NT6 - это 
        /// CSIDL_LOCAL_APPDATA - Folder for local (non-roaming) applications. 
        /// Typically %USERPROFILE%\Local Settings\Application Data.
        /// </summary>
        /// <returns>Возвращается рекомендуемый Microsoft папка
        /// для хранения ПОЛЬЗОВАТЕЛЬСКИХ настроек и файлов</returns>
        public static string GetAppFolder()
        {
            string pathAppFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Appends the fixed subfolder to the local application data folder of the account the
            // process runs under.
            pathAppFolder = Path.Combine(pathAppFolder, @"GalroTia\CategorizerDb");
            return pathAppFolder;
        }
        #endregion

        #region pathLdb
        /// <summary>
        /// Получить папку для ldb файлов
        /// </summary>
        /// <returns>путь к папке с ldb файлами</returns>
        public static string pathLdb
        {
            get
            {
                string path = System.Configuration.ConfigurationManager.AppSettings["pathLDB"];
                if (path != null)
                    return path;

                // Falls back to an "LDB" folder beside the executing assembly.
                return Path.Combine(GetFolderCurrentModule(), "LDB");
            }
        }
        #endregion

        #region pathPlugins
        /// <summary>
        /// Получить папку для Плагинов
        /// </summary>
        /// <returns>путь к папке с Плагинами</returns>
        public static string pathPlugins
        {
            get
            {
                string path = System.Configuration.ConfigurationManager.AppSettings["pathLPlugins"];
                if (path != null)
                    return path;

                // Falls back to an "LPlugins" folder beside the executing assembly. The config key
                // read is "pathLPlugins".
                return Path.Combine(GetFolderCurrentModule(), "LPlugins");
            }
        }
        #endregion

        private static string GetFolderCurrentModule()
        {
            System.Reflection.Assembly exeAssembly = Assembly.GetExecutingAssembly();
            // The first module's fully qualified name is the assembly's file path, so its
            // directory is the install folder.
            Module module = exeAssembly.GetModules()[0];
            string fqName = module.FullyQualifiedName;
            return Path.GetDirectoryName(fqName);
        }

        #region WriteToConfig
        /// <summary>
        /// Opens the config that belongs to the executing assembly's file, adds the key or updates
        /// it, and saves. Any exception is swallowed, so a failed write leaves the old value in
        /// place without notice.
        /// </summary>
        private static void WriteToConfig(string key, string value)
        {
            try
            {
                Assembly exeAssembly = Assembly.GetExecutingAssembly();
                Module module = exeAssembly.GetModules()[0];
                string fqName = module.FullyQualifiedName;

                System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(fqName);
                System.Configuration.KeyValueConfigurationElement element = config.AppSettings.Settings[key];

                if (element == null)
                {
                    config.AppSettings.Settings.Add(key, value);
                }
                else
                {
                    element.Value = value;
                }
                // Modified mode writes only the settings that changed.
                config.Save(System.Configuration.ConfigurationSaveMode.Modified);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region порт TCP
        #region (Serv) portTCP
        /// <summary>
        /// Получить порт для TCP/IP подключения
        /// </summary>
        /// <returns>TCP/IP порт для подключения</returns>
        private static readonly int portMin = 0;
        /// <summary>
        /// Both bounds are exclusive in portTCP, so 0 and 65535 are rejected and fall back to the
        /// default.
        /// </summary>
        private static readonly int portMax = 65535;

        public static int portTCP
        {
            get
            {
                int portRes = 1500;
                int port;
                string tmpPort = System.Configuration.ConfigurationManager.AppSettings["portTCP"];
                // Parses first with the current culture, then with the invariant culture. A
                // missing key makes both attempts fail, and "70000" parses but is out of range, so
                // both cases return 1500.
                if (scanf(tmpPort, System.Globalization.CultureInfo.CurrentCulture, out port))
                {
                    if (portMin < port && port < portMax)
                        return port;
                }
                if (scanf(tmpPort, System.Globalization.CultureInfo.InvariantCulture, out port))
                {
                    if (portMin < port && port < portMax)
                        return port;
                }

                return portRes;
            }
            set
            {
                WriteToConfig("portTCP", value.ToString());
                // Without the refresh, AppSettings keeps its cached section, and the next read
                // would return the old port.
                System.Configuration.ConfigurationManager.RefreshSection("appSettings");
            }
        }
        #endregion

        #region (Client)
        /// <summary>
        /// Установить значение порта для Клиента TCP/IP на работу с Сервером Окружения
        /// </summary>
        public static int portTCP_Client
        {
            // Writes the port into the config of the client executable in the same folder, not
            // into this program's config, so no section refresh is needed. Errors are swallowed.
            set
            {
                try
                {
                    string appName = "portTCP";
                    string app = Path.Combine(GetFolderCurrentModule(), "RenlatecCategorizer.exe");
                    System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(app);
                    System.Configuration.KeyValueConfigurationElement element = config.AppSettings.Settings[appName];

                    if (element == null)
                    {
                        config.AppSettings.Settings.Add(appName, value.ToString());
                    }
                    else
                    {
                        element.Value = value.ToString();
                    }
                    config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region (Addin)
        /// <summary>
        /// Установить значение порта для Модуля Addin 
        /// для TCP/IP соединения с Сервером Категоризатора
        /// </summary>
        public static int portTCP_Addin
        {
            // Writes the port into the config file of the add-in assembly in the same folder.
            // Errors are swallowed, as in the client setter.
            set
            {
                try
                {
                    string appName = "portTCP";
                    string app = Path.Combine(GetFolderCurrentModule(), "OutlookAddIn.dll");
                    System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(app);
                    System.Configuration.KeyValueConfigurationElement element = config.AppSettings.Settings[appName];

                    if (element == null)
                    {
                        config.AppSettings.Settings.Add(appName, value.ToString());
                    }
                    else
                    {
                        element.Value = value.ToString();
                    }
                    config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// При сканировании числа учитывать не только культуру,
        /// но и параметры, не зависящие от культуры
        /// </summary>
        private static bool scanf(string value, System.Globalization.CultureInfo culture, out int res)
        {
            try
            {
                // A null value, bad text or an overflow all throw inside int.Parse, so they all
                // end here with -1 and false.
                res = int.Parse(value, culture);
            }
            catch (Exception)
            {
                res = -1;
                return false;
            }

            return true;
        }
        #endregion
    }

    #endregion
}
