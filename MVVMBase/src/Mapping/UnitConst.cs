namespace MVVMBase.Mapping
{
    /// <summary>
    /// Constants shared by the unit view models: group addresses, level range, placeholders.
    /// </summary>
    public class UnitConst
    {
        /// <summary>The "&lt;Unused&gt;" group address.</summary>
        public int UnusedAddrInt { get { return 255; } }
        public string UnusedAddrTag { get { return "<Unused>"; } }
        public string UnassignedAddrTag { get { return "<Unassigned>"; } }
        public int MaxLevel { get { return 255; } }
        /// <summary>Raw level per percent: 255 / 100.</summary>
        public double PercentLevelScale { get { return 2.55; } }
        public int UnusedBoolInt { get { return 0; } }
        /// <summary>How long to wait for the host to create a project object, in ms.</summary>
        public int MaxDelayCreatePrjObj { get { return 30000; } }
        public int TriggerControlAddrInt { get { return 0xCA; } }
        public int EnableControlAddrInt { get { return 0xCB; } }
        public int TelephonyAddrInt { get { return 0xE0; } }
    }
}
