using System.Runtime.CompilerServices;

namespace GalroTia.Renlatec.SpellChecking
{
    /// <summary>
    /// Represents information about spelling candidate.
    /// </summary>
    public sealed class SpellingCandidate
    {
        /// <summary>
        /// Weight is a whole number, unlike the double weights elsewhere.
        /// </summary>
        public string Text;
        public int Weight;
    }
}
