namespace EDLTCommon
{
    /// <summary>What the firmware updater learns about the unit and the archive on its way to the upgrade.</summary>
    public class EdltFirmwareUpgradeArgs
    {
        public string SerialPortName { get; set; }
        public string HardwareVersion { get; set; }
        public string FirmwareVersion { get; set; }
        public string FirmwareArchive { get; set; }
        public string StellarisPCIFirmwareImage { get; set; }
        public string TivaPCIFirmwareImage { get; set; }
        public string TivaNCCFirmwareImage { get; set; }
        public string FontData { get; set; }
        public string UpgradeFirmwareVersion { get; set; }

        /// <summary>
        /// From the hardware version "X.Y": units of the first ID format report none and are Stellaris units.
        /// </summary>
        public EdltVariant Variant
        {
            get
            {
                if (string.IsNullOrWhiteSpace(HardwareVersion))
                    return EdltVariant.StellarisPCI;

                int major;
                if (!int.TryParse(HardwareVersion.Split('.')[0], out major))
                    return EdltVariant.Unknown;

                switch (major)
                {
                    case EdltFirmware.HardwareVersionStellaris: return EdltVariant.StellarisPCI;
                    case EdltFirmware.HardwareVersionTivaPCI: return EdltVariant.TivaPCI;
                    case EdltFirmware.HardwareVersionTivaNCC: return EdltVariant.TivaNCC;
                    default: return EdltVariant.Unknown;
                }
            }
        }
    }
}
