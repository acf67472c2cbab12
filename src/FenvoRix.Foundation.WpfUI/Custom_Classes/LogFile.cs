/*
 * Appends one tab-separated line per call to a log file in the application folder: the local time
 * to the millisecond, the section, then the message. Exceptions are logged as their full type name
 * and message only, without a stack trace or inner exceptions.
 */
using System;
using System.IO;

namespace FenvoRix.Foundation.WpfUI
{
    public static class LogFile
    {
        private const string m_FileName = "FenvoRix.Foundation.WpfUI.log";

        public static void EnterInformation(string section, string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + section + "\t" + message;
            File.AppendAllLines(Path.Combine(CsDirectory.GetApplicationDirectory().FullName, m_FileName), new[] { line });
        }

        public static void EnterException(string section, Exception exception)
        {
            EnterInformation(section, exception.GetType().FullName + ": " + exception.Message);
        }
    }
}
