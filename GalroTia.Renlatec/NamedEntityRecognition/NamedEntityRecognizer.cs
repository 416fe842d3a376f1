/*
 * Holds a native entity extractor pointer and a separate-lines option that defaults to true;
 * Dispose forwards to the flag overload and stops finalization.
 */
using System;
using System.Runtime.InteropServices;
using NsSemSDK;

namespace GalroTia.Renlatec.NamedEntityRecognition
{
	public sealed partial class NamedEntityRecognizer : IDisposable
	{
		private unsafe INERExtractor* extractor = null;

		private bool separateLines = true;

		public bool IsSeparateLines
		{
			// U1 marshals the bool as a single byte.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.separateLines;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				this.separateLines = value;
			}
		}

		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
