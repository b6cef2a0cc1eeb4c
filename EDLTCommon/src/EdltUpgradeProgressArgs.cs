using GlobalCommon;

namespace EDLTCommon
{
    /// <summary>A progress message of the firmware upgrade: shown in the status box unless LogOnly, always logged at Level.</summary>
    public class EdltUpgradeProgressArgs
    {
        public EdltUpgradeProgressArgs(string message) : this(message, Severity.Information, false) { }

        public EdltUpgradeProgressArgs(string message, Severity level) : this(message, level, false) { }

        public EdltUpgradeProgressArgs(string message, Severity level, bool logOnly)
        {
            Message = message;
            Level = level;
            LogOnly = logOnly;
        }

        public string Message { get; private set; }
        public Severity Level { get; private set; }
        public bool LogOnly { get; private set; }
    }
}
