using System.Collections.Generic;
using Common;
using ServerInterface;

namespace ClientCategorizer
{
    /// <summary>
    /// The client's view of a server category. Reads and writes go to the server's object,
    /// which calls to the server must be given (Category); the model documents are read from the
    /// server once, when first asked for.
    /// </summary>
    public class CCategory : ICategory
    {
        private List<IModelDoc> colModelDoc;

        public CCategory(ICategory category)
        {
            Category = category;
        }

        public ICategory Category { get; private set; }

        public int ident { get { return Category.ident; } }
        public string name { get { return Category.name; } set { Category.name = value; } }
        public string description { get { return Category.description; } set { Category.description = value; } }
        public string info { get { return Category.info; } set { Category.info = value; } }

        public int CountDocuments
        {
            get { return GetColModelDoc().Count; }
        }

        public List<IModelDoc> GetColModelDoc()
        {
            if (colModelDoc == null)
                colModelDoc = gl.server.ReadColModelDoc(ident);
            return colModelDoc;
        }
    }
}
