/*
 * Supplies the string keys under which the mappers store and fetch shared dictionary entries, such
 * as the controller, the host interface, the loading flag and each tab's view model. One instance
 * is built at type initialization and returned by GetInstance, so every mapper reads the same
 * readonly keys.
 */
namespace MellaVik.Mapping
{
    using CBusLogicModel.CBusObjects;
    using MVVMBase.Mapping;

    public class PelreNexGlobalName : GlobalName
    {

        /// <summary>
        /// The new modifier hides GlobalName.GetInstance, so a call made through the base type runs
        /// the base method instead of this one.
        /// </summary>
        public static new PelreNexGlobalName GetInstance()
        {
            return Instance;
        }

        public readonly string CBusPrimaryApplication = "DimarPrimApp";
        public readonly string DelphiHost = "DelphiHost";

        public readonly string Controller = "Controller";
        public readonly string UnitNetWork = "UnitNetWork";
        public readonly string Applications = "Applications";
        public readonly string Unit = "Unit";
        public readonly string LoadingData = "LoadingData";

        public readonly string UnitIdentificationTab = "UnitIdentificationTab";
        public readonly string ChannelsTab = "ChannelsTab";
        public readonly string CBusDisableTab = "CBusDisableTab";
        public readonly string DMXTab = "DMXTab";
        public readonly string LogicTab = "LogicTab";
        public readonly string RecoveryTab = "RecoveryTab";
        public readonly string SpecialScenesTab = "SpecialScenesTab";
        public readonly string StatusTab = "StatusTab";

        //channel
        public readonly string ChannelGroup = "ChannelGroup";

        public readonly string LogicChannelGroup = "LogicChannelGroup";
        public readonly string LogicChannelGroupName = "LogicChannelGroupName";
        public readonly string DiagnosticTab = "DiagnosticTab";
        public readonly string CBusFadeTimesTab = "CBusFadeTimesTab";
        public readonly string ScenesTab = "ScenesTab";
        public readonly string ErrorReportingTab = "ErrorReportingTab";
        public readonly string GlobalTab = "GlobalTab";

        /// <summary>
        /// Lookups use the string value, which differs from the field name, so callers should go
        /// through this field rather than spell the key themselves.
        /// </summary>
        public readonly string PelreNexConf = "ArcDimmarConf";

        private static readonly PelreNexGlobalName Instance = new PelreNexGlobalName();
    }
}
