/*
 * Holds a native query comparison pointer, initially null; Dispose forwards to the flag overload.
 */
using System;
using NsSemSDK;

namespace GalroTia.Renlatec
{	
	public sealed partial class QueryComparator : IDisposable
	{
		private unsafe IQueryComparison* queryComparator = null;


		public void Dispose() 
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
