/*
 * Exposes the native category data provider as an IntPtr, which Categorizer turns back into an
 * ICategoryManager pointer when it creates its native categorizer.
 */
using System;
using NsSemSDK;

namespace GalroTia.Renlatec.Categorization
{
	public partial class CategoryDB : ICategoryDB
	{
		private unsafe ICategoryDataProvider* categoryDataProvider;

		#region Public methods

        public virtual unsafe IntPtr GetCategoryDB()
		{			
			return new IntPtr(categoryDataProvider);
		}

		#endregion

		#region IDisposable Members

		public void Dispose()		
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
