/*
 * Carries one language-recognition result: a language id, an encoding id and a weight, each stored
 * as given with no range checks.
 */
namespace GalroTia.Renlatec.LanguageRecognition
{
    public class LanguageInfo
    {
        public int LanguageId
        {
            get
            {
                return this.iLanguageId;
            }
            set
            {
                this.iLanguageId = value;
            }
        }

        public int EncodingId
        {
            get
            {
                return this.iEncodingId;
            }
            set
            {
                this.iEncodingId = value;
            }
        }

        public double Weight
        {
            get
            {
                return this.dWeight;
            }
            set
            {
                this.dWeight = value;
            }
        }

        /// <summary>
        /// Only code in the same assembly can construct it, yet the public setters let any caller
        /// change each value later.
        /// </summary>
        internal LanguageInfo(int languageId,
                              int encodingId,
                              double weight)
        {
            this.iLanguageId = languageId;
            this.iEncodingId = encodingId;
            this.dWeight = weight;
        }

        private int iLanguageId;
        private int iEncodingId;
        private double dWeight;
    }
}
