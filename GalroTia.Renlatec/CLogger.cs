/*
 * Appends timestamped lines to a fixed log file, but only if that file already exists at the first
 * Log call; otherwise writer stays null and every message is dropped. The existence check runs
 * once, guarded by checkLog, so a file created later is never used.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

class CLogger
{

    public static void Log(string message)
    {
        if (checkLog)
        {
            checkLog = false;
            // 1. Открываем log-файл, если это требуется
            if (File.Exists(logFile))
            {
                writer = File.AppendText(logFile);
                LogToFile("Opened log.");
            }
        }

        LogToFile(message);
    }

    private static void LogToFile(string message)
    {
        if (writer != null && message != null && writer.BaseStream.CanWrite)
        {
            // 2. Подготовка префикса
            DateTime date_time = DateTime.Now;
            // The parts are not zero-padded, so 9:05:07 on 3 May prints as "5.3" order-free
            // "9:5:7" style text.
            string date = String.Format("{0}.{1}.{2}", date_time.Year, date_time.Month, date_time.Day),
                time = String.Format("{0}:{1}:{2}",    date_time.Hour, date_time.Minute, date_time.Second),
                prefix = String.Format("[{0} {1}:{2}] ", date, time, date_time.Millisecond);
            
            // 3. Подготовка сообщения
            Regex reg = new Regex("[\r\n]+");
            // Each run of CR/LF characters becomes a newline plus the prefix, so "a\r\nb" is
            // written as "a", then "[prefix]b" on its own line.
            string formattedMessage = reg.Replace(message, "\n" + prefix);

            // 4. Запись сообщение в лог-файл
            writer.WriteLine("{0}{1}", prefix, formattedMessage);
            writer.Flush();
        }
    }

    private const string logFile = "c:\\Renlatec.log";
    private static bool checkLog = true;
    private static StreamWriter writer = null;
}
