/*
 * Carries an SDK error together with the source file, the line and the error code it was raised
 * with. The memory and licence subclasses add nothing but their type, so callers can catch those
 * cases apart from other errors.
 */
using System;

namespace GalroTia.Renlatec
{
    /// <summary>
    /// An SDK error with the source file and line it was raised at and its error code.
    /// </summary>
    public class RenlatecException : Exception
    {
        public RenlatecException(string file, int line, string message, int errorCode) : base(message)
        {
            this.File = file;
            this.Line = line;
            this.ErrorCode = errorCode;
        }

        public string File { get; private set; }

        public int Line { get; private set; }

        public int ErrorCode { get; private set; }
    }

    /// <summary>
    /// Because this derives from RenlatecException, a catch for it must come before a catch for the
    /// base type.
    /// </summary>
    public class RenlatecMemoryException : RenlatecException
    {
        public RenlatecMemoryException(string file, int line, string message, int errorCode) :
            base(file, line, message, errorCode)
        {
        }
    }

    public class RenlatecLicenseException : RenlatecException
    {
        public RenlatecLicenseException(string file, int line, string message, int errorCode) :
            base(file, line, message, errorCode)
        {
        }
    }
}
