using EDLTCommon;

namespace FirmwareUpdater
{
    /// <summary>The outcome of one firmware update run, handed from the worker to its completion handler.</summary>
    public class UpgradeResult
    {
        public bool Result { get; set; }
        public string ResultMessage { get; set; }
        public EdltFirmwareUpgradeArgs UpgradeArgs { get; set; }
    }
}
