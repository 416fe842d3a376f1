/*
 * Keeps a LinguisticDatabase reference beside a native spell-check pointer; EndClass, EndInterface
 * and Dispose with either flag value all perform cleanup through the single DoDispose method.
 */
using System;
using NsSemSDK;
using System.Runtime.InteropServices;
using GalroTia.Renlatec.LanguageRecognition;

namespace GalroTia.Renlatec.SpellChecking
{
	public sealed partial class SpellChecker : IDisposable
	{
		private LinguisticDatabase	linguisticDatabase;
		private unsafe ISpellCheck *spellCheck;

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
