/*
 * Appends one line per call to Security.log, creating App_Data under the base directory when it is
 * absent; any exception is swallowed.
 */
using System;
using System.IO;

namespace FT
{
    /// <summary>Writes the site's log: App_Data/Security.log under the site's root.</summary>
    public static class LogWriter
    {
        private static readonly object objLock = new object();

        public static void WriteLog(string strPage, string strMethod, string strMessage)
        {
            try
            {
                string strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
                Directory.CreateDirectory(strFolder);
                // The lock keeps lines from concurrent callers in this process from interleaving,
                // and DateTime.Now stamps each line in local time.
                lock (objLock)
                    File.AppendAllText(Path.Combine(strFolder, "Security.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strPage + " " + strMethod + ": " + strMessage + Environment.NewLine);
            }
            catch
            {
                // Logging must never break the page.
            }
        }
    }
}
