/*
 * Appends a timestamped, categorized entry to a log file kept in the running assembly's directory.
 */
using System;
using System.IO;
using System.Reflection;


namespace Sylarel
{
    public class AldeNo
    {
        public static void Log(string category, string log)
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            // Drops the six-character "file:\" prefix left by the CodeBase URI, so "file:\C:\app"
            // becomes "C:\app".
            path = path.Substring(6, path.Length - 6) + "\\" + _logfile;

            string header = "Category = {0} // {1}";
            string msg = "Message  = {0}";
            string seperator = "______________________________________________________________________________________";
            // Each call opens, appends and closes the file, creating it if absent.
            File.AppendAllText(path, Environment.NewLine);
            File.AppendAllText(path, string.Format(header, category, DateTime.Now.ToLongTimeString()));
            File.AppendAllText(path, Environment.NewLine);
            File.AppendAllText(path, string.Format(msg, log));
            File.AppendAllText(path, Environment.NewLine);
            File.AppendAllText(path, seperator);
            File.AppendAllText(path, Environment.NewLine);
        }

        /// <summary>
        /// Reassigning this redirects later Log calls.
        /// </summary>
        public static string _logfile = "log.txt";
    }
}
