// Stands in for the maker's common library GlobalCommon: the text logger the firmware updater (FirmwareUpdater) writes to,
// its Severity levels and the LogEntryArgs that EDLTCommon's serial interface raises.
using System;
using System.IO;

namespace GlobalCommon
{
    public enum Severity { Debug, Information, Warning, Error }

    public class LogEntryArgs : EventArgs
    {
        public LogEntryArgs(string message, Severity level) { Message = message; Level = level; }
        public Severity Level { get; set; }
        public string Message { get; set; }
    }

    /// <summary>One text log file per session in the given folder; logging is disabled when the file cannot be written.</summary>
    public class Logger
    {
        readonly object _lock = new object();
        readonly string _file;
        bool _finalised;

        public Logger(string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                _file = Path.Combine(folder, string.Format("Log_{0:yyyyMMdd_HHmmss_fff}.txt", DateTime.Now));
                File.AppendAllText(_file, string.Format("Session started {0:yyyy-MM-dd HH:mm:ss}{1}", DateTime.Now, Environment.NewLine));
            }
            catch (Exception ex)
            {
                IsLoggingDisabled = true;
                LoggingDisabledMessage = ex.Message;
            }
        }

        public bool IsLoggingDisabled { get; private set; }
        public string LoggingDisabledMessage { get; private set; }

        public void Debug(string text) { Write(Severity.Debug, text); }
        public void Information(string text) { Write(Severity.Information, text); }
        public void Warning(string text) { Write(Severity.Warning, text); }
        public void Error(string text) { Write(Severity.Error, text); }
        public void Exception(Exception ex) { Write(Severity.Error, ex.ToString()); }

        /// <summary>Ends the session: later entries are dropped.</summary>
        public void FinaliseSession()
        {
            Write(Severity.Information, "Session finalised.");
            _finalised = true;
        }

        void Write(Severity level, string text)
        {
            lock (_lock)
            {
                if (IsLoggingDisabled || _finalised) return;
                try
                {
                    File.AppendAllText(_file, string.Format("{0:HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, text, Environment.NewLine));
                }
                catch (Exception ex)
                {
                    IsLoggingDisabled = true;
                    LoggingDisabledMessage = ex.Message;
                }
            }
        }
    }
}
