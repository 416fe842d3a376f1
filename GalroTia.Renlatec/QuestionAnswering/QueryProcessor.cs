/*
 * Holds native query processor and query result pointers; every cleanup route ends in DoDispose,
 * and Dispose(bool) is virtual so a subclass can add its own cleanup.
 */
using System;
using NsSemSDK;
using System.Runtime.InteropServices;

namespace GalroTia.Renlatec.QuestionAnswering
{
	public partial class QueryProcessor:IDisposable
	{
		private unsafe IQueryProcessor *queryProcessor;
		private unsafe IQueryResult *queryResult;

		private void EndClass()
		{
			DoDispose();
		}

		private void EndInterface()
		{
			DoDispose();
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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
