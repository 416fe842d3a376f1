namespace ClientCategorizer.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx; the images are blank placeholders.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Created on first use and then reused by every getter. The check takes no lock, so
        /// concurrent first calls may each build a manager, and the last assignment stays.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Every getter below goes through this property, so the first resource access of any kind
        /// creates the manager.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager(
                        "ClientCategorizer.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// When null, lookups use the current UI culture. A value set here applies to every getter
        /// in this class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// If the name is absent from the resource file, GetObject returns null, and casting null
        /// to Bitmap gives null instead of throwing.
        /// </summary>
        internal static global::System.Drawing.Bitmap categAdd
        {
            // If the entry under this name holds a type other than Bitmap, the cast throws
            // InvalidCastException.
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("categAdd", Culture); }
        }

        internal static global::System.Drawing.Bitmap categAdd_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("categAdd_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap categDelete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("categDelete", Culture); }
        }

        internal static global::System.Drawing.Bitmap categDelete_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("categDelete_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap categEdit
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("categEdit", Culture); }
        }

        internal static global::System.Drawing.Bitmap categEdit_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("categEdit_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap categorize_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("categorize_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap category2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("category2", Culture); }
        }

        internal static global::System.Drawing.Bitmap dbAdd
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("dbAdd", Culture); }
        }

        internal static global::System.Drawing.Bitmap dbAdd_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("dbAdd_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap dbDelete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("dbDelete", Culture); }
        }

        internal static global::System.Drawing.Bitmap dbSelect
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("dbSelect", Culture); }
        }

        internal static global::System.Drawing.Bitmap docAdd
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("docAdd", Culture); }
        }

        internal static global::System.Drawing.Bitmap docDelete_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("docDelete_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap docModelAdd
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("docModelAdd", Culture); }
        }

        internal static global::System.Drawing.Bitmap docModelAdd_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("docModelAdd_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap docModelDelete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("docModelDelete", Culture); }
        }

        internal static global::System.Drawing.Bitmap docModelDelete_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("docModelDelete_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap document
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("document", Culture); }
        }

        internal static global::System.Drawing.Bitmap documentInQueue
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("documentInQueue", Culture); }
        }

        internal static global::System.Drawing.Bitmap documentModel1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("documentModel1", Culture); }
        }

        internal static global::System.Drawing.Bitmap documentModelDelete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("documentModelDelete", Culture); }
        }

        internal static global::System.Drawing.Bitmap docUncategorized
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("docUncategorized", Culture); }
        }

        internal static global::System.Drawing.Bitmap loading2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("loading2", Culture); }
        }

        internal static global::System.Drawing.Bitmap recategorize_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("recategorize_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap resultCopy_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("resultCopy_x32", Culture); }
        }

        internal static global::System.Drawing.Bitmap resultMove_x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("resultMove_x32", Culture); }
        }

        /// <summary>
        /// String getters return null for a missing name. A caller that passes that to
        /// String.Format then gets ArgumentNullException.
        /// </summary>
        internal static string errCategorize_Unknown
        {
            get { return ResourceManager.GetString("errCategorize_Unknown", Culture); }
        }

        internal static string errProjectAdd
        {
            get { return ResourceManager.GetString("errProjectAdd", Culture); }
        }

        internal static string errWizard_General
        {
            get { return ResourceManager.GetString("errWizard_General", Culture); }
        }

        /// <summary>
        /// Lookup uses the quoted key, not the property name, and matches case-sensitively.
        /// Renaming the property is harmless, but the key must stay equal to the .resx entry.
        /// </summary>
        internal static string errtResultCopyDir_General
        {
            get { return ResourceManager.GetString("errtResultCopyDir_General", Culture); }
        }

        /// <summary>
        /// "Permition" is spelled this way in the key too, so correcting only one side breaks the
        /// lookup.
        /// </summary>
        internal static string errtResultCopyDir_Permition
        {
            get { return ResourceManager.GetString("errtResultCopyDir_Permition", Culture); }
        }

        internal static string errtResultCopyDir_TooLong
        {
            get { return ResourceManager.GetString("errtResultCopyDir_TooLong", Culture); }
        }

        internal static string errtResultCopyFile_General
        {
            get { return ResourceManager.GetString("errtResultCopyFile_General", Culture); }
        }

        internal static string errtResultCopyFile_IO
        {
            get { return ResourceManager.GetString("errtResultCopyFile_IO", Culture); }
        }

        internal static string errtResultCopyFile_Permition
        {
            get { return ResourceManager.GetString("errtResultCopyFile_Permition", Culture); }
        }

        internal static string errtResultCopyFile_TooLong
        {
            get { return ResourceManager.GetString("errtResultCopyFile_TooLong", Culture); }
        }

        internal static string labelStatusBarCategorization
        {
            get { return ResourceManager.GetString("labelStatusBarCategorization", Culture); }
        }

        internal static string labelStatusBarCopyResults
        {
            get { return ResourceManager.GetString("labelStatusBarCopyResults", Culture); }
        }

        internal static string labelStatusBarModelDocAdd
        {
            get { return ResourceManager.GetString("labelStatusBarModelDocAdd", Culture); }
        }

        internal static string msgCaption
        {
            get { return ResourceManager.GetString("msgCaption", Culture); }
        }

        internal static string msgCategoryNameDuplicate
        {
            get { return ResourceManager.GetString("msgCategoryNameDuplicate", Culture); }
        }

        internal static string msgCheckBox
        {
            get { return ResourceManager.GetString("msgCheckBox", Culture); }
        }

        internal static string msgChooseFolder_Copy
        {
            get { return ResourceManager.GetString("msgChooseFolder_Copy", Culture); }
        }

        internal static string msgChooseFolder_Move
        {
            get { return ResourceManager.GetString("msgChooseFolder_Move", Culture); }
        }

        internal static string msgConnectionRestore
        {
            get { return ResourceManager.GetString("msgConnectionRestore", Culture); }
        }

        /// <summary>
        /// Protection formats this with copiesAllowed, then copiesRunning, so the text may use {0}
        /// and {1} and nothing higher.
        /// </summary>
        internal static string msgCopyLimit
        {
            get { return ResourceManager.GetString("msgCopyLimit", Culture); }
        }

        internal static string msgError_CategoryDelete
        {
            get { return ResourceManager.GetString("msgError_CategoryDelete", Culture); }
        }

        internal static string msgError_DatabaseUnknown
        {
            get { return ResourceManager.GetString("msgError_DatabaseUnknown", Culture); }
        }

        internal static string msgError_ModelDocDelete
        {
            get { return ResourceManager.GetString("msgError_ModelDocDelete", Culture); }
        }

        internal static string msgError_ModelDocMove
        {
            get { return ResourceManager.GetString("msgError_ModelDocMove", Culture); }
        }

        internal static string msgError_ProjectOpen
        {
            get { return ResourceManager.GetString("msgError_ProjectOpen", Culture); }
        }

        internal static string msgError_ResultCopyUnknown
        {
            get { return ResourceManager.GetString("msgError_ResultCopyUnknown", Culture); }
        }

        /// <summary>
        /// Protection passes this, like msgGuardReminder, to the guard dialog without
        /// String.Format.
        /// </summary>
        internal static string msgGuardExpire
        {
            get { return ResourceManager.GetString("msgGuardExpire", Culture); }
        }

        internal static string msgGuardReminder
        {
            get { return ResourceManager.GetString("msgGuardReminder", Culture); }
        }

        /// <summary>
        /// Protection formats this with daysLeft as its only argument. Any placeholder above {0}
        /// makes String.Format throw FormatException.
        /// </summary>
        internal static string msgGuardWarning
        {
            get { return ResourceManager.GetString("msgGuardWarning", Culture); }
        }

        internal static string msgReservedWord
        {
            get { return ResourceManager.GetString("msgReservedWord", Culture); }
        }

        internal static string msgServiceNotInstalled
        {
            get { return ResourceManager.GetString("msgServiceNotInstalled", Culture); }
        }

        internal static string msgWhiteSpaceCharacters
        {
            get { return ResourceManager.GetString("msgWhiteSpaceCharacters", Culture); }
        }

        internal static string tmplCategoryDelete
        {
            get { return ResourceManager.GetString("tmplCategoryDelete", Culture); }
        }

        internal static string tmplDocModelDelete
        {
            get { return ResourceManager.GetString("tmplDocModelDelete", Culture); }
        }

        internal static string tmplFileDuplicate
        {
            get { return ResourceManager.GetString("tmplFileDuplicate", Culture); }
        }

        internal static string tmplProjectDelete
        {
            get { return ResourceManager.GetString("tmplProjectDelete", Culture); }
        }

        internal static string tmplRestriction_CountCategory
        {
            get { return ResourceManager.GetString("tmplRestriction_CountCategory", Culture); }
        }

        internal static string tmplRestriction_CountFile
        {
            get { return ResourceManager.GetString("tmplRestriction_CountFile", Culture); }
        }
    }
}
