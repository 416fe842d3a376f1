/*
 * Wraps a native category store reached through an ICategoryManager pointer. Each call becomes a
 * pointer call whose status goes to RenlatecDataProviderException.Check, and string rows come back
 * as Category or IndexDocumentInfo objects in a Queue. Categorizing is handed to a Categorizer
 * that the constructor builds with this manager passed in. Dispose, Dispose(bool) and the
 * finalizer all end in DoDispose, which releases the categorizer, the indexer and the native
 * pointer and nulls each field, so a second call does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalroTia.Renlatec.Categorization;
using NsSemSDK;

namespace GalroTia.Renlatec.DataProvider
{
    public partial class CategoryManager : ICategoryDB
    {
        private unsafe ICategoryManager* categoryDB;
        private Categorizer categorizer;
        private GalroTia.Renlatec.Indexing.Indexer indexer;

        /// <summary>
        /// The pointer is stored without a check and later passed to Sem.Release by DoDispose, so
        /// this object owns its release.
        /// </summary>
        internal unsafe CategoryManager(LinguisticDatabase linguisticDatabase, ICategoryManager* manager)
        {
            categoryDB = manager;
            categorizer = new Categorizer(linguisticDatabase, this);
        }

        /// <summary>
        /// Sets the new category's CategoryId.
        /// </summary>
        public unsafe void AddCategory(Category category)
        {
            int id;
            // CategoryId is written only after Check returns, so the native store picks the id,
            // not the caller.
            RenlatecDataProviderException.Check(categoryDB->AddCategory(category.Name, category.Description, category.SpecialInfo, out id));
            category.CategoryId = id;
        }

        public unsafe void UpdateCategory(Category category)
        {
            RenlatecDataProviderException.Check(categoryDB->UpdateCategory(category.CategoryId, category.Name, category.Description, category.SpecialInfo));
        }

        /// <summary>
        /// Removes the category with its model documents.
        /// </summary>
        public unsafe void RemoveCategory(int categoryId)
        {
            RenlatecDataProviderException.Check(categoryDB->RemoveCategory(categoryId));
        }

        public unsafe Queue GetAllCategories()
        {
            Queue result = new Queue();
            // Each row is read by position: column 0 is parsed as the id (int.Parse throws
            // FormatException on non-numeric text), then come name, description and special info,
            // and the queue keeps the rows' order.
            foreach (string[] row in categoryDB->GetCategories())
            {
                result.Enqueue(new Category { CategoryId = int.Parse(row[0]), Name = row[1], Description = row[2], SpecialInfo = row[3] });
            }
            return result;
        }

        /// <summary>
        /// Indexes the document at document.Path into the category and sets its DocumentId.
        /// </summary>
        public unsafe void AddModelDocument(IndexDocumentInfo document, int categoryId)
        {
            int id;
            RenlatecDataProviderException.Check(categoryDB->AddDocument(categoryId, document.Path, document.SpecialInfo, out id));
            document.DocumentId = id;
        }

        public unsafe void RemoveModelDocument(int documentId, int categoryId)
        {
            RenlatecDataProviderException.Check(categoryDB->RemoveDocument(documentId, categoryId));
        }

        public unsafe void ChangeModelDocumentCategory(int documentId, int categoryId, int newCategoryId)
        {
            // The document's current categoryId is passed along with the new one, so the caller
            // must know where the document is now.
            RenlatecDataProviderException.Check(categoryDB->MoveDocument(documentId, categoryId, newCategoryId));
        }

        public unsafe Queue GetModelDocuments(int categoryId)
        {
            string[][] rows;
            // Unlike GetCategories, this call returns a status, which is checked before the rows
            // are used.
            RenlatecDataProviderException.Check(categoryDB->GetDocuments(categoryId, out rows));
            Queue result = new Queue();
            foreach (string[] row in rows)
            {
                // Column 1 of each row is not read and Text stays empty; a row with fewer than
                // four entries throws IndexOutOfRangeException.
                result.Enqueue(new IndexDocumentInfo { DocumentId = int.Parse(row[0]), Path = row[2], SpecialInfo = row[3] });
            }
            return result;
        }

        private unsafe void DoDispose()
        {
            if (categorizer != null)
            {
                categorizer.Dispose();
                categorizer = null;
            }
            if (indexer != null)
            {
                indexer.Dispose();
                indexer = null;
            }
            if (categoryDB != null)
            {
                Sem.Release(categoryDB);
                categoryDB = null;
            }
        }

        public unsafe virtual IntPtr GetCategoryDB()
        {
            // Once DoDispose has nulled categoryDB, this returns IntPtr.Zero.
            unsafe { return new IntPtr(categoryDB); }
        }
        ~CategoryManager()
        {
            unsafe
            {
                DoDispose();
            }
        }

        public Queue Categorize(byte[] buffer, String documentPath)
        {
            // After disposal categorizer is null, so both Categorize overloads and
            // SetCategorizingAlgorithm throw NullReferenceException.
            return categorizer.Categorize(buffer, documentPath);
        }
        public Queue Categorize(String documentPath)
        {
            return categorizer.Categorize(documentPath);
        }
        public void SetCategorizingAlgorithm(ProximityAlgorithm proximityAlgorithm, FindSimilarAlgorithm findSimilarAlgorithm)
        {
            categorizer.SetCategorizingAlgorithm(proximityAlgorithm, findSimilarAlgorithm);
        }
        
         ///  <summary>
         ///      Please use Dispose(bool disposing) as it cleans 
         ///      up all resources used by this instance
         ///      including managed ones.
         ///  </summary>
         protected virtual void Dispose(bool disposing)
         {
             if (disposing)
             {
                 DoDispose();
             }
             else
             {
                 DoDispose();
             }
         }

        /// <summary>
        ///     Please do NOT override this method as it suppresses
        ///     resource clean-up of any derived classes.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            
            /// Since Dispose(bool disposing) has done the clean-up
            // This call is to let the GC know that it does not have 
            /// to call the object's finalizer.
            GC.SuppressFinalize(this);
        }
    }
}
