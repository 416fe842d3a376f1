/*
 * Gives typed access to the assembly's resources that are stored under the name
 * WizardNS.Properties.Resources. The ResourceManager is created the first time it is used. Each
 * property looks up its key using Culture, and when Culture is null the current UI culture is
 * used.
 */
namespace WizardNS.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx, in the style the resource generator writes.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on first access and then reused by every property.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager(
                        "WizardNS.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Bitmap header3
        {
            // GetObject returns an object, so the result is cast to Bitmap; a key that is not
            // found gives null.
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("header3", Culture); }
        }

        internal static string msgCaption
        {
            get { return ResourceManager.GetString("msgCaption", Culture); }
        }

        internal static string msgDBExist
        {
            get { return ResourceManager.GetString("msgDBExist", Culture); }
        }

        internal static string tmplCancelWizard
        {
            get { return ResourceManager.GetString("tmplCancelWizard", Culture); }
        }
    }
}
