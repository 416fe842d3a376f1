/*
 * Holds a native language recognizer and its database pointer; every cleanup entry point,
 * including Dispose with either flag, leads to DoDispose.
 */
using System;
using NsSemSDK;
using System.Runtime.InteropServices;

namespace GalroTia.Renlatec.LanguageRecognition
{
	public sealed partial class LanguageRecognizer : IDisposable
	{
		private unsafe ILanguageRecognizer* languageRecognizer;
		private unsafe ILanguageRecognizerLDB *languageRecognizerDB;

		private void EndClass()
		{
			DoDispose();
		}

		private void EndInterface()
		{
			DoDispose();
		}

		/// <summary>
		/// The flag does not change behaviour; both paths call DoDispose.
		/// </summary>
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
