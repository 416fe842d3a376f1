namespace GalroTia.Renlatec.DataProvider {
    /// <summary>
    /// Adds no state of its own; file, line, message and error code all pass straight to the base
    /// exception.
    /// </summary>
    public class RenlatecDataProviderException : RenlatecException {
        // Constructor:
        public RenlatecDataProviderException(string file, int line,
        string message, int errorCode) :
            base(file, line, message, errorCode) {
        }
    }
}
