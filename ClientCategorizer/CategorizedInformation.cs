/*
 * Holds one document's categorization result: its proximity scores against categories, the
 * highest-scoring entry, and the file path with the file name taken from it. Every constructor
 * chains to the two-argument one. That constructor picks the best category only when a list is
 * given, and derives the file name only when a path is given. GetNameCategory is a static lookup
 * that maps a category identifier to its name through the server's category list.
 */
namespace ClientCategorizer
{
    using Common;
    using ServerInterface;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class CategorizedInformation
    {
        /// <summary>
        /// Shared by all instances through CollProximy; nothing in this class reads it.
        /// </summary>
        static int _collProximy =0;

        public CategorizedInformation()
            : this(null, null)
        {
        }

        public CategorizedInformation(List<ProximityInfo> colProximity)
            : this(colProximity, null)
        {
        }

        public CategorizedInformation(string filePath)
            : this(null, filePath)
        {
        }

        public CategorizedInformation(List<ProximityInfo> colProximity, string filePath)
        {
            ColProximity = colProximity;

            if (ColProximity != null)
            {
                SetBestCategory();
            }

            if (filePath != null)
            {
                SetFilePath(filePath);
            }
        }

        public string FileName
        {
            get;
            private set;
        }

        public List<ProximityInfo> ColProximity
        {
            get;
            private set;
        }

        public string FilePath
        {
            get;
            private set;
        }

        public ProximityInfo BestCategory
        {
            get;
            private set;
        }


        public static int CollProximy
        {
            get { return _collProximy; }
            set { _collProximy = value; }
        }
        void SetBestCategory()
        {
            // Starting at 0 with a strict comparison means the first of equal maxima wins, so with
            // scores 0.2, 0.7, 0.7 the first 0.7 is kept, and no entry scoring 0 or below is ever
            // chosen. BestCategory is not reset here, so if no entry beats 0 it keeps its earlier
            // value.
            double maxProx = 0;
            
            foreach (ProximityInfo pinfo in ColProximity)
            {
                if (pinfo.Proximity > maxProx)
                {
                    maxProx = pinfo.Proximity;
                    BestCategory = pinfo;
                }
            }
        }

        public void SetFileName(string fileName)
        {
            FileName = fileName;
        }

        public void SetColProximity(List<ProximityInfo> colProximity)
        {
            ColProximity = colProximity;

            SetBestCategory();
        }

        public void SetFilePath(string pathFile)
        {
            // Empty segments are dropped, so "C:\docs\a.txt" gives "a.txt" while "C:\docs\" gives
            // "docs"; an empty path leaves FileName null.
            List<string> listPath = pathFile.Split(new char[] {'\\'}, StringSplitOptions.RemoveEmptyEntries).ToList();

            var f = listPath.LastOrDefault();

            SetFileName(f);
            FilePath = pathFile;
        }

        public static string GetNameCategory(int idCategory)
        {
            // The list is fetched anew on each call and scanned in order; null means no identifier
            // matched.
            List<CCategory> list = gl.server.ReadColCategoryClient();
            foreach (CCategory cat in list)
            {
                if (cat.ident == idCategory)
                {
                    return cat.name;
                }
            }

            return null;
        }
    }
}
