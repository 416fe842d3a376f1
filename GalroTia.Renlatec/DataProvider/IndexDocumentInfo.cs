/*
 * Carries one document's id, path, text and extra info; CategoryManager fills every field except
 * Text.
 */
using System;

namespace GalroTia.Renlatec.DataProvider
{
    public class IndexDocumentInfo
    {
        public Int32 DocumentId = 0;
        public String Path = String.Empty;
        public String Text = String.Empty;
        public String SpecialInfo = String.Empty;
    }
}
