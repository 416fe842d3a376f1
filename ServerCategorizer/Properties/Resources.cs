using System.Text;

using ServerInterface;

namespace ServerCategorizer.Properties
{
    #region Resources
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан с помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Created on first use of ResourceManager and then reused for every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While this stays null, GetString looks up strings for the thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кешированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            // The manager is created on the first read only; later reads return the same instance.
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded .resources name, so renaming the
                    // namespace or the .resx breaks every lookup below.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ServerCategorizer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            // Null means lookups follow the calling thread's UI culture.
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для работы программы необходимо G - диска и 10 Мб на диске по его умолчанию - диске C.
        /// </summary>
        internal static string errInitialize_DiskSpace {
            get {
                // GetString returns null when the key is missing from both the culture-specific
                // and the neutral resources.
                return ResourceManager.GetString("errInitialize_DiskSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден файл %1.
        /// </summary>
        internal static string errInitialize_FileAbsent {
            get {
                // The text holds a %1 placeholder that is returned as is, so the caller must put
                // in the file name.
                return ResourceManager.GetString("errInitialize_FileAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки файла %1.
        /// </summary>
        internal static string errInitialize_FileLoad {
            get {
                return ResourceManager.GetString("errInitialize_FileLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error : %1.
        /// </summary>
        internal static string errInitialize_General {
            get {
                return ResourceManager.GetString("errInitialize_General", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказано в доступе.
        /// </summary>
        internal static string errInitialize_License {
            get {
                return ResourceManager.GetString("errInitialize_License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недостаточно прав для запуска программы.
        /// </summary>
        internal static string errInitialize_Permition {
            get {
                return ResourceManager.GetString("errInitialize_Permition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RUSXmlProtect.dll component missing..
        /// </summary>
        internal static string errProtection {
            get {
                return ResourceManager.GetString("errProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы уже использовали максимум разрешенных копий программы..
        /// </summary>
        internal static string msgError_CopyLimit {
            get {
                return ResourceManager.GetString("msgError_CopyLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Срок пробной версии истек..
        /// </summary>
        internal static string msgError_TrialOver {
            get {
                return ResourceManager.GetString("msgError_TrialOver", resourceCulture);
            }
        }
    }
    #endregion
}
