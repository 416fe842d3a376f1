using System.Collections;
using System.Runtime.CompilerServices;

namespace GalroTia.Renlatec.SpellChecking
{
    /// <summary>
    /// Represents a word that is corrected by Renlatec text checker mechanisms.
    /// </summary>
    public sealed class CorrectedWord
    {
        /// <summary>
        /// Start and Length are character offsets into the owning CheckedSentence.Source.
        /// </summary>
        public int Start;
        public int Length;
        public Queue Candidates;
    }
}
