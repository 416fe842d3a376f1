using System.Runtime.CompilerServices;

namespace GalroTia.Renlatec.DataProvider {
    /// <summary>
    /// Adds no state of its own; file, line, message and error code all pass straight to the base
    /// exception.
    /// </summary>
    public class RenlatecDataProviderException : RenlatecException {
        public RenlatecDataProviderException(string file, int line,
        string message, int errorCode) :
            base(file, line, message, errorCode) {
        }

        /// <summary>
        /// Throws for a nonzero result code of the data provider, with the provider's message.
        /// </summary>
        internal static void Check(int errorCode, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) {
            if (errorCode != 0)
                throw new RenlatecDataProviderException(file, line, NsSemSDK.Sem.LastError, errorCode);
        }
    }
}
