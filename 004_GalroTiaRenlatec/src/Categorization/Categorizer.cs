using System;
using NsSemSDK;

namespace GalroTia.Renlatec.Categorization
{
    /// <summary>
    ///		Provides methods for Categorization documents process
    /// </summary>
    public sealed partial class Categorizer : IDisposable
    {
        #region Fields

        private unsafe ICategorizer* categorizer;
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleanup has already run here, so finalization is suppressed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
