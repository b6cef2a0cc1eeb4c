// Stand-in for the logging library (SharpLogger): writes one line per call to a log file,
// SharpLogger.log in the temp folder, or the file named by the SHARPLOGGER_FILE environment variable.
using System;
using System.IO;

namespace SharpLogger
{
    public static class Log
    {
        private static readonly object sync = new object();
        private static bool shutDown;

        public static string FilePath { get; } =
            Environment.GetEnvironmentVariable("SHARPLOGGER_FILE") ?? Path.Combine(Path.GetTempPath(), "SharpLogger.log");

        private static void Write(string level, string message)
        {
            lock (sync)
            {
                if (shutDown)
                    return;
                File.AppendAllText(FilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level,-5} {message}{Environment.NewLine}");
            }
        }

        public static void Debug(string message) { Write("DEBUG", message); }
        public static void Info(string message) { Write("INFO", message); }
        public static void Warn(string message) { Write("WARN", message); }
        public static void Error(string message) { Write("ERROR", message); }
        public static void Error(string format, params object[] args) { Write("ERROR", string.Format(format, args)); }
        public static void Fatal(string message) { Write("FATAL", message); }
        public static void LogException(Exception ex) { Write("ERROR", ex.ToString()); }

        /// <summary>Writes a last line and closes the log; later calls write nothing.</summary>
        public static void ShutdownLog()
        {
            Write("INFO", "Log shut down");
            lock (sync)
                shutDown = true;
        }
    }
}
