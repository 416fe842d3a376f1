/*
 * Bundles spell-check settings as public fields; the constructor sets defaults of English, no line
 * separation, error bound 2 and minimum probability weight 30, both tuned as Equal.
 */
namespace GalroTia.Renlatec.SpellChecking
{
    /// <summary>
    /// Represents the options of text spell checking.
    /// </summary>
    public sealed class CheckTextOptions
    {
        public CheckTextOptions()
        {
            SeparateLines = false;
            Language = "ENGLISH";
            ErrorTune = TextSpellTune.Equal;
            ErrorBound = 2;
            MinProbabilityTune = TextSpellTune.Equal;
            MinProbabilityWeight = 30;
        }

        public bool SeparateLines;

        public string Language;

        public TextSpellTune ErrorTune;

        public int ErrorBound;

        public TextSpellTune MinProbabilityTune;

        public int MinProbabilityWeight;
    }
}
