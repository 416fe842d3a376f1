using System.Collections;

namespace GalroTia.Renlatec.SpellChecking
{
    /// <summary>
    /// Represents the result of word spell checking process.
    /// </summary>
    public sealed class WordCheckResult
    {
        public WordCheckStatus Status;
        /// <summary>
        /// Holds SpellingCandidate items; the Text getter takes the one at the head as best.
        /// </summary>
        public Queue Candidates;
    }
}
