/*
 * Each overload reduces to AddLog(processName, message, priority), filling in an empty process
 * name and a default priority for its kind of entry. That method reads the FileLoggingEnabled app
 * setting on every call.
 */
using System;
using System.Configuration;

namespace ClientCategorizer.LoggerNs
{
    public class Logs
    {
        private const int LicenseExpiredPriority = 0;
        private const int DefaultPriority = 99;
        private const int DefaultExceptionPriority = 20;
        private const int DefaultErrorPriority = 30;

        public static void AddLog(string processName, string message, int priority)
        {
            if (FileLoggingEnabled)
            {

            }
        }

        public static void AddLog(string processName, string message)
        {
            AddLog(processName, message, DefaultPriority);
        }

        /// <summary>
        /// This resolves to the (string, int) overload, so the text becomes the message and the
        /// process name stays empty.
        /// </summary>
        public static void AddLog(string message)
        {
            AddLog(message, DefaultPriority);
        }

        public static void AddLog(string message, int priority)
        {
            AddLog(string.Empty, message, priority);
        }

        /// <summary>
        /// An exception is logged as its full ToString text at priority 20.
        /// </summary>
        public static void AddLog(Exception exception)
        {
            AddLog(exception.ToString(), DefaultExceptionPriority);
        }

        public static void AddLog(Exception exception, int priority)
        {
            AddLog(exception.ToString(), priority);
        }

        public static void AddErrorLog(string message)
        {
            AddLog(message, DefaultErrorPriority);
        }

        public static void AddLicenseExpiredLog(string message)
        {
            AddLog(message, LicenseExpiredPriority);
        }

        private static bool FileLoggingEnabled
        {
            // bool.Parse throws when the setting is missing or is not true or false, with case
            // ignored.
            get { return bool.Parse(ConfigurationManager.AppSettings["FileLoggingEnabled"]); }
        }

 }
}
