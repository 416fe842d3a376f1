/*
 * Wraps a native multi-document summary pointer with a doDestroy flag set at construction;
 * GetNativeSummary hands the same pointer back to code inside the assembly, and every cleanup path
 * runs DoDispose.
 */
using System;
using System.Runtime.InteropServices;
using NsSemSDK;

namespace GalroTia.Renlatec.MultiDocumentSummarization
{
	public sealed partial class MultiDocumentSummary : IDisposable
	{
		private unsafe IMDSummary *summary;
        private bool doDestroy;

		internal unsafe MultiDocumentSummary(IMDSummary* summary, [MarshalAs(UnmanagedType.U1)] bool doDestroy)
		{
			this.summary = summary;
            this.doDestroy = doDestroy;
		}

		/// <summary>
		/// Returns the stored pointer itself, so the caller shares the native object with this
		/// wrapper.
		/// </summary>
		internal unsafe IMDSummary* GetNativeSummary()
		{
            return this.summary;
		}

		private void EndClass()
		{
			DoDispose();
		}

		private void EndInterface()
		{
			DoDispose();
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
