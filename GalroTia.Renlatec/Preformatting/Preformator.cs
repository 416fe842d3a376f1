/*
 * Builds a native preformator from a LinguisticDatabase's preformatting database and turns file
 * paths into Document wrappers, passing along a skip-structure-and-topic-detection flag; disposal
 * releases the native preformator through DoDispose.
 */
using System;
using NsSemSDK;
using System.Runtime.InteropServices;

namespace GalroTia.Renlatec.Preformatting
{
	public sealed partial class Preformator : IDisposable
	{
		private unsafe IPreformator* preformator;
		private unsafe IPrefDB *prefDB;

		private bool skipStructAndTopicDetection = false;

		public unsafe Preformator(LinguisticDatabase linguisticDatabase)
		{
			// The database must be fetched first because IPreformator.Create takes it as input;
			// only the preformator, not prefDB, is released by this class.
			this.prefDB = linguisticDatabase.GetPrefDB();
			this.preformator = IPreformator.Create(this.prefDB);
		}

		/// <summary>
		/// Reads the document at path. The Document lives as long as this preformator.
		/// </summary>
		public unsafe Document Process(string path)
		{
			// The skip flag is read at each call, so changing SkipStructureAndTopicDetection
			// affects only documents processed afterwards.
			return new Document(this.preformator->Process(path, this.skipStructAndTopicDetection));
		}

		private unsafe void DoDispose()
		{
			if (this.preformator != null)
			{
				IPreformator.Release(this.preformator);
				this.preformator = null;
			}
		}

		private void EndClass()
		{
			DoDispose();
		}

		private void EndInterface()
		{
			DoDispose();
		}

		public bool SkipStructureAndTopicDetection
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.skipStructAndTopicDetection;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.skipStructAndTopicDetection = value;
			}
		}

		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				 DoDispose();
			}
			else
			{
				DoDispose();
			}
		}

		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
