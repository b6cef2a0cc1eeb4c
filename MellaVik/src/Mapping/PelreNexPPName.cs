/*
 * Gathers fixed name strings in one static class, so callers use a constant instead of retyping
 * the literal. Most constants are complete names, but ChannelName, SceneData, SceneName, LogicName
 * and LogicGA are composite format strings that must go through string.Format with an index first.
 * Several constants hold a value that differs from their own identifier, so a search for a stored
 * name has to use the value, not the identifier.
 */
namespace MellaVik.Mapping
{
    public static class PelreNexPPName
    {
        public const string AUX1 = "SceneDryContact1";
        public const string AUX2 = "SceneDryContact2";
        public const string AUX3 = "SceneDryContact3";
        /// <summary>
        /// Unlike AUX1 to AUX3, the value is SceneLoadShed; callers receive this string, not one
        /// derived from the identifier.
        /// </summary>
        public const string AUX4 = "SceneLoadShed";
		public const string CBusLoss = "SceneCBusLoss";
		public const string CBusLossFadeTime = "CBusLossFadeTime";
		public const string ChannelOutputGroups = "ChannelOutputGroups";
		public const string HalogenCleanChannelMask = "HalogenCleanChannelMask";
		public const string HalogenCleanActionSelector = "HalogenCleanActionSelector";
		public const string HalogenCleanDuration = "HalogenCleanDuration";
		public const string HalogenCleanTriggerGroup = "HalogenCleanTriggerGroup";
		/// <summary>
		/// The value drops the Clean part of the identifier, so the name produced is HalogenFadeOn.
		/// </summary>
		public const string HalogenCleanFadeOn = "HalogenFadeOn";
        public const string Application = "Application";
		public const string FanKickstartTime = "FanKickstartTime";
		public const string MinDimmingLevel = "MinDimmingLevel";
        public const string MaxDimmingLevel = "MaxDimmingLevel";
        public const string NominalLineVoltage = "NominalLineVoltage";
		public const string ChannelMaxLevelA = "ChannelMaxLevelA";
		public const string TurnOnThreshold = "TurnOnThreshold";
        public const string DimmingCurve = "DimmingCurve";
        public const string DimmingCurveAX = "DimmingCurveAX";
        public const string DimmingCurveAY = "DimmingCurveAY";
        public const string DimmingCurveBX = "DimmingCurveBX";
        public const string DimmingCurveBY = "DimmingCurveBY";
        /// <summary>
        /// Composite format: string.Format(ChannelName, 3) yields Channel3Name, with the index
        /// inserted as is and no padding.
        /// </summary>
        public const string ChannelName = "Channel{0}Name";
        public const string ChannelMask1 = "ChannelMask1";
        public const string ChannelMask2 = "ChannelMask2";
        public const string ChannelMask3 = "ChannelMask3";
        public const string ChannelMask4 = "ChannelMask4";
		/// <summary>
		/// The value is ChannelEnableGroup, which does not contain the DisableCBus part of the
		/// identifier.
		/// </summary>
		public const string EnableGroupForDisableCBus = "ChannelEnableGroup";
		public const string DMXSet1 = "DMXSet1";
        public const string DMXSet2 = "DMXSet2";
        public const string DMXSet3 = "DMXSet3";
        public const string DMXSet4 = "DMXSet4";
		public const string DMXEnableGroup = "DMXEnableGroup";
		public const string DMXEnableMask1Level = "DMXEnableMask1Level";
        public const string DMXEnableMask2Level = "DMXEnableMask2Level";
        public const string DMXEnableMask3Level = "DMXEnableMask3Level";
        public const string DMXEnableMask4Level = "DMXEnableMask4Level";
        public const string DMXChannelMapping = "DMXChannelMapping";
        public const string DMXOnFadeTime = "DMXOnFadeTime";
        public const string DMXChannelMask1 = "DMXChannelMask1";
        public const string DMXChannelMask2 = "DMXChannelMask2";
        public const string DMXChannelMask3 = "DMXChannelMask3";
        public const string DMXChannelMask4 = "DMXChannelMask4";
        public const string DMXDisableOperation = "DMXDisableOperation";
        public const string DMXDisableRampRate = "DMXDisableRampRate";
        public const string DMXOffFadeTime = "DMXOffFadeTime";
        public const string GlobalFadeTime = "GlobalFadeTime"; 
        public const string DMXFadeTime = "DMXFadeTime"; 
        public const string SceneUsed = "SceneUsed";
		public const string SceneHasName = "SceneHasName";
		public const string SceneNormal = "SceneNormal";
		public const string SceneUsesRampRate = "SceneUsesRampRate";
		public const string SceneCanFadeOff = "SceneCanFadeOff";
		public const string SceneCanTweak = "SceneCanTweak";
		/// <summary>
		/// The {0,3:000} item zero-pads the index to three digits, so string.Format(SceneData, 7)
		/// gives Scene007Data and 42 gives Scene042Data; an index above 999 yields more digits.
		/// </summary>
		public const string SceneData = "Scene{0,3:000}Data";
        /// <summary>
        /// Uses the same three-digit padding as SceneData, so index 7 gives Scene007Name.
        /// </summary>
        public const string SceneName = "Scene{0,3:000}Name";
        public const string ErrorMode = "ErrorMode";
        public const string ErrorRefreshTime = "ErrorRefreshTime";
        public const string EnableErrorGroup = "EnableErrorGroup";
        public const string TriggerErrorGroup = "TriggerErrorGroup";
        public const string TriggerErrorAcSel = "TriggerErrorAcSel";
        public const string TriggerErrorClearAcSel = "TriggerErrorClearAcSel";
        public const string ErrorReportDeviceID = "ErrorReportDeviceID";
        /// <summary>
        /// The Enable constants down to EnableLearnMode map to values without the Enable prefix,
        /// for example EnableClock gives ClockGenEnable.
        /// </summary>
        public const string EnableClock = "ClockGenEnable";
        public const string EnableBurden = "Burden";
        public const string EnableLocalToggle = "LocalToggleEnable";
        public const string EnableNetworkPriority = "NetworkPriority";
        public const string EnableLearnMode = "LearnMode";
		public const string LearnAnyApplication = "LearnAnyApplication";
		public const string LearnedFlag = "LearnedFlag";
		/// <summary>
		/// The {0,1:0} item writes the index with at least one digit, so 2 gives Logic2Name and 12
		/// gives Logic12Name.
		/// </summary>
		public const string LogicName = "Logic{0,1:0}Name";
		/// <summary>
		/// A literal 1 comes before the placeholder, so index 3 produces LogicGA13Associations
		/// rather than LogicGA3Associations.
		/// </summary>
		public const string LogicGA = "LogicGA1{0,1:0}Associations";
		public const string LogicFunction = "LogicFunction";
		public const string LogicGroupAddress = "GroupAddress";
		public const string LevelStoreEnable = "LevelStoreEnable";
		public const string SceneRecoveryDelays = "SceneRecoveryDelays";
		public const string LightLevel = "LightLevel";
		public const string LogicLevelStoreEnable = "LogicLevelStoreEnable";


    }
}
