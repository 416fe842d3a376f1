using System;

namespace GalroTia.Renlatec
{
    /// <summary>
    /// The parts of a linguistic database to load; other bits name parts that are not built.
    /// </summary>
    [Flags]
    public enum LinguisticDatabases
    {
        Preformatting = 4,
        Indexing = 8
    }
}
