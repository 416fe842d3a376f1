/*
 * Holds a linguistic database and a set of concept tree transformation flags for concept forming,
 * and logs when it is created and destroyed. The flags start as a default combination and can only
 * be replaced as a whole through SetConceptTreeTransformations. Disposal, whether explicit or by
 * the finalizer, only logs and drops the database reference. It releases no native resource.
 */
using System;
using global::System.Collections.Specialized;
using GalroTia.Renlatec.Properties;
using NsSemSDK;

namespace GalroTia.Renlatec.Clusterization
{
    /// <summary>
    ///		Represents a processor for concept forming 
    /// </summary>
    public sealed class Clusterizer : IDisposable
    {
        #region Fields

        private LinguisticDatabase linguisticDatabase;
        private ConceptTreeTransformations treeTransformations;		
        #endregion
        #region Construction
        public Clusterizer(LinguisticDatabase database)
		{
			linguisticDatabase = database;
			// The default mode joins synonyms, uses wide mode, joins near nodes and deletes empty
			// nodes, combined as bit flags.
			treeTransformations = 
				ConceptTreeTransformations.JoinSynonym |
				ConceptTreeTransformations.WideMode | 
				ConceptTreeTransformations.JoinNear | 
				ConceptTreeTransformations.DeleteEmpty;
			
			Module1.Log("Creating clusterizer.");
		}
		
		#endregion

        #region Destruction	

		~Clusterizer()
		{
			this.DoDispose();
		}

		#endregion

        #region Public methods

		/// <summary>
		/// Sets a concept tree transformation mode
		/// </summary>
		/// <param name="transformations">Definition of transformation mode for concept tree</param>
		public void SetConceptTreeTransformations(ConceptTreeTransformations transformations) 
		{
            // This replaces every flag rather than adding to the current ones, so the caller must
            // pass the full combination wanted.
            treeTransformations = transformations;
        }

		#endregion
        #region Private methods
		private void DoDispose()
		{
			Module1.Log("Destroying clusterizer.");
			linguisticDatabase = null;
		}

		protected void Dispose(bool disposing)
		{
			if(disposing)
			{
				Module1.Log("Destroying clusterizer.");
				linguisticDatabase = null;
			}
			else
			{
				DoDispose();
			}
		}

        #endregion

        #region IDisposable Members

        public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
