/*
 * Wraps a native text fragment pointer passed in by internal code; every cleanup path, whether
 * EndClass, EndInterface, DoDispose or Dispose, only sets that pointer to null, with no native
 * release call.
 */
using System;
using System.Runtime.InteropServices;
using NsSemSDK;
using GalroTia.Renlatec.QuestionAnswering;

namespace GalroTia.Renlatec.Preformatting
{
	public sealed class DocumentFragment:IDisposable
	{
		private unsafe IPrefTextFragment* prefTextFragment = null;

		internal unsafe DocumentFragment(IPrefTextFragment* piTextFragment)
		{
			this.prefTextFragment = piTextFragment;
		}

		private unsafe void EndClass()
		{
			if (this.prefTextFragment != null) this.prefTextFragment = null;
		}

		private unsafe void EndInterface()
		{
			if (this.prefTextFragment != null) this.prefTextFragment = null;
		}	

		private unsafe void DoDispose()
		{
			if (this.prefTextFragment != null)
				this.prefTextFragment = null;
		}

		/// <summary>
		/// The false branch reaches the same null-out through EndInterface, so the result does not
		/// depend on the flag.
		/// </summary>
		protected unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (this.prefTextFragment != null)
					this.prefTextFragment = null;
			}
			else
			{
				EndInterface();
			}
		}

		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
