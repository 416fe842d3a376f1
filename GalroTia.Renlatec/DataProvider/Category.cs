/*
 * Holds one category's fields as plain values; CategoryId stays 0 until
 * CategoryManager.AddCategory writes the stored id.
 */
using System;

namespace GalroTia.Renlatec.DataProvider
{
    public class Category
    {
        public int CategoryId = 0;
        public string Name = System.String.Empty;
        public string Description = System.String.Empty;
        public string SpecialInfo = System.String.Empty;

	    public Category()
	    {
	    }
    };
}
