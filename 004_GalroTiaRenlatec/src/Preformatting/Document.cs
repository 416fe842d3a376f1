using System;
using System.Runtime.InteropServices;
using NsSemSDK;
using GalroTia.Renlatec.QuestionAnswering;

namespace GalroTia.Renlatec.Preformatting
{
	public sealed class Document : IDisposable
	{
		private unsafe IPrefDocument* prefDocument = null;

		/// <summary>
		/// Stores the native document pointer as given, without copying what it points to.
		/// </summary>
		internal unsafe Document(IPrefDocument* piPrefDocument)
		{
			this.prefDocument = piPrefDocument;
		}

		private unsafe void EndClass()
		{
			if (this.prefDocument != null)
			{
				// The null check means this message is logged at most once per wrapper.
				Program.Log("Destroying PrefDocument.");
				this.prefDocument = null;
			}
		}

		private unsafe void EndInterface()
		{
			if (this.prefDocument != null)
			{
				Program.Log("Destroying PrefDocument.");
				this.prefDocument = null;
			}
		}

		private unsafe void DoDispose()
		{
			if (this.prefDocument != null)
			{
				Program.Log("Destroying PrefDocument.");
				this.prefDocument = null;
			}
		}

		/// <summary>
		/// Both branches log and then null the pointer. A second Dispose finds it null and logs
		/// nothing.
		/// </summary>
		protected unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool n)
		{
			if (n)
			{
				if (this.prefDocument != null)
				{
					Program.Log("Destroying PrefDocument.");
					this.prefDocument = null;
				}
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
