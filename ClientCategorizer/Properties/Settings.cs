/*
 * Holds the client's user-scoped settings. Each property reads and writes the
 * ApplicationSettingsBase indexer under its own name, and falls back to the DefaultSettingValue in
 * its attribute until a user value has been saved. Default is a single synchronized instance that
 * is created once, when the class is initialized. The seven isDlg_ flags and isUseWizard default
 * to true, isLoadLatestProject defaults to false, and Threshold defaults to 50.
 */
namespace ClientCategorizer.Properties
{
    /// <summary>
    /// The client's user settings, with their defaults.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes through it are locked,
        /// which lets several threads share Default; the static initializer makes every caller get
        /// this same object.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        /// <summary>
        /// Changed values live only in this instance until Save from ApplicationSettingsBase is
        /// called on it.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The DefaultSettingValue string is converted to the property's type, so "True" becomes a
        /// bool true; the indexer key must match the property name exactly, because the lookup is
        /// by that key.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool isDlg_DeleteProject
        {
            // The cast unboxes the stored value, which works because the setting's type is taken
            // from this bool property.
            get { return (bool)this["isDlg_DeleteProject"]; }
            set { this["isDlg_DeleteProject"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool isDlg_Exit
        {
            get { return (bool)this["isDlg_Exit"]; }
            set { this["isDlg_Exit"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool isDlg_OperationCategorize
        {
            get { return (bool)this["isDlg_OperationCategorize"]; }
            set { this["isDlg_OperationCategorize"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool isDlg_OperationDatabase
        {
            get { return (bool)this["isDlg_OperationDatabase"]; }
            set { this["isDlg_OperationDatabase"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool isDlg_ProjectNew
        {
            get { return (bool)this["isDlg_ProjectNew"]; }
            set { this["isDlg_ProjectNew"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool isDlg_ProjectSelect
        {
            get { return (bool)this["isDlg_ProjectSelect"]; }
            set { this["isDlg_ProjectSelect"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool isDlg_ResultsClear
        {
            get { return (bool)this["isDlg_ResultsClear"]; }
            set { this["isDlg_ResultsClear"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool isLoadLatestProject
        {
            get { return (bool)this["isLoadLatestProject"]; }
            set { this["isLoadLatestProject"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool isUseWizard
        {
            get { return (bool)this["isUseWizard"]; }
            set { this["isUseWizard"] = value; }
        }

        /// <summary>
        /// Holds a project name as plain text; no check against existing projects is made here.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string nameLatestProject
        {
            get { return (string)this["nameLatestProject"]; }
            set { this["nameLatestProject"] = value; }
        }

        /// <summary>
        /// The attribute's "50" is converted to an int when no user value exists; nothing in this
        /// class limits the range of the value.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("50")]
        public int Threshold
        {
            // The cast unboxes the value, which is stored as an int because that is the property's
            // declared type.
            get { return (int)this["Threshold"]; }
            set { this["Threshold"] = value; }
        }
    }
}
