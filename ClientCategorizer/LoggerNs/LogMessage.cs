/*
 * Holds one log entry that cannot change after creation and is stamped with its creation time,
 * plus the flag values that classify entries.
 */
using System;

namespace ClientCategorizer.LoggerNs
{
    public class LogMessage
    {
        public LogMessageType MessageType { get; private set; }
        public string Message { get; private set; }
        public DateTime MessageTime { get; private set; }

        /// <summary>
        /// Because the constructor is internal, only this assembly creates entries.
        /// </summary>
        internal LogMessage(string message, LogMessageType messageType)
        {
            Message = message;
            MessageType = messageType;
            MessageTime = DateTime.Now;
        }

        public override string ToString()
        {
            return string.Format("{0}\n{1}:\n\"{2}\"\n", MessageTime, MessageType, Message);
        }
    }

    /// <summary>
    /// Flags lets types combine, so Warning | Error is 6.
    /// </summary>
    [Flags]
    public enum LogMessageType
    {
        Information = 1,
        Warning = 2,
        Error = 4,
        FatalError = 8
    }
    
}
