/*
 * Wraps a native concept tree pointer together with a flag that says whether this wrapper owns
 * that tree.
 */
using global::System;
using global::System.Collections;
using GalroTia.Renlatec.Properties;
using NsSemSDK;

namespace GalroTia.Renlatec.Clusterization
{
	/// <summary>
	///		Represents a Concept tree container
	/// </summary>
	public sealed partial class ConceptTree : IDisposable
	{
		
        #region Fields
		private unsafe IRelTree* conceptTree;
		private bool treeOwner = false;
		#endregion

		#region Construction
        internal unsafe ConceptTree(IRelTree* tree, bool owner)
		{
			conceptTree = tree;
			treeOwner = owner;

			// The internal caller supplies the owner flag, and only an owning wrapper logs its
			// creation.
			if(treeOwner == true)
			{
				Module1.Log("Creating clusterizer tree.");
            }
		}
		#endregion

        #region Fields
        /// <summary>
        /// The field is public, static and mutable, so a change applies to every ConceptTree. It
        /// starts at 15.
        /// </summary>
        public static int MaxRootNodes = 15;
        #endregion
		#region Private methods

		protected void Dispose(bool disposing)
		{
			// Cleanup runs only on an explicit Dispose. When disposing is false, nothing is done.
			if(disposing)
			{
				this.DoDispose();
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
