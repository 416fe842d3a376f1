/*
 * Builds one log line from the current time, an optional function name and private memory in whole
 * megabytes, followed by the message.
 */
namespace GalroTia.Indexing.Common.Logging
{
    public class LogCommon
    {
        public static string PrepareMessage(string functionName, string processName, string message)
        {
            // Integer division truncates, so 5,767,168 bytes shows as 5 Mb.
            using (System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess())
            return "[" + System.DateTime.Now + 
                (functionName.Equals(string.Empty) ? string.Empty : "[" + functionName + "]") + 
                "; Mem " + process.PrivateMemorySize64/(1024*1024) + " Mb]: " + message;
        }
    }
}
