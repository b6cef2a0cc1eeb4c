/*
 * Describes a dimmer unit's fixed configuration: channel counts, default names and settings, a
 * ramp rate table and help topic numbers for each tab view model. The abstract base holds the
 * shared defaults and lookups, and the 3-, 6- and 12-channel subclasses differ only in channel
 * count and help number table. Each subclass has a private constructor and one static instance
 * returned by Ins, so the mappers and view models that take a conf receive one of these three
 * objects.
 */
namespace MellaVik.Mapping
{
    using System.Collections.Generic;
    using CBusLogicModel.CBusObjects;
    using MVVMBase.Mapping;
    using MellaVik.ViewModel.UnitIdentificationTab;
    using MellaVik.ViewModel.ChannelsTab;
    using MellaVik.ViewModel.CBusDisableTab;
    using MellaVik.ViewModel.DMXTab;
    using MellaVik.ViewModel.LogicTab;
    using MellaVik.ViewModel.RecoveryTab;
    using MellaVik.ViewModel.FadeTimesTab;
    using MellaVik.ViewModel.ErrorReportingTab;
    using MellaVik.ViewModel.ScenesTab;
    using MellaVik.ViewModel.SpecialScenesTab;
    using MellaVik.ViewModel.GlobalTab;
    using MellaVik.ViewModel.StatusTab;
    using MellaVik.ViewModel.DiagnosticTab;

    /// <summary>
    /// Instance members read only static data or HelpIDDict, so one object can serve every mapper
    /// of a unit type.
    /// </summary>
    public abstract class PelreNexConf
    {
        /// <summary>
        /// Filled by each subclass constructor; keys are short type names from typeof(...).Name,
        /// without namespace, so GetHelpID must be given the same short name.
        /// </summary>
        protected Dictionary<string, int> HelpIDDict;
        /// <summary>
        /// Public and static, so the list is shared by every configuration;
        /// DefaultNormalRMSLineVoltageList hands out this same instance, and a change made through
        /// it is seen by all.
        /// </summary>
        public static List<int> NormalRMSLinevoltage = new List<int>() {210, 220, 230, 240, 250};

        /// <summary>
        /// Ordered by key from 0 to 15, one pair per index, so index 4 reads 20; GetCBusRampRateMap
        /// returns this same list.
        /// </summary>
        private static readonly List<KeyValuePair<int, int>> CBusRampRateMap = new List<KeyValuePair<int, int>>
                                             {
                                                 new KeyValuePair<int, int>(0, 0),
                                                 new KeyValuePair<int, int>(1, 4),
                                                 new KeyValuePair<int, int>(2, 8),
                                                 new KeyValuePair<int, int>(3, 12),
                                                 new KeyValuePair<int, int>(4, 20),
                                                 new KeyValuePair<int, int>(5, 30),
                                                 new KeyValuePair<int, int>(6, 40),
                                                 new KeyValuePair<int, int>(7, 60),
                                                 new KeyValuePair<int, int>(8, 90),
                                                 new KeyValuePair<int, int>(9, 120),
                                                 new KeyValuePair<int, int>(10, 180),
                                                 new KeyValuePair<int, int>(11, 300),
                                                 new KeyValuePair<int, int>(12, 420),
                                                 new KeyValuePair<int, int>(13, 600),
                                                 new KeyValuePair<int, int>(14, 900),
                                                 new KeyValuePair<int, int>(15, 1020)
                                             };

        /// <summary>
        /// The subclasses below return 3, 6 or 12, never more than GetMaxChannleNum.
        /// </summary>
        public abstract int GetChannleNum();
        // value used for max in the spin for num channels as well as initial size of lists
        public int GetMaxChannleNum()
        {
            // Fixed for every subclass, so a 3-channel unit still sees 12 here while GetChannleNum
            // gives 3.
            return 12;  //FULLCHANNELMAX from CBus.pas = 12
        }
        
        /// <summary>
        /// Uses the number as passed, so 1 gives "Channel 1" and 0 gives "Channel 0";
        /// GetDefaultGroupName builds "Group n" the same way.
        /// </summary>
        public string GetDefaultChannelName(int channelNo) { return "Channel " + channelNo; }
        public string GetDefaultGroupName(int channelNo) { return "Group " + channelNo; }
        public int DefaultDimmingCurve() { return (int)DimmingCurve.Linear11; }
        public int DefaultFanKickstartTime() { return 3; }

        /// <summary>
        /// 240 is one of the entries in NormalRMSLinevoltage, so the default matches an item of
        /// that list.
        /// </summary>
        public int DefaultNormalRMSLineVoltage() { return 240; }
        public int DefaultHalogenCleanDuration() { return 5; }

        public List<int> DefaultNormalRMSLineVoltageList() { return NormalRMSLinevoltage; }

        public int DefaultMaxPercent() { return 100; }
        public int DefaultDMXOffFadeTime() { return 2; }
        public int DefaultDMXDisableRampRate() { return 1; }

        /// <summary>
        /// Returns the shared static list, not a copy.
        /// </summary>
        public List<KeyValuePair<int, int>> GetCBusRampRateMap () { return CBusRampRateMap; }

        public int GetSceneNum() { return 128; }

        public int GetTagetLevelOffSetPoint() { return 128; }

        /// <summary>
        /// Virtual so a subclass can change these counts; none of the subclasses in this file does,
        /// so all three return 4 and 16.
        /// </summary>
        public virtual int GetLogicGroupNum() { return 4; }
        public virtual int GetLogicGroupAddrNum() { return 16; }  // there are 16 group addresses

        /// <summary>
        /// Returns -1 only when HelpIDDict is null; since every subclass in this file fills it in
        /// its constructor, a name missing from the table throws KeyNotFoundException instead.
        /// </summary>
        public int GetHelpID(string name)
        {
            if (HelpIDDict != null)
                return HelpIDDict[name];
            return -1;
        }
    }

    public class PelreNex12Conf : PelreNexConf
    {
        //privatized so we can't make this class outside of this file for more security 
        private PelreNex12Conf()
        {
            // Each tab view model maps to its own help topic number; a repeated type name would
            // make the initializer throw and fail creation of the static instance.
            HelpIDDict = new Dictionary<string, int>
                             {
                                { typeof(UnitIdentificationTabVM).Name, 7888 },
                                { typeof(ChannelsTabVM).Name, 7889 },
                                { typeof(CBusDisableTabVM).Name, 7915 },
                                { typeof(DMXTabVM).Name, 7916 },
                                { typeof(LogicTabVM).Name, 7917 },
                                { typeof(RecoveryTabVM).Name, 7918 },
                                { typeof(ScenesTabVM).Name, 7921 },
                                { typeof(SpecialScenesTabVM).Name, 7922 },
                                { typeof(CBusFadeTimesTabVM).Name, 7919 },
                                { typeof(ErrorReportingTabVM).Name, 7920 },
                                { typeof(CBusGlobalTabVM).Name, 7923 },
                                { typeof(StatusTabVM).Name, 7925 },
                                { typeof(DiagnosticTabVM).Name, 7924 },
                                { typeof(DimmingCurveDialogVM).Name, 9106 }
                             };
        }

        /// <summary>
        /// Returns the one instance built at type initialization; with the constructor private,
        /// this is the only way to get a PelreNex12Conf.
        /// </summary>
        public static PelreNexConf Ins()
        {
            return CBusConf12;
        }

        public override int GetChannleNum()
        {
            return 12;
        }

        /// <summary>
        /// Built once by the static initializer, which runs the private constructor and fills
        /// HelpIDDict before Ins can return it.
        /// </summary>
        private static readonly PelreNexConf CBusConf12 = new PelreNex12Conf();       
    }

    public class PelreNex3Conf : PelreNexConf
    {
        //privatized so we can't make this class outside of this file for more security 
        private PelreNex3Conf()
        {
            // Same view model keys as the 12-channel table, with this unit type's own help
            // numbers.
            HelpIDDict = new Dictionary<string, int>
                             {
                                { typeof(UnitIdentificationTabVM).Name, 8062 },
                                { typeof(ChannelsTabVM).Name, 8068 },
                                { typeof(CBusDisableTabVM).Name, 8069 },
                                { typeof(DMXTabVM).Name, 8070 },
                                { typeof(LogicTabVM).Name, 8071 },
                                { typeof(RecoveryTabVM).Name, 8072 },
                                { typeof(ScenesTabVM).Name, 8075 },
                                { typeof(SpecialScenesTabVM).Name, 8076 },
                                { typeof(CBusFadeTimesTabVM).Name, 8073 },
                                { typeof(ErrorReportingTabVM).Name, 8074 },
                                { typeof(CBusGlobalTabVM).Name, 8077 },
                                { typeof(StatusTabVM).Name, 8079 },
                                { typeof(DiagnosticTabVM).Name, 8078 },
                                { typeof(DimmingCurveDialogVM).Name, 9098 }
                             };
        }

        /// <summary>
        /// Returns the single shared 3-channel instance.
        /// </summary>
        public static PelreNexConf Ins()
        {
            return CBusConf3;
        }

        public override int GetChannleNum()
        {
            return 3;
        }

        private static readonly PelreNexConf CBusConf3 = new PelreNex3Conf();       
    }

    public class PelreNex6Conf : PelreNexConf
    {
        //privatized so we can't make this class outside of this file for more security 
        private PelreNex6Conf()
        {
            // Same keys as the other tables, with the 6-channel unit's help numbers.
            HelpIDDict = new Dictionary<string, int>
                             {
                                { typeof(UnitIdentificationTabVM).Name, 8080 },
                                { typeof(ChannelsTabVM).Name, 8085 },
                                { typeof(CBusDisableTabVM).Name, 8086 },
                                { typeof(DMXTabVM).Name, 8087 },
                                { typeof(LogicTabVM).Name, 8088 },
                                { typeof(RecoveryTabVM).Name, 8089 },
                                { typeof(ScenesTabVM).Name, 8092 },
                                { typeof(SpecialScenesTabVM).Name, 8093 },
                                { typeof(CBusFadeTimesTabVM).Name, 8090 },
                                { typeof(ErrorReportingTabVM).Name, 8091 },
                                { typeof(CBusGlobalTabVM).Name, 8094 },
                                { typeof(StatusTabVM).Name, 8096 },
                                { typeof(DiagnosticTabVM).Name, 8095 },
                                { typeof(DimmingCurveDialogVM).Name, 9104 }
                             };
        }

        /// <summary>
        /// Returns the single shared 6-channel instance.
        /// </summary>
        public static PelreNexConf Ins()
        {
            return CBusConf6;
        }

        public override int GetChannleNum()
        {
            return 6;
        }

        private static readonly PelreNexConf CBusConf6 = new PelreNex6Conf();       
    }

}
