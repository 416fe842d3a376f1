/*
 * Holds a native converter pointer; Dispose runs the flag overload and suppresses finalization.
 */
using System;
using NsSemSDK;

namespace GalroTia.Renlatec
{
	public partial class NaturalLanguageConverter : IDisposable
	{
		private unsafe NsSemSDK.INLBConvertor* m_pConvertor;
		
		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
