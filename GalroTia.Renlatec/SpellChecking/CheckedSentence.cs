using System.Text;
using System.Collections;

namespace GalroTia.Renlatec.SpellChecking
{
    /// <summary>
    /// Represents text with corrections identifield by Renlatec text checker mechanisms. 
    /// </summary>
    public sealed class CheckedSentence
    {
        /// <summary>
        /// Gets a value indicating the source of checked sentence. 
        /// </summary>
        public string Source;
        /// <summary>
        /// Gets a value indicating does the Source of checked sentence contains 
        /// any errors.
        /// </summary>
        public bool IsCorrect;
        /// <summary>
        /// Gets a collection of corrected words from checked sentence.
        /// </summary>
        public Queue Corrections;
		
		/// <summary>
        /// Gets the resulting text for checked sentence.
        /// </summary>
        public string Text
		{
            get
            {
                // The result is cached, so later changes to Source or Corrections are not
                // reflected.
                if (_text != null)
                    return _text;

                if (IsCorrect)
                {
                    // A correct sentence returns Source with only its line endings cleared.
                    string clearText = Source.ClearLineEndings();
                    _text = clearText;
                    return clearText;
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    int prevEndPos = 0;

                    // Corrections must be ordered by Start and must not overlap; otherwise
                    // Substring gets a negative length and throws.
                    foreach (CorrectedWord correctedWord in Corrections)
                    {
                        // Copies the unchanged text between the previous correction and this one.
                        sb.Append(Source.Substring(prevEndPos, correctedWord.Start - prevEndPos));

                        if (correctedWord.Candidates.Count > 0)
                        {
                            // Peek takes the head of the queue without removing it, so the
                            // candidates stay intact.
                            SpellingCandidate bestCandidate = (SpellingCandidate)correctedWord.Candidates.Peek();
                            sb.Append(bestCandidate.Text);
                        }
                        else
                        {
                            // With no candidates the original word is kept as it was.
                            sb.Append(Source.Substring(correctedWord.Start, correctedWord.Length));
                        }

                        // Example: Start 4 and Length 3 resume copying at offset 7.
                        prevEndPos = correctedWord.Length + correctedWord.Start;
                    }

                    // Appends whatever text follows the last correction.
                    if (prevEndPos < Source.Length)
                    {
                        sb.Append(Source.Substring(prevEndPos));
                    }

                    string correctedText = sb.ToString().ClearLineEndings();
                    _text = correctedText;
                    return correctedText;
                }
            }
        }

        private string _text;
    }
}
