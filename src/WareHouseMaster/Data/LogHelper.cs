/*
 * Static logging. WriteLog appends a timestamped line, plus an optional stack trace, to LogPath
 * and echoes it to the console. If that write throws (for example because LogPath is null), it
 * falls back to c:\log\_welcome.txt, but only when that directory exists. WriteLogEx writes only
 * to that fallback file.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace WareHouseMaster.Data
{
    public class LogHelper
    {
        public static string LogPath { get; set; }
        /// <summary>
        /// Shared by all WriteLog calls. It is cleared after the first failed write, so only that
        /// failure's exception message gets prepended.
        /// </summary>
        public static bool firstDetail = true;
        public static void WriteLogEx(string message, StackTrace st)
        {
            try
            {
                if (Directory.Exists("c:\\log"))
                {
                    // Each line holds the timestamp, the process id and the message.
                    File.AppendAllText("c:\\log\\_welcome.txt", string.Format("{0} {1} {2}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Process.GetCurrentProcess().Id, message));
                }
            }
            catch { }
        }
        public static void WriteLog(string message, StackTrace st)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(LogPath, true))
                {
                    string msg = string.Format("[{0}] {1}", DateTime.Now, message);
                    writer.WriteLine(msg);
                    Console.WriteLine(msg);

                    // The trace is written only when one is supplied and it has frames.
                    if (st != null && st.FrameCount > 0)
                    {
                        writer.WriteLine(st.ToString());
                        Console.WriteLine(st.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                if (firstDetail)
                {
                    message = ex.Message + message;
                    firstDetail = false;
                }
                // Failures in the fallback write are swallowed, so WriteLog never throws.
                if (Directory.Exists("c:\\log"))
                {
                    try
                    {
                        File.AppendAllText("c:\\log\\_welcome.txt", string.Format("{0} {1} {2}\r\n", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Process.GetCurrentProcess().Id, message));
                    }
                    catch { }
                }
            }
        }
    }
}
