namespace GalroTia.Renlatec.DecisionMaking
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Text;
    using global::System.Collections;

    /// <summary>
    /// Represents a result of decision making summarization.
    /// </summary>
    public sealed class Summary : IDisposable
    {
        #region Fields

        private ArrayList _sentences;
        private ArrayList _summarySentences;
        private ArrayList _summaryRelations;
        private ISemTree _conceptTree;
        private ISemTree _opinionTree;
        private ISemTree _neTree;
        private string _structure;
        private System.Collections.Specialized.StringCollection _topics;
        private Hashtable _sentimentScores;
        private System.Collections.Specialized.StringCollection _timings;
        #endregion
        #region Construction / Destruction

        /// <summary>
        /// The collections start empty. The trees, structure and timings stay null until they are
        /// set, so their getters can return null.
        /// </summary>
        internal Summary()
        {
            _sentences = new ArrayList();
            _summarySentences = new ArrayList();
            _summaryRelations = new ArrayList();
            _conceptTree = null;
            _opinionTree = null;
            _neTree = null;
            _structure = null;
            _topics = new System.Collections.Specialized.StringCollection();
            _sentimentScores = new Hashtable();
            _timings = null;
        }

        /// <summary>
        /// The trees are kept by reference, not copied.
        /// </summary>
        internal void SetOpinionTree(ISemTree tree)
        {
            _opinionTree = tree;
        }
        internal void SetConceptTree(ISemTree tree)
        {
            _conceptTree = tree;
        }
        internal void SetNamedEntitiesTree(ISemTree tree)
        {
            _neTree = tree;
        }

        /// <summary>
        /// This returns the position of the new sentence, starting at 0. These positions are what
        /// AddSummarySentence records.
        /// </summary>
        internal unsafe int AddSentence(SentenceInfo* sentenceInfo)
        {
            Sentence sentence = new Sentence(sentenceInfo);
            _sentences.Add(sentence);
            return _sentences.Count - 1;
        }

        /// <summary>
        /// Only the sentence index is stored. It is not range-checked, and duplicates are kept.
        /// </summary>
        internal void AddSummarySentence(int index)
        {
            _summarySentences.Add(index);
        }

        /// <summary>
        /// Relations are kept in insertion order, and duplicates are allowed.
        /// </summary>
        internal void AddSummaryRelation(SemRelation relation)
        {
            _summaryRelations.Add(relation);
        }
        /// <summary>
        /// An existing score is overwritten. A null id makes Hashtable throw ArgumentNullException.
        /// </summary>
        internal void SetSentimentScore(string sentimentId, double score)
        {
            if (_sentimentScores.ContainsKey(sentimentId))
            {
                _sentimentScores[sentimentId] = score;
            }
            else
            {
                _sentimentScores.Add(sentimentId, score);
            }
        }

        /// <summary>
        /// The caller's collection is kept by reference, so later changes to it show through
        /// Timings.
        /// </summary>
        internal void SetTimings(System.Collections.Specialized.StringCollection timings)
        {
            _timings = timings;
        }

        private void DoDispose()
        { }

        /// <summary>
        /// Both branches call the same DoDispose.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposing)
            {
                DoDispose();
            }
            else
            {
                DoDispose();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of sentences in summary document.
        /// </summary>
        public int SentencesCount { get { return _sentences.Count; } }

        /// <summary>
        /// Gets the number of sentences in summary.
        /// </summary>
        public int SummarySentencesCount { get { return _summarySentences.Count; } }

        /// <summary>
        /// Gets the index of the specified summary sentence.
        /// </summary>
        public int GetSummarySentence(int index) 
        {
            // The value is an index into the sentences, usable with this[index]. An out-of-range
            // argument throws ArgumentOutOfRangeException.
            return (int)_summarySentences[index];
        }

        /// <summary>
        /// Gets the number of relations in summary
        /// </summary>
        public int SummaryRelationsCount { get { return _summaryRelations.Count; } }

        /// <summary>
        /// Gets the specified summary relation
        /// </summary>
        public SemRelation GetSummaryRelation(int index)
        {
            // An index outside 0..SummaryRelationsCount-1 throws ArgumentOutOfRangeException.
            return (SemRelation)_summaryRelations[index];
        }

        /// <summary>
        /// Gets the specified sentence
        /// </summary>
        public Sentence this[int index]
        {
            // An index outside 0..SentencesCount-1 throws ArgumentOutOfRangeException.
            get { return (Sentence)_sentences[index]; }
        }

        /// <summary>
        /// Gets the discursive structure of document from summary.
        /// </summary>
        public string Structure
        {
            get
            {
                return _structure;
            }
        }

        /// <summary>
        /// Gets a list of topics
        /// </summary>
        public System.Collections.Specialized.StringCollection Topics
        {
            get
            {
                // The live collection is returned, so edits made by callers change this summary.
                return _topics;
            }
        }

        /// <summary>
        /// Gets the sentiment score of the specified sentiment
        /// </summary>
        /// <param name="sentimentId">Sentiment identifier</param>
        /// <returns>Sentiment score, or NaN if there is no sentiment with the specified id</returns>
        public double GetSentimentScore(string sentimentId)
        {
            // Test the result with double.IsNaN, because NaN never equals itself. A null id throws
            // ArgumentNullException.
            if (_sentimentScores.ContainsKey(sentimentId))
            {
                return (double)_sentimentScores[sentimentId];
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Gets the timings
        /// </summary>
        public System.Collections.Specialized.StringCollection Timings
        {
            get
            {
                return _timings;
            }
        }

        /// <summary>
        /// Gets the concepts tree
        /// </summary>
        public ISemTree ConceptTree
        {
            get
            {
                return _conceptTree;
            }
        }

        /// <summary>
        /// Gets the opinion statements tree
        /// </summary>
        public ISemTree OpinionTree
        {
            get
            {
                return _opinionTree;
            }
        }

        /// <summary>
        /// Gets the named entities tree
        /// </summary>
        public ISemTree NamedEntitiesTree
        {
            get
            {
                return _neTree;
            }
        }

        #endregion


        #region IDisposable Members

        /// <summary>
        /// Finalization is suppressed after explicit disposal.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
