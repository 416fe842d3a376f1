using System;

namespace GalroTia.Renlatec.Categorization
{
    /// <summary>
    /// A category database a Categorizer works on.
    /// </summary>
    public interface ICategoryDB : IDisposable
    {
        IntPtr GetCategoryDB();
    }
}
