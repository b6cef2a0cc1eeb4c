/*
 * Wraps the programmable-property attributes of an EDLT unit as typed properties, each looked up
 * by name through GetPPAttribute with a fixed fallback when the unit spec lacks it.
 * AfterLoadPPData turns the raw attributes into working models: a 64-entry static label table,
 * eight scenes decoded from a hex byte bucket, 21 widgets plus a page widget, and the group-picker
 * data sources. BeforeSavePPData reverses this by writing labels and scenes back into attributes
 * and normalising widget types. Scenes, Widgets and StaticLabels are shared by loading,
 * validation, label allocation and saving, and several members dereference objects that only
 * AfterLoadPPData creates. It also supplies CRC memory ranges, scene and corridor-link validation,
 * and the dynamic-icon upload.
 */
#region Imports

using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT;
using CBusLogicModel.EDLT.WidgetData.MRA;
using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace CBusLogicModel.Units.EDLT
{
    #region Classes

    /// <summary>
    /// The typed properties below add no storage of their own: they read and write PPAttribute
    /// objects held by the base unit, so a value only lasts if the attribute exists in the loaded
    /// unit spec.
    /// </summary>
    public class EDLTUnit : CBusBaseUnit
    {
        /// <summary>Values of EDLTScene.PriSecApplication.</summary>
        public static class ApplicationType
        {
            /// <summary>
            /// LoadScenes stores 0 here for a scene on the primary application, and SaveScenes
            /// writes a 0 in bit 0 of the scene flag byte for this value.
            /// </summary>
            public const int PrimaryApplication = 0;
        }

        #region Fields

        #region Private

        /// <summary>
        /// Source of the key and screen colour lists returned by QuickStatusColours and of the
        /// fallback MRA multiplexer and zone used by InitializeMRAGlobalValues.
        /// </summary>
        private readonly CommonConstants commonConstants = new CommonConstants();

        /// <summary>
        /// ScenesNameValue clears and refills this one instance on every read, so controls bound to
        /// it keep the same list object.
        /// </summary>
        private readonly BindingList<DataStore> scenenamevalue = new BindingList<DataStore>();

        /// <summary>
        /// Caches the formatted firmware string; an empty value means FirmwareVersionUnit has not
        /// yet produced a result and will query again.
        /// </summary>
        private string firmwareVersionUnit = string.Empty;

        /// <summary>
        /// Set to SetProgressHandler in SaveDlt just before it is handed to
        /// CGateCommunicatorFactory.SaveDltToUnit.
        /// </summary>
        private CGateCommunicatorFactory.LoadSaveProgressCallBack setProgressCallback;

        /// <summary>
        /// Holds the page widget built with index -1 in LoadWidgetsFromAttributes; it stays null
        /// until that method runs.
        /// </summary>
        private EDLTPageWidget pageWidget;

        #endregion Private

        #endregion Fields

        #region Properties

        #region Public

        /// <summary>
        /// Holds eight entries after LoadScenes, one per scene slot, including empty ones.
        /// </summary>
        public BindingList<EDLTScene> Scenes { get; set; }

        /// <summary>
        /// Holds 21 entries after LoadWidgetsFromAttributes, for widget numbers 1 to 21 at list
        /// indices 0 to 20.
        /// </summary>
        public BindingList<EDLTWidget> Widgets { get; set; }

        #endregion Public

        #region Private

        #endregion Private

        #endregion Properties

        #region Events

        public delegate void CustomPropertyChanging(bool bFinished = false);


        /// <summary>
        /// Raised with false before and true after GetStaticTextIndex writes a new label, and with
        /// the caller's flag from CustomerPropertyTrigger; it is only invoked when it has
        /// subscribers.
        /// </summary>
        public event WidgetBaseData.CustomPropertyChanging CustomPropertyChangingEvent;

        #endregion Events

        #region Constructors

        public EDLTUnit()
        {
            // Creates the empty scene, widget and label lists so code that iterates them before
            // loading sees empty collections rather than null.
            InitialiseValues();
        }

        public EDLTUnit(string projectName, string networkAddress, string unitAddress, string unitID,
              bool databaseUnit, CBusNetwork network, string unitCaption = null)
            : base(projectName, networkAddress, unitAddress, unitID, databaseUnit, network,
              unitCaption)
        {
            // Runs after the base constructor, so the lists exist but stay empty until
            // AfterLoadPPData fills them.
            InitialiseValues();
        }
        #endregion Constructors

        #region PPAttributeProperties

        #region Public

        // ==================== GlobalParameter ==================== //

        public int ActiveBacklightBrightness
        {
            get
            {
                // Each getter of this kind falls back to a literal default when the attribute is
                // missing, here 255.
                var attribute = GetPPAttribute("ActiveBacklightBrightness");
                return attribute != null ? attribute.ValueAsInt : 255;
            }
            set
            {
                // Each setter of this kind writes only when the attribute exists and the value
                // differs; with no attribute the assignment is dropped and the getter keeps
                // returning the default.
                var attribute = GetPPAttribute("ActiveBacklightBrightness");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 128 when the attribute is absent.
        /// </summary>
        public int ActiveIndicatorBrightness
        {
            get
            {
                var attribute = GetPPAttribute("ActiveIndicatorBrightness");
                return attribute != null ? attribute.ValueAsInt : 128;
            }
            set
            {
                var attribute = GetPPAttribute("ActiveIndicatorBrightness");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 30; EnableStandByPage reads and writes this same attribute.
        /// </summary>
        public int ActivityDuration
        {
            get
            {
                var attribute = GetPPAttribute("ActivityDuration");
                return attribute != null ? attribute.ValueAsInt : 30;
            }
            set
            {
                var attribute = GetPPAttribute("ActivityDuration");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }
        /// <summary>
        /// Created in AfterLoadPPData with 255 as its second number;
        /// EnableScreenBrightnessByFixedLevel tests its IsEnabled flag.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("BacklightActiveBrightnessControlGroup")]

        public PPAttributeDataSourceLogic BacklightActiveBrightnessControlGroup { get; set; }

        /// <summary>
        /// Built in AfterLoadPPData; its PropertyChanged handler re-raises
        /// IdleScreenBrightnessByFixedLevel.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("BacklightIdleBrightnessControlGroup")]

        public PPAttributeDataSourceLogic BacklightIdleBrightnessControlGroup { get; set; }

        /// <summary>
        /// Joins the ConfigVersionMajor and ConfigVersionMinor attributes as "major.minor", or
        /// gives an empty string when either is missing.
        /// </summary>
        public string ConfigVersion
        {
            get
            {
                var configMajorAttribute = GetPPAttribute("ConfigVersionMajor");
                var configMinorAttribute = GetPPAttribute("ConfigVersionMinor");
                var configVersion = configMajorAttribute != null && configMinorAttribute != null
                    ? string.Format("{0}.{1}", configMajorAttribute.ValueAsInt, configMinorAttribute.ValueAsInt)
                    : "";

                // For a network unit whose firmware string does not start with the stored version,
                // the first three firmware characters are written through the setter, but the
                // value computed above is still what this read returns. Example: attributes 1 and
                // 0 with firmware "1.2.5" give "1.0", store 1 and 2, and the next read gives
                // "1.2". An empty configVersion matches any firmware, so a missing attribute
                // causes no write.
                if (!DatabaseUnit && FirmwareVersionUnit.Length >= 3 && !FirmwareVersionUnit.StartsWith(configVersion))
                {
                    ConfigVersion = FirmwareVersionUnit.Substring(0, 3);
                }

                return configVersion;
            }

            set
            {
                // Splits on '.'; a part that fails int.TryParse becomes 0, so "2.x" stores 2 and
                // 0. Both attributes are written only when both exist, and there is no equality
                // check here.
                var strings = value.Split('.');
                var versionMajor = 0;
                var versionMinor = 0;

                if (strings.Length > 0)
                {
                    int.TryParse(strings[0], out versionMajor);
                }

                if (strings.Length > 1)
                {
                    int.TryParse(strings[1], out versionMinor);
                }

                var configMajorAttribute = GetPPAttribute("ConfigVersionMajor");
                var configMinorAttribute = GetPPAttribute("ConfigVersionMinor");

                if (configMajorAttribute != null && configMinorAttribute != null)
                {
                    configMajorAttribute.ValueAsInt = versionMajor;
                    configMinorAttribute.ValueAsInt = versionMinor;
                }
            }
        }

        /// <summary>
        /// Third of the three corridor-linking pickers built in AfterLoadPPData, shown as
        /// "&lt;Unused&gt;" at 255.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("CorridorLinkingCorridorGroup")]

        public PPAttributeDataSourceLogic CorridorLinkingCorridorGroup { get; set; }

        /// <summary>
        /// Falls back to 4140 when the attribute is absent.
        /// </summary>
        public int CorridorLinkingCorridorTime
        {
            get
            {
                var attribute = GetPPAttribute("CorridorLinkingCorridorTime");
                return attribute != null ? attribute.ValueAsInt : 4140;
            }
            set
            {
                var attribute = GetPPAttribute("CorridorLinkingCorridorTime");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Built in AfterLoadPPData with -1 and a "&lt;Disabled&gt;" entry; ValidateCorridorLinking
        /// reads its PPAttributeValue and treats 255 as no link group.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("CorridorLinkingLinkGroup")]

        public PPAttributeDataSourceLogic CorridorLinkingLinkGroup { get; set; }

        /// <summary>
        /// Built in AfterLoadPPData with 255 and an "&lt;Unused&gt;" entry, receiving the link and
        /// corridor attributes as its attribute list.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("CorridorLinkingOfficeGroup")]

        public PPAttributeDataSourceLogic CorridorLinkingOfficeGroup { get; set; }

        /// <summary>
        /// Falls back to 0 when the attribute is absent.
        /// </summary>
        public int DateFormat
        {
            get
            {
                var attribute = GetPPAttribute("DateFormat");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("DateFormat");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 3 when the attribute is absent.
        /// </summary>
        public int DebounceTime
        {
            get
            {
                var attribute = GetPPAttribute("DebounceTime");
                return attribute != null ? attribute.ValueAsInt : 3;
            }
            set
            {
                var attribute = GetPPAttribute("DebounceTime");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Reads and writes the attribute named "DeafultPage", falling back to 0.
        /// </summary>
        public int DefaultPage
        {
            get
            {
                var attribute = GetPPAttribute("DeafultPage");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("DeafultPage");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// True only when TimeoutPage is 2, the value StandByPageChange writes when set to 1.
        /// </summary>
        public bool DefaultPageEnabled
        {
            get { return TimeoutPage == 2; }
        }

        /// <summary>
        /// Requires TimeoutPage 0 or 1 and WakeOnKeyPress 1, which in turn means ProximityMode is
        /// 0.
        /// </summary>
        public bool IgnoreFirstKeyPressAvailable
        {
            get { return TimeoutPage < 2 && WakeOnKeyPress == 1; }
        }

        /// <summary>
        /// Inverse view of the EnableLevelStore attribute: 0 means disabled, and a missing
        /// attribute also reads as disabled. A stored value other than 0 or 1 makes both this and
        /// EnableLevelStore false.
        /// </summary>
        public bool DisableLevelStore
        {
            get
            {
                var attribute = GetPPAttribute("EnableLevelStore");
                return attribute == null || attribute.ValueAsInt == 0;
            }
            set
            {
                var attribute = GetPPAttribute("EnableLevelStore");

                if (attribute != null)
                {
                    if (value)
                    {
                        if (attribute.ValueAsInt != 0)
                        {
                            attribute.ValueAsInt = 0;
                            // Both names are raised because the two properties share one
                            // attribute, so controls bound to either one refresh.
                            NotifyPropertyChanged("EnableLevelStore");
                            NotifyPropertyChanged("DisableLevelStore");
                        }
                    }
                    else
                    {
                        if (attribute.ValueAsInt != 1)
                        {
                            attribute.ValueAsInt = 1;
                            NotifyPropertyChanged("EnableLevelStore");
                            NotifyPropertyChanged("DisableLevelStore");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the base group check first, then asks each scene to check its own groups and
        /// trigger; with Scenes still empty only the base check has an effect.
        /// </summary>
        public override void CheckIfGroupsExist()
        {
            base.CheckIfGroupsExist();
            foreach (var scene in Scenes)
            {
                scene.CheckGroupsAndTrigger();
            }
        }

        /// <summary>
        /// True only when a proximity group is chosen (value not 255) and ProximityLevels is
        /// non-empty, which in turn needs ProximityMode 3; a null group or list gives false.
        /// </summary>
        public bool EnableEditProximityLevel
        {
            get
            {
                if (ProximityGroup == null
                    || ProximityLevels == null)
                {
                    return false;
                }

                return ProximityGroup.PPAttributeValue != 255 && ProximityLevels.Count > 0;
            }
        }

        /// <summary>
        /// Falls back to 0 when the attribute is absent.
        /// </summary>
        public int EnableFanControlLevelWrap
        {
            get
            {
                var attribute = GetPPAttribute("EnableFanControlLevelWrap");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("EnableFanControlLevelWrap");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Groups of the enable-control application, or a new empty list when Network is null.
        /// </summary>
        public BindingList<CBusGroup> EnableGroups
        {
            get
            {
                return Network == null
                  ? new BindingList<CBusGroup>()
                  : Network.GetApplicationByAddress(CBusApplicationConstants.EnableControllAddress, true).Groups;
            }
        }

        /// <summary>
        /// True when the control-group picker exists and its IsEnabled flag is false; null before
        /// AfterLoadPPData, so false then.
        /// </summary>
        public bool EnableIndicatorBrightnessByFixedLevel
        {
            get
            {
                return IndicatorActiveBrightnessControlGroup != null && !IndicatorActiveBrightnessControlGroup.IsEnabled;
            }
        }

        /// <summary>
        /// Same test as above applied to the off-colour control group.
        /// </summary>
        public bool EnableIndicatorOffColourByFixedColour
        {
            get
            {
                return IndicatorOffColourControlGroup != null && !IndicatorOffColourControlGroup.IsEnabled;
            }
        }

        /// <summary>
        /// Same test applied to the on-colour control group.
        /// </summary>
        public bool EnableIndicatorOnColourByFixedColour
        {
            get
            {
                return IndicatorOnColourControlGroup != null && !IndicatorOnColourControlGroup.IsEnabled;
            }
        }

        /// <summary>
        /// True only when the attribute holds 1; setting it writes 1 or 0 and raises both this name
        /// and DisableLevelStore, but only when the stored value actually changes.
        /// </summary>
        public bool EnableLevelStore
        {
            get
            {
                var attribute = GetPPAttribute("EnableLevelStore");
                return attribute != null && attribute.ValueAsInt == 1;
            }
            set
            {
                var attribute = GetPPAttribute("EnableLevelStore");

                if (attribute != null)
                {
                    if (value)
                    {
                        if (attribute.ValueAsInt != 1)
                        {
                            attribute.ValueAsInt = 1;
                            NotifyPropertyChanged("EnableLevelStore");
                            NotifyPropertyChanged("DisableLevelStore");
                        }
                    }
                    else
                    {
                        if (attribute.ValueAsInt != 0)
                        {
                            attribute.ValueAsInt = 0;
                            NotifyPropertyChanged("EnableLevelStore");
                            NotifyPropertyChanged("DisableLevelStore");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when either the user-key or the page-key nightlight flag is 1.
        /// </summary>
        public bool EnableNightlightColour
        {
            get { return EnableNightlightUserKey == 1 || EnableNightlightPageKey == 1; }
        }

        /// <summary>
        /// Raises its own change notification after a real write, which EnableNightlightColour
        /// bindings can observe.
        /// </summary>
        public int EnableNightlightPageKey
        {
            get
            {
                var attribute = GetPPAttribute("EnableNightlightPageKey");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("EnableNightlightPageKey");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                    NotifyPropertyChanged("EnableNightlightPageKey");
                }
            }
        }

        /// <summary>
        /// Same pattern as EnableNightlightPageKey, for the user-key flag.
        /// </summary>
        public int EnableNightlightUserKey
        {
            get
            {
                var attribute = GetPPAttribute("EnableNightlightUserKey");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("EnableNightlightUserKey");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                    NotifyPropertyChanged("EnableNightlightUserKey");
                }
            }
        }

        /// <summary>
        /// True when the proximity group picker exists and its value is not 255; unlike
        /// EnableEditProximityLevel it ignores the mode.
        /// </summary>
        public bool EnableProximityLevel
        {
            get { return ProximityGroup == null ? false : !(ProximityGroup.PPAttributeValue == 255); }
        }

        /// <summary>
        /// True when the active backlight picker exists but is not enabled; refreshed through
        /// BacklightActiveBrightnessControlGroup_PropertyChanged.
        /// </summary>
        public bool EnableScreenBrightnessByFixedLevel
        {
            get
            {
                return BacklightActiveBrightnessControlGroup != null && !BacklightActiveBrightnessControlGroup.IsEnabled;
            }
        }

        /// <summary>
        /// Exposes the ActivityDuration attribute as an on/off flag. Any positive value is stored
        /// as 3 and anything else as 0, but the change test compares the raw request with the
        /// stored value, so storing 3 when asked for 1 still writes and notifies. Example: stored
        /// 3, set 1 gives 3 again with a notification; stored 30, set 30 writes nothing.
        /// </summary>
        public int EnableStandByPage
        {
            get
            {
                var attribute = GetPPAttribute("ActivityDuration");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("ActivityDuration");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    if (value > 0)
                    {
                        attribute.ValueAsInt = 3;
                        NotifyPropertyChanged("EnableStandByPage");
                    }
                    else
                    {
                        attribute.ValueAsInt = 0;
                        NotifyPropertyChanged("EnableStandByPage");
                    }
                }
            }
        }

        /// <summary>
        /// Reads and writes the attribute named "EnableTimerFlash", falling back to 1.
        /// </summary>
        public int EnableTimeFlash
        {
            get
            {
                var attribute = GetPPAttribute("EnableTimerFlash");
                return attribute != null ? attribute.ValueAsInt : 1;
            }
            set
            {
                var attribute = GetPPAttribute("EnableTimerFlash");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Computed on first read and cached; a database unit reports "n/a".
        /// </summary>
        public string FirmwareVersionUnit
        {
            get
            {
                if (firmwareVersionUnit.Length < 1)
                {
                    if (DatabaseUnit)
                    {
                        firmwareVersionUnit = "n/a";
                    }
                    else
                    {
                        firmwareVersionUnit = "";
                        // A network unit queries GetParameterFromCGate and reformats only a
                        // three-part answer, stripping leading zeros from the first two parts and
                        // keeping the third as is. Example: "01.02.05" becomes "1.2.05", and
                        // "00.10.3" becomes "0.10.3". Any other shape leaves the cache empty, so
                        // the next read queries again.
                        var versionStrings = GetParameterFromCGate("FirmwareVersion", true).Split('.');
                        if (versionStrings.Count() == 3)
                        {
                            var strToRemoveLeadingZeros = versionStrings[0].TrimStart('0');
                            versionStrings[0] = string.IsNullOrWhiteSpace(strToRemoveLeadingZeros) ? "0" : strToRemoveLeadingZeros;
                            strToRemoveLeadingZeros = versionStrings[1].TrimStart('0');
                            versionStrings[1] = string.IsNullOrWhiteSpace(strToRemoveLeadingZeros) ? "0" : strToRemoveLeadingZeros;
                            foreach (var t in versionStrings)
                            {
                                firmwareVersionUnit += t + ".";
                            }
                            // Drops the trailing dot left by the join loop above.
                            firmwareVersionUnit = firmwareVersionUnit.Remove(firmwareVersionUnit.Length - 1);
                        }
                    }
                }

                return firmwareVersionUnit;
            }
        }

        /// <summary>
        /// Falls back to 10 when the attribute is absent.
        /// </summary>
        public int IdleBacklightBrightness
        {
            get
            {
                var attribute = GetPPAttribute("IdleBacklightBrightness");
                return attribute != null ? attribute.ValueAsInt : 10;
            }
            set
            {
                var attribute = GetPPAttribute("IdleBacklightBrightness");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 10 when the attribute is absent.
        /// </summary>
        public int IdleIndicatorBrightness
        {
            get
            {
                var attribute = GetPPAttribute("IdleIndicatorBrightness");
                return attribute != null ? attribute.ValueAsInt : 10;
            }
            set
            {
                var attribute = GetPPAttribute("IdleIndicatorBrightness");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Refreshed through IndicatorIdleBrightnessControlGroupPropertyChanged when the picker
        /// changes.
        /// </summary>
        public bool IdleIndicatorBrightnessByFixedLevel
        {
            get
            {
                return IndicatorIdleBrightnessControlGroup != null && !IndicatorIdleBrightnessControlGroup.IsEnabled;
            }
        }

        /// <summary>
        /// Refreshed through BacklightIdleBrightnessControlGroupPropertyChanged.
        /// </summary>
        public bool IdleScreenBrightnessByFixedLevel
        {
            get
            {
                return BacklightIdleBrightnessControlGroup != null && !BacklightIdleBrightnessControlGroup.IsEnabled;
            }
        }

        /// <summary>
        /// Falls back to 0; IgnoreFirstKeyPressAvailable decides whether it applies.
        /// </summary>
        public int IgnoreFirstKeyPress
        {
            get
            {
                var attribute = GetPPAttribute("IgnoreFirstKeyPress");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("IgnoreFirstKeyPress");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Built in AfterLoadPPData with the flag true and 255; its handler re-raises
        /// EnableIndicatorBrightnessByFixedLevel.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("IndicatorActiveBrightnessControlGroup")]

        public PPAttributeDataSourceLogic IndicatorActiveBrightnessControlGroup { get; set; }

        /// <summary>
        /// Built in AfterLoadPPData; its handler re-raises IdleIndicatorBrightnessByFixedLevel.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("IndicatorIdleBrightnessControlGroup")]

        public PPAttributeDataSourceLogic IndicatorIdleBrightnessControlGroup { get; set; }

        /// <summary>
        /// Falls back to 0 when the attribute is absent.
        /// </summary>
        public int IndicatorOffColour
        {
            get
            {
                var attribute = GetPPAttribute("IndicatorOffColour");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("IndicatorOffColour");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Built in AfterLoadPPData over the primary application's groups; no change handler is
        /// attached to it.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("IndicatorOffColourControlGroup")]

        public PPAttributeDataSourceLogic IndicatorOffColourControlGroup { get; set; }

        /// <summary>
        /// Falls back to 6 when the attribute is absent.
        /// </summary>
        public int IndicatorOnColour
        {
            get
            {
                var attribute = GetPPAttribute("IndicatorOnColour");
                return attribute != null ? attribute.ValueAsInt : 6;
            }
            set
            {
                var attribute = GetPPAttribute("IndicatorOnColour");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Built in AfterLoadPPData like the off-colour picker, without a change handler.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("IndicatorOnColourControlGroup")]

        public PPAttributeDataSourceLogic IndicatorOnColourControlGroup { get; set; }

        /// <summary>
        /// Falls back to 0; AfterLoadPPData resets a stored 1 to 0 on every load.
        /// </summary>
        public int InvertDisplay
        {
            get
            {
                var attribute = GetPPAttribute("InvertDisplay");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("InvertDisplay");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Lists groups of the enable-control application rather than the primary application, with
        /// "&lt;Disabled&gt;" at -1.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("KeySetsEnableGroup")]

        public PPAttributeDataSourceLogic KeySetsEnableGroup { get; set; }

        /// <summary>
        /// Falls back to 0 when the attribute is absent.
        /// </summary>
        public int LCDBackground
        {
            get
            {
                var attribute = GetPPAttribute("LCDBackground");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("LCDBackground");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 0 when the attribute is absent.
        /// </summary>
        public int LCDForeground
        {
            get
            {
                var attribute = GetPPAttribute("LCDForeground");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("LCDForeground");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 0 when the attribute is absent.
        /// </summary>
        public int LabelAlignment
        {
            get
            {
                var attribute = GetPPAttribute("LabelAlignment");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("LabelAlignment");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Shares the FontStyle attribute with LargeStatusText as a two-way choice: 2 means large
        /// status text and any other stored value reads as large label text. Setting true stores 1
        /// and setting false stores 2, and no change notification is raised for either property.
        /// </summary>
        public bool LargeLabeltext
        {
            get
            {
                var attribute = GetPPAttribute("FontStyle");
                return attribute != null && !(attribute.ValueAsInt == 2);
            }
            set
            {
                var attribute = GetPPAttribute("FontStyle");

                if (attribute != null)
                {
                    if (value)
                    {
                        if (attribute.ValueAsInt != 1)
                        {
                            attribute.ValueAsInt = 1;
                        }
                    }
                    else
                    {
                        if (attribute.ValueAsInt != 2)
                        {
                            attribute.ValueAsInt = 2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when FontStyle is 2; setting false stores 1, which flips LargeLabeltext to
        /// true.
        /// </summary>
        public bool LargeStatusText
        {
            get
            {
                var attribute = GetPPAttribute("FontStyle");
                return attribute != null && attribute.ValueAsInt == 2;
            }
            set
            {
                var attribute = GetPPAttribute("FontStyle");

                if (attribute != null)
                {
                    if (value)
                    {
                        if (attribute.ValueAsInt != 2)
                        {
                            attribute.ValueAsInt = 2;
                        }
                    }
                    else
                    {
                        if (attribute.ValueAsInt != 1)
                        {
                            attribute.ValueAsInt = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to 16 when the attribute is absent.
        /// </summary>
        public int LongPressTime
        {
            get
            {
                var attribute = GetPPAttribute("LongPressTime");
                return attribute != null ? attribute.ValueAsInt : 16;
            }
            set
            {
                var attribute = GetPPAttribute("LongPressTime");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// True when any widget's data is MRAData; OfType skips widgets whose data is null.
        /// </summary>
        public bool MRAEnabled
        {
            get { return Widgets != null && Widgets.Select(widget => widget.WidgetData).OfType<MRAData>().Any(); }
        }

        /// <summary>
        /// Unit-wide value copied from the first MRA widget by InitializeMRAGlobalValues and pushed
        /// to every MRA widget by SetMRAWidgetGlobalValues before saving.
        /// </summary>
        public int MRAMultiplexer { get; set; }

        /// <summary>
        /// Same flow as MRAMultiplexer, for the zone.
        /// </summary>
        public int MRAZone { get; set; }

        /// <summary>
        /// Reads the NavWidgetType attribute. A stored value above 1 is reset to 0 through the
        /// setter, which also raises the notification, and the attribute is read again afterwards,
        /// so a stored 3 comes back as 0.
        /// </summary>
        public int MultiPage
        {
            get
            {
                var attribute = GetPPAttribute("NavWidgetType");
                if (attribute != null && attribute.ValueAsInt > 1)
                {
                    MultiPage = 0;
                }

                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("NavWidgetType");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                    NotifyPropertyChanged("MultiPage");
                }
            }
        }

        /// <summary>
        /// Falls back to 255 and raises its own notification after a real write.
        /// </summary>
        public int NavWidgetVariant
        {
            get
            {
                var attribute = GetPPAttribute("NavWidgetVariant");
                return attribute != null ? attribute.ValueAsInt : 255;
            }
            set
            {
                var attribute = GetPPAttribute("NavWidgetVariant");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                    NotifyPropertyChanged("NavWidgetVariant");
                }
            }
        }

        /// <summary>
        /// Falls back to 1 when the attribute is absent.
        /// </summary>
        public int NavigationIndicatorColour
        {
            get
            {
                var attribute = GetPPAttribute("NavigationIndicatorColour");
                return attribute != null ? attribute.ValueAsInt : 1;
            }
            set
            {
                var attribute = GetPPAttribute("NavigationIndicatorColour");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 1; offered only when EnableNightlightColour is true.
        /// </summary>
        public int NightlightColour
        {
            get
            {
                var attribute = GetPPAttribute("NightlightColour");
                return attribute != null ? attribute.ValueAsInt : 1;
            }
            set
            {
                var attribute = GetPPAttribute("NightlightColour");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Any exception during the lookup, such as a null Network or a primary-application source
        /// not yet built, yields a new empty list instead.
        /// </summary>
        public BindingList<CBusGroup> PrimaryApplicationGroups
        {
            get
            {
                try
                {
                    return Network.GetApplicationByAddress(PrimaryApplication.PPAttributeValue, true).Groups;
                }
                catch
                {
                    return new BindingList<CBusGroup>();
                }
            }
        }

        [UnitStatusAttributeMappingAsObject("ProximityGroup")]

        public PPAttributeDataSourceLogic ProximityGroup { get; set; }

        /// <summary>
        /// True for ProximityMode 2 or 3.
        /// </summary>
        public bool ProximityGroupEventEnabled
        {
            get { return ProximityMode > 1; }
        }

        /// <summary>
        /// Falls back to 255 when the attribute is absent.
        /// </summary>
        public int ProximityLevel
        {
            get
            {
                var attribute = GetPPAttribute("ProximityLevel");
                return attribute != null ? attribute.ValueAsInt : 255;
            }
            set
            {
                var attribute = GetPPAttribute("ProximityLevel");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Only in trigger mode (3) are these the levels of the trigger-application group whose
        /// address is the proximity group's value. Every other mode, and any exception such as a
        /// null ProximityGroup, gives a new empty list.
        /// </summary>
        public BindingList<CBusLevel> ProximityLevels
        {
            get
            {
                try
                {
                    if (ProximityModeIsTrigger)
                    {
                        return Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress, true).GetGroupByAddress(ProximityGroup.PPAttributeValue, true).Levels;
                    }

                    return new BindingList<CBusLevel>();
                }
                catch
                {
                    return new BindingList<CBusLevel>();
                }
            }
        }

        /// <summary>
        /// Falls back to 1. The derived properties read 0 as wake on key press, 2 as group mode and
        /// 3 as trigger mode.
        /// </summary>
        public int ProximityMode
        {
            get
            {
                var attribute = GetPPAttribute("ProximityMode");
                return attribute != null ? attribute.ValueAsInt : 1;
            }
            set
            {
                var attribute = GetPPAttribute("ProximityMode");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                    NotifyPropertyChanged("ProximityMode");
                }
            }
        }

        public bool ProximityModeIsGroup
        {
            get { return ProximityMode == 2; }
        }

        public bool ProximityModeIsTrigger
        {
            get { return ProximityMode == 3; }
        }

        /// <summary>
        /// Falls back to 2; the choices come from QuickStatusColours.
        /// </summary>
        public int QuickStatusColour1
        {
            get
            {
                var attribute = GetPPAttribute("QuickStatusColour1");
                return attribute != null ? attribute.ValueAsInt : 2;
            }
            set
            {
                var attribute = GetPPAttribute("QuickStatusColour1");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 7 when the attribute is absent.
        /// </summary>
        public int QuickStatusColour2
        {
            get
            {
                var attribute = GetPPAttribute("QuickStatusColour2");
                return attribute != null ? attribute.ValueAsInt : 7;
            }
            set
            {
                var attribute = GetPPAttribute("QuickStatusColour2");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 3 when the attribute is absent.
        /// </summary>
        public int QuickStatusColour3
        {
            get
            {
                var attribute = GetPPAttribute("QuickStatusColour3");
                return attribute != null ? attribute.ValueAsInt : 3;
            }
            set
            {
                var attribute = GetPPAttribute("QuickStatusColour3");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Modes above 1 offer the screen colour list and modes 0 and 1 the key colour list; the
        /// QuickStatusMode setter raises this name so the choices reload.
        /// </summary>
        public List<DataStore> QuickStatusColours
        {
            get
            {
                if (QuickStatusMode > 1)
                {
                    return commonConstants.ScreenColours;
                }

                return commonConstants.KeyColours;
            }
        }

        /// <summary>
        /// Any nonzero mode reads as enabled. Setting true stores 1, so an existing mode 2 is
        /// replaced by 1; setting false stores 0.
        /// </summary>
        public bool QuickStatusEnabled
        {
            get { return !(QuickStatusMode == 0); }
            set
            {
                if (value)
                {
                    QuickStatusMode = 1;
                }
                else
                {
                    QuickStatusMode = 0;
                }
            }
        }

        /// <summary>
        /// Built in AfterLoadPPData with the flag true and -1 over the primary application's
        /// groups.
        /// </summary>
        [UnitStatusAttributeMappingAsObject("QuickStatusGroup")]

        public PPAttributeDataSourceLogic QuickStatusGroup { get; set; }

        /// <summary>
        /// Falls back to 85 when the attribute is absent.
        /// </summary>
        public int QuickStatusLevel1
        {
            get
            {
                var attribute = GetPPAttribute("QuickStatusLevel1");
                return attribute != null ? attribute.ValueAsInt : 85;
            }
            set
            {
                var attribute = GetPPAttribute("QuickStatusLevel1");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 170 when the attribute is absent.
        /// </summary>
        public int QuickStatusLevel2
        {
            get
            {
                var attribute = GetPPAttribute("QuickStatusLevel2");
                return attribute != null ? attribute.ValueAsInt : 170;
            }
            set
            {
                var attribute = GetPPAttribute("QuickStatusLevel2");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 0; a real write notifies QuickStatusColours, not this property's own name.
        /// </summary>
        public int QuickStatusMode
        {
            get
            {
                var attribute = GetPPAttribute("QuickStatusMode");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("QuickStatusMode");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                    NotifyPropertyChanged("QuickStatusColours");
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read as pairs of a one-based caption and a zero-based scene index. A
        /// NameIndex outside the label table, such as 255, leaves the caption as just the number,
        /// e.g. "3 - " with value 2. List events are suspended during the rebuild; SaveScenes calls
        /// ResetBindings afterwards to push one refresh.
        /// </summary>
        public BindingList<DataStore> ScenesNameValue
        {
            get
            {
                scenenamevalue.RaiseListChangedEvents = false;
                scenenamevalue.Clear();

                for (var i = 0; i < Scenes.Count; i++)
                {
                    var name = string.Concat(i + 1, " - ");
                    if (Scenes[i].NameIndex >= StaticLabels.Count)
                    {
                        name += string.Empty;
                    }
                    else
                    {
                        name += StaticLabels[Scenes[i].NameIndex].Name;
                    }

                    scenenamevalue.Add(new DataStore(name, i));
                }
                scenenamevalue.RaiseListChangedEvents = true;
                return scenenamevalue;
            }
        }

        /// <summary>
        /// Counts scenes that hold at least one item; a null list gives 0.
        /// </summary>
        public int ScenesStorageUsed
        {
            get { return Scenes == null ? 0 : Scenes.Count(scene => scene.Items.Count > 0); }
        }

        /// <summary>
        /// Counts only the three bytes per scene item, not the five-byte scene headers, with
        /// integer division. Example: scenes with 10 and 5 items use 45 bytes, and 4500 / 191 gives
        /// 23.
        /// </summary>
        public int ScenesStorageUsedPercent
        {
            get
            {
                if (Scenes == null)
                {
                    return 0;
                }

                var bytesUsed = Scenes.Sum(scene => 3 * scene.Items.Count);
                return 100 * bytesUsed / 191;
            }
        }

        /// <summary>
        /// Returns 0 only when MultiPage is 1 and 1 for any other value.
        /// </summary>
        public int SinglePage
        {
            get
            {
                if (MultiPage == 1)
                {
                    return 0;
                }

                return 1;
            }
        }

        /// <summary>
        /// 1 only when TimeoutPage is 1. Setting 1 stores TimeoutPage 1 and any other value stores
        /// 2, so this setter can never store 0.
        /// </summary>
        public int StandByNoPageChange
        {
            get
            {
                var timeout = TimeoutPage;
                if (timeout == 1)
                {
                    return 1;
                }

                return 0;
            }
            set
            {
                if (value == 1)
                {
                    TimeoutPage = 1;
                }
                else
                {
                    TimeoutPage = 2;
                }
            }
        }

        /// <summary>
        /// Complement of StandByNoPageChange: reads 1 whenever TimeoutPage is not 1. Setting 1
        /// stores 2 and anything else stores 1.
        /// </summary>
        public int StandByPageChange
        {
            get
            {
                if (StandByNoPageChange != 1)
                {
                    return 1;
                }

                return 0;
            }
            set
            {
                if (value == 1)
                {
                    TimeoutPage = 2;
                }
                else
                {
                    TimeoutPage = 1;
                }
            }
        }

        /// <summary>
        /// 64 entries after AfterLoadPPData, where each entry's value equals its index and its
        /// StaticTextString attribute number.
        /// </summary>
        public BindingList<DataStore> StaticLabels { get; set; }

        /// <summary>
        /// Sorted list built by PopulateStaticTextSuggest from the labels, the fixed strings and a
        /// blank entry valued 255.
        /// </summary>
        public BindingList<DataStore> StaticTextSuggest { get; set; }

        /// <summary>
        /// Falls back to 3. A request below 3 is stored as 3, but the change test uses the request,
        /// so setting 1 when 3 is stored rewrites 3.
        /// </summary>
        public int StatusRequestInterval
        {
            get
            {
                var attribute = GetPPAttribute("StatusRequestInterval");
                return attribute != null ? attribute.ValueAsInt : 3;
            }
            set
            {
                var attribute = GetPPAttribute("StatusRequestInterval");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value < 3 ? 3 : value;
                }
            }
        }

        public int TestStaticText { get; set; }

        /// <summary>
        /// Falls back to 0 when the attribute is absent.
        /// </summary>
        public int TimeDateLeadingZero
        {
            get
            {
                var attribute = GetPPAttribute("TimeDateLeadingZero");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("TimeDateLeadingZero");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 3 when the attribute is absent.
        /// </summary>
        public int TimeFormat
        {
            get
            {
                var attribute = GetPPAttribute("TimeFormat");
                return attribute != null ? attribute.ValueAsInt : 3;
            }
            set
            {
                var attribute = GetPPAttribute("TimeFormat");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 2 and notifies on change; DefaultPageEnabled, IgnoreFirstKeyPressAvailable
        /// and both StandBy properties derive from it.
        /// </summary>
        public int TimeoutPage
        {
            get
            {
                var attribute = GetPPAttribute("TimeoutPage");
                return attribute != null ? attribute.ValueAsInt : 2;
            }
            set
            {
                var attribute = GetPPAttribute("TimeoutPage");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                    NotifyPropertyChanged("TimeoutPage");
                }
            }
        }

        /// <summary>
        /// Falls back to 0 when the attribute is absent.
        /// </summary>
        public int ToolsPageLocked
        {
            get
            {
                var attribute = GetPPAttribute("ToolsPageLocked");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("ToolsPageLocked");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Groups of the trigger application, or a new empty list when Network or the application
        /// is null.
        /// </summary>
        public BindingList<CBusGroup> TriggerGroups
        {
            get
            {
                if (Network == null)
                {
                    return new BindingList<CBusGroup>();
                }

                var application = Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress, true);
                return application == null ? new BindingList<CBusGroup>() : application.Groups;
            }
        }

        /// <summary>
        /// Falls back to 0 and raises its own notification after a real write.
        /// </summary>
        public int UseBigIcon
        {
            get
            {
                var attribute = GetPPAttribute("UseBigIcon");
                return attribute != null ? attribute.ValueAsInt : 0;
            }
            set
            {
                var attribute = GetPPAttribute("UseBigIcon");

                if (attribute != null && attribute.ValueAsInt != value)
                {
                    attribute.ValueAsInt = value;
                    NotifyPropertyChanged("UseBigIcon");
                }
            }
        }

        /// <summary>
        /// Maps ProximityMode 0 to 0 and every other mode to 1. Setting 1 stores mode 1 and any
        /// other value stores 0, so with mode 3 stored, setting 1 replaces trigger mode with 1.
        /// </summary>
        public int WakeByProximityMode
        {
            get
            {
                return ProximityMode == 0 ? 0 : 1;
            }
            set
            {
                ProximityMode = value == 1 ? 1 : 0;
            }
        }

        /// <summary>
        /// Mirror of WakeByProximityMode: 1 only when ProximityMode is 0. Setting 1 stores mode 0
        /// and any other value stores mode 1.
        /// </summary>
        public int WakeOnKeyPress
        {
            get
            {

                return ProximityMode == 0 ? 1 : 0;
            }
            set
            {
                ProximityMode = value == 1 ? 0 : 1;
            }
        }

        #endregion Public

        #region Private

        /// <summary>
        /// Used by GetUsedStaticText and SaveDlt, both of which dereference it, so they need
        /// LoadWidgetsFromAttributes to have run first.
        /// </summary>
        public EDLTPageWidget PageWidget
        {
            get
            {
                return pageWidget;
            }

            set
            {
                pageWidget = value;
            }
        }
        #endregion Private

        #endregion PPAttributeProperties

        #region Methods

        #region Public


        /// <summary>
        /// Turns freshly loaded attributes into the working model. The order matters: placeholders
        /// are normalised first, then labels, scenes and widgets are built, then the pickers that
        /// read the primary application, and the MRA values and group checks run last, once widgets
        /// and scenes exist.
        /// </summary>
        public override void AfterLoadPPData()
        {
            base.AfterLoadPPData();

            var applcationAttribute = GetPPAttribute("PrimaryApplication");

            // A stored 255 for the primary application is replaced by the lighting application
            // address before any picker below reads it.
            if (applcationAttribute != null && applcationAttribute.ValueAsInt == 255)
            {
                applcationAttribute.ValueAsInt = CBusApplicationConstants.LightingAddress;
            }

            var invertAttribute = GetPPAttribute("InvertDisplay");

            // A stored 1 for InvertDisplay is reset to 0 on every load.
            if (invertAttribute != null && invertAttribute.ValueAsInt == 1)
            {
                invertAttribute.ValueAsInt = 0;
            }

            var configMajorAttribute = GetPPAttribute("ConfigVersionMajor");

            // Unset version bytes of 255 become 1.0, which the ConfigVersion getter then compares
            // against the firmware.
            if (configMajorAttribute != null && configMajorAttribute.ValueAsInt == 255)
            {
                configMajorAttribute.ValueAsInt = 1;
            }

            var configMinorAttribute = GetPPAttribute("ConfigVersionMinor");

            if (configMinorAttribute != null && configMinorAttribute.ValueAsInt == 255)
            {
                configMinorAttribute.ValueAsInt = 0;
            }

            // This lookup uses the same true flag as the other application lookups; its return
            // value is not kept.
            Network.GetApplicationByAddress(GetPPAttribute("PrimaryApplication").ValueAsInt, true);
            StaticLabels.RaiseListChangedEvents = false;

            StaticLabels.Clear();

            // Reads StaticTextString0 to StaticTextString63 with no null check, so each of the 64
            // attributes has to exist or a NullReferenceException is thrown; each entry's value is
            // its index.
            for (var x = 0; x < 64; x++)
            {
                StaticLabels.Add(new DataStore(
                  GetPPAttribute("StaticTextString" + x.ToString(CultureInfo.InvariantCulture)).ValueAsUtf8String, x));
            }
            StaticLabels.RaiseListChangedEvents = true;
            // Runs after the label table is filled because the suggestion list is built from
            // StaticLabels.
            PopulateStaticTextSuggest();

            LoadScenes();

            // Widgets are built before InitializeMRAGlobalValues, which reads their data.
            LoadWidgetsFromAttributes();

            // The three corridor-linking pickers all pass the link-group attribute as their second
            // attribute, and each receives the other two corridor attributes in its list. The link
            // picker uses -1 with "<Disabled>", while office and corridor use 255 with "<Unused>".
            CorridorLinkingLinkGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("CorridorLinkingLinkGroup"), GetPPAttribute("CorridorLinkingLinkGroup"), false,
              -1,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups", "<Disabled>", new List<PPAttribute> { GetPPAttribute("CorridorLinkingOfficeGroup"), GetPPAttribute("CorridorLinkingCorridorGroup") }));

            CorridorLinkingOfficeGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("CorridorLinkingOfficeGroup"), GetPPAttribute("CorridorLinkingLinkGroup"), false,
              255,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups", "<Unused>", new List<PPAttribute> { GetPPAttribute("CorridorLinkingLinkGroup"), GetPPAttribute("CorridorLinkingCorridorGroup") }));

            CorridorLinkingCorridorGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("CorridorLinkingCorridorGroup"), GetPPAttribute("CorridorLinkingLinkGroup"), false,
              255,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups", "<Unused>", new List<PPAttribute> { GetPPAttribute("CorridorLinkingLinkGroup"), GetPPAttribute("CorridorLinkingOfficeGroup") }));

            KeySetsEnableGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("KeySetsEnableGroup"), GetPPAttribute("KeySetsEnableGroup"), false, -1,
              new BindingListCBusObject<DataStore>(Network.GetApplicationByAddress(CBusApplicationConstants.EnableControllAddress, true), "Groups", "<Disabled>"));
            // Besides the primary application, this picker receives the ProximityMode attribute,
            // the number 3 and the trigger application address, so its choices can depend on the
            // proximity mode.
            ProximityGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("ProximityGroup"), GetPPAttribute("ProximityGroup"), false, -1, new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                GetPPAttribute("ProximityMode"), 3, CBusApplicationConstants.TriggerControllAddress, "Groups", "<Unused>"));
            // These pickers pass true and 255; the ByFixedLevel and ByFixedColour properties read
            // their IsEnabled flags.
            IndicatorOnColourControlGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("IndicatorOnColourControlGroup"), GetPPAttribute("IndicatorOnColourControlGroup"), true, 255,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups"));
            IndicatorOffColourControlGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("IndicatorOffColourControlGroup"), GetPPAttribute("IndicatorOffColourControlGroup"), true, 255,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups"));
            IndicatorIdleBrightnessControlGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("IndicatorIdleBrightnessControlGroup"), GetPPAttribute("IndicatorIdleBrightnessControlGroup"), true, 255,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups"));
            BacklightIdleBrightnessControlGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("BacklightIdleBrightnessControlGroup"), GetPPAttribute("BacklightIdleBrightnessControlGroup"), true,
              255,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups"));
            IndicatorActiveBrightnessControlGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("IndicatorActiveBrightnessControlGroup"), GetPPAttribute("IndicatorActiveBrightnessControlGroup"), true,
              255,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups"));
            BacklightActiveBrightnessControlGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("BacklightActiveBrightnessControlGroup"), GetPPAttribute("BacklightActiveBrightnessControlGroup"), true,
              255,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups"));

            QuickStatusGroup = new PPAttributeDataSourceLogic(Network, GetPPAttribute("QuickStatusGroup"), GetPPAttribute("QuickStatusGroup"), true, -1,
              new BindingListCBusObject<DataStore>(Network, "Applications", GetPPAttribute("PrimaryApplication"),
                "Groups"));
            // Re-raises the derived ByFixedLevel property names when a picker changes; the
            // handlers are attached on each call to this method.
            BacklightActiveBrightnessControlGroup.PropertyChanged +=
                            BacklightActiveBrightnessControlGroup_PropertyChanged;
            BacklightIdleBrightnessControlGroup.PropertyChanged +=
              BacklightIdleBrightnessControlGroupPropertyChanged;
            IndicatorIdleBrightnessControlGroup.PropertyChanged +=
              IndicatorIdleBrightnessControlGroupPropertyChanged;
            IndicatorActiveBrightnessControlGroup.PropertyChanged +=
              IndicatorActiveBrightnessControlGroupPropertyChanged;
            // Lets ProximityLevels refresh when the chosen group changes in trigger mode.
            ProximityGroup.PropertyChanged += ProximityGroupPropertyChanged;

            InitializeMRAGlobalValues();
            CheckIfGroupsExist();
            // Clears the static PPAttribute.bInitialiseMode flag as the final step, after every
            // attribute write above.
            PPAttribute.bInitialiseMode = false;
        }

        /// <summary>
        /// Rebuilds the page widget (index -1) and widgets 1 to 21 from the attributes. Unused
        /// slots are shown as Blank, and the first Unused slot at widget number 6 or above ends the
        /// list, so it and every later widget are forced to Blank. Example: widgets 1 to 8 used and
        /// 9 unused gives 9 to 21 all Blank, while an unused widget 3 just becomes Blank and the
        /// scan goes on.
        /// </summary>
        public void LoadWidgetsFromAttributes()
        {
            Widgets.RaiseListChangedEvents = false;

            try
            {
                Widgets.Clear();
                var exitLoop = false;

                PageWidget = new EDLTPageWidget(this, -1, PPAttributes);
                PageWidget.WidgetData = new WidgetData.PageWidgetData(PageWidget, "Page", PPAttributes);
                for (var x = 1; x < 22; x++)
                {
                    var widget = new EDLTWidget(this, x, PPAttributes);

                    if (exitLoop)
                    {
                        widget.WidgetType = WidgetTypes.Blank;
                    }
                    else
                    {
                        if (widget.WidgetType == WidgetTypes.Unused)
                        {
                            widget.WidgetType = WidgetTypes.Blank;

                            // Widget number 6 sits at list index 5, the same lower bound
                            // BeforeSavePPData uses when it places its Unused terminator.
                            if (x >= 6)
                            {
                                exitLoop = true;
                            }

                        }
                    }

                    Widgets.Add(widget);
                }
            }
            finally
            {
                // List events come back on even if a constructor throws, so the bound list is not
                // left silent.
                Widgets.RaiseListChangedEvents = true;
            }
        }


        /// <summary>
        /// Get all groups used by this unit's key functions.
        /// </summary>
        public override List<CBusGroup> GetKeyFunctionGroups()
        {
            // Collects one group per widget whose data reports one and keeps duplicates; each
            // widget's WidgetData is dereferenced directly here.
            var groups = new List<CBusGroup>();

            foreach (var widget in Widgets)
            {
                var group = widget.WidgetData.GetGroup();
                if (group != null)
                {
                    groups.Add(group);
                }
            }

            return groups;
        }

        /// <summary>
        /// Returns parallel lists of list positions and captions for widgets with a restore-level
        /// tag. In single-page mode (MultiPage 0) only the first ten widgets are examined. Captions
        /// number widgets as position minus 4, so position 5 is shown as "Widget 1".
        /// </summary>
        public KeyValuePair<List<int>, List<string>> GetRestoreLevelGroups()
        {
            var widgetTags = new List<string>();
            var platformLocations = new List<int>();
            var i = 0;
            foreach (var widget in Widgets)
            {
                if (MultiPage == 0 && i > 9)
                {
                    break;
                }

                var widgetTag = widget.RestoreLevelAppGroupString;
                if (widgetTag.Length > 0)
                {
                    widgetTags.Add("Widget " + (i - 4) + " - " + widget.RestoreLevelAppGroupString);
                    platformLocations.Add(i);
                }

                i++;
            }

            return new KeyValuePair<List<int>, List<string>>(platformLocations, widgetTags);
        }

        /// <summary>
        /// Returns the label index for a text, adding the text to the table when it is new. Blank
        /// or whitespace text maps to 255, and an exact ordinal match returns the first matching
        /// entry's index. A null argument throws at Trim.
        /// </summary>
        public int GetStaticTextIndex(string strStaticText)
        {
            if (strStaticText.Trim().Length == 0)
            {
                return 255;
            }

            foreach (var item in StaticLabels)
            {
                if (item.Name.Equals(strStaticText, StringComparison.Ordinal))
                {
                    return item.ValueAsInt;
                }
            }

            // The used set covers scene names, the page widget and every widget, so only indices
            // outside it can be reused.
            var usedStaticText = GetUsedStaticText();

            if (usedStaticText.Count > 63)
            {
                throw new Exception("Static Text Table is full");
            }

            // Scans from 63 downward; HashSet.Add returns true only for an index not already in
            // the set, so the highest free index is taken. Example: with 63 and 62 in use, the
            // text is stored at 61 and 61 is returned.
            for (var i = 63; i > -1; i--)
            {
                var success = usedStaticText.Add(i);

                if (success)
                {
                    if (CustomPropertyChangingEvent != null) CustomPropertyChangingEvent(false);


                    // Suspends list events on both lists while the label is written, and
                    // SaveStaticText(true) stores it to the attribute and rebuilds the
                    // suggestions.
                    StaticTextSuggest.RaiseListChangedEvents = false;
                    StaticLabels.RaiseListChangedEvents = false;
                    StaticLabels[i].Name = strStaticText;
                    SaveStaticText(true);
                    StaticLabels.RaiseListChangedEvents = true;
                    StaticTextSuggest.RaiseListChangedEvents = true;

                    if (CustomPropertyChangingEvent != null) CustomPropertyChangingEvent(true);

                    return i;
                }
            }

            throw new Exception("Problem adding Static Text");
        }

        /// <summary>
        /// The result can include 255 when a scene has no label. PageWidget must already exist,
        /// while widgets without data are skipped.
        /// </summary>
        public HashSet<int> GetUsedStaticText()
        {
            var usedStaticText = new HashSet<int>();

            foreach (var scene in Scenes)
            {
                usedStaticText.Add(scene.NameIndex);
            }

            usedStaticText.UnionWith(PageWidget.WidgetData.GetUsedStaticText());

            foreach (var widget in Widgets)
            {
                if (widget.WidgetData == null)
                {
                    continue;
                }

                usedStaticText.UnionWith(widget.WidgetData.GetUsedStaticText());
            }

            return usedStaticText;
        }

        /// <summary>
        /// Replaces all four lists with new empty instances; the constructors call it before any
        /// attribute has been loaded.
        /// </summary>
        public void InitialiseValues()
        {
            Scenes = new BindingList<EDLTScene>();
            Widgets = new BindingList<EDLTWidget>();
            StaticLabels = new BindingList<DataStore>();
            StaticTextSuggest = new BindingList<DataStore>();

            StaticLabels.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Copies the multiplexer and zone from the first MRA widget found and returns at once;
        /// with no MRA widget, the first entries of the CommonConstants lists are used instead.
        /// </summary>
        public void InitializeMRAGlobalValues()
        {
            foreach (var mra in Widgets.Select(widget => widget.WidgetData).OfType<MRAData>())
            {
                MRAMultiplexer = mra.Multiplexer;
                MRAZone = mra.Zone;
                return;
            }

            MRAMultiplexer = commonConstants.MRAMultiplexer[0].ValueAsInt;
            MRAZone = commonConstants.MRAZone[0].ValueAsInt;
        }

        /// <summary>
        /// Validates all configurations for this unit.
        /// </summary>
        public bool IsValid(ref List<string> validationErrorMessages)
        {
            // Both checks run before the results are combined, so messages from each are added
            // even when the first fails.
            var groups = GetKeyFunctionGroups();
            var corridorLinkingValid = ValidateCorridorLinking(groups, ref validationErrorMessages);
            var scenerioValid = ValidateScenes(ref validationErrorMessages);
            return corridorLinkingValid &&
                    scenerioValid;
        }

        /// <summary>
        /// Decodes the SceneBucket hex byte list into eight scenes. Each scene starts at the offset
        /// in its SceneNStartAddress attribute with five header bytes (flags, item count, trigger
        /// group, action selector, name index), followed by three bytes per item (flags with ramp
        /// rate, group, level). A start offset of 255 or more adds the scene as constructed, with
        /// no bytes read.
        /// </summary>
        public void LoadScenes()
        {
            Scenes.RaiseListChangedEvents = false;
            Scenes.Clear();

            var sceneCountAttribute = GetPPAttribute("SceneCount");

            if (sceneCountAttribute != null)
            {
                Convert.ToInt32(sceneCountAttribute.Value, 16);
            }

            var sceneBucketAttribute = GetPPAttribute("SceneBucket");

            for (var x = 0; x < 8; x++)
            {
                var scene = new EDLTScene(this, x);
                var startAddress = GetPPAttribute("Scene" + (x + 1) + "StartAddress").ValueAsInt;

                if (startAddress < 255)
                {
                    // Each bucket entry is a hex string converted with base 16, and startAddress
                    // advances by one per byte read.
                    var primSecApp = Convert.ToInt32(sceneBucketAttribute[startAddress++], 16);
                    var application = Applications[scene.PriSecApplication];

                    // A flag byte of 255 marks an empty slot, which becomes an editable
                    // primary-application scene with no items and 255 for trigger, selector and
                    // name.
                    if (primSecApp == 255)
                    {
                        scene.PriSecApplication = 0;
                        scene.CanEdit = true;
                        scene.Items.Clear();
                        scene.TriggerGroup = 255;
                        scene.ActionSelector = 255;
                        scene.NameIndex = 255;
                        Scenes.Add(scene);
                        continue;
                    }

                    // Bit 0 selects the secondary application, but it falls back to primary when
                    // SecondaryApplication is 255. Bit 1 is CanEdit. Example: flag byte 0x3 with a
                    // secondary application set gives secondary and editable.
                    scene.PriSecApplication = primSecApp % 2;

                    if ((scene.PriSecApplication == 1 &&
                        GetPPAttribute("SecondaryApplication").ValueAsInt == 255) ||
                        scene.PriSecApplication > 1)
                    {
                        scene.PriSecApplication = 0;
                    }

                    scene.CanEdit = ((primSecApp >> 1) % 2) == 1;
                    var items = Convert.ToInt32(sceneBucketAttribute[startAddress++], 16);

                    scene.TriggerGroup = Convert.ToInt32(sceneBucketAttribute[startAddress++], 16);
                    // The trigger group and action level are looked up on the trigger application;
                    // only their numbers are kept on the scene.
                    var group = Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress, true).GetGroupByAddress(scene.TriggerGroup, true);

                    var actionSelector = Convert.ToInt32(sceneBucketAttribute[startAddress++], 16);
                    var level = group.GetLevelByAddress(actionSelector, true);
                    scene.ActionSelector = actionSelector;

                    scene.NameIndex = Convert.ToInt32(sceneBucketAttribute[startAddress++], 16);

                    for (var i = 0; i < items; i++)
                    {
                        var sceneItem = new EDLTSceneItem();
                        var appRampRate = Convert.ToInt32(sceneBucketAttribute[startAddress++], 16);

                        // The low four bits are the ramp rate and bit 4 is CanEdit. Example: 0x13
                        // gives ramp rate 3, editable.
                        sceneItem.RampRate = appRampRate % 16;
                        sceneItem.CanEdit = ((appRampRate >> 4) % 2) == 1;
                        // Each item's group comes from the primary or secondary application,
                        // according to the scene's PriSecApplication.
                        var app = Network.GetApplicationByAddress(scene.PriSecApplication == 0 ? GetPPAttribute("PrimaryApplication").ValueAsInt : GetPPAttribute("SecondaryApplication").ValueAsInt, true);
                        sceneItem.Group = app.GetGroupByAddress(Convert.ToInt32(sceneBucketAttribute[startAddress++], 16), true);
                        sceneItem.Level = Convert.ToInt32(sceneBucketAttribute[startAddress++], 16);
                        scene.Items.Add(sceneItem);
                    }
                }

                Scenes.Add(scene);
            }
            Scenes.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// Builds the suggestion list as a sorted union of a blank entry valued 255, the 64 labels
        /// and the fixed strings. Ordering and duplicate removal follow DataStore's comparison, and
        /// the single ResetBindings at the end replaces per-item change events.
        /// </summary>
        public void PopulateStaticTextSuggest()
        {
            var staticText = new SortedSet<DataStore> {new DataStore(string.Empty, 255)};

            staticText.UnionWith(StaticLabels);
            staticText.UnionWith(FixedStrings.StaticTextStrings);

            StaticTextSuggest.RaiseListChangedEvents = false;
            StaticTextSuggest.Clear();

            foreach (var item in staticText)
            {
                StaticTextSuggest.Add(item);
            }

            StaticTextSuggest.RaiseListChangedEvents = true;

            StaticTextSuggest.ResetBindings();
        }

        /// <summary>
        /// Gathers dynamic icons from the widgets, only the first ten in single-page mode, plus the
        /// page widget in multi-page mode. Only when at least one icon exists is an upload started,
        /// optionally after blocking the calling thread for nine seconds. Progress arrives through
        /// SetProgressHandler, and the method returns true on both paths.
        /// </summary>
        public override bool SaveDlt(bool waitBeforeStart)
        {
            LoadSaveProgress.Offset = 0;
            LoadSaveProgress.Gain = 1;
            LoadSaveProgress.Progress = 0;

            var dynamicIcons = new HashSet<TagDLT>();
            var i = 0;

            foreach (var widget in Widgets)
            {
                if (MultiPage == 0 && i > 9)
                {
                    break;
                }

                if (widget.WidgetData != null)
                {
                    dynamicIcons.UnionWith(widget.WidgetData.GetDynamicIcons());
                }

                i++;
            }

            if (MultiPage == 1)
            {
                dynamicIcons.UnionWith(PageWidget.WidgetData.GetDynamicIcons());
            }

            if (dynamicIcons.Count > 0)
            {
                if (waitBeforeStart)
                {
                    Thread.Sleep(9000);
                }
                setProgressCallback = SetProgressHandler;
                CGateCommunicatorFactory.SaveDltToUnit(GetFullPath(), dynamicIcons, setProgressCallback);
            }
            else
            {
                LoadSaveProgress.OnlyStepOne = false;
            }

            return true;
        }

        /// <summary>
        /// Writes SceneCount, the eight start offsets and the SceneBucket, all as lowercase "0x"
        /// hex strings separated by spaces. Offsets come from GetSceneStartAddress, so a slot index
        /// beyond the scene list is written as 0xff, which LoadScenes reads as an empty slot.
        /// </summary>
        public void SaveScenes(bool notify = true)
        {
            SetPPAttibuteValue("SceneCount", "0x" + Scenes.Count.ToString("X").ToLower(), true);

            for (var x = 0; x < 8; x++)
            {
                SetPPAttibuteValue("Scene" + (x + 1).ToString(CultureInfo.InvariantCulture) + "StartAddress", "0x" + GetSceneStartAddress(x).ToString("X").ToLower(), true);
            }

            var sceneBuffer = string.Empty;

            foreach (var scene in Scenes)
            {
                // Flag byte is CanEdit in bit 1 and the secondary application in bit 0, the
                // inverse of LoadScenes; an editable secondary scene gives "0x3".
                sceneBuffer += "0x" + ((((scene.CanEdit ? 1 : 0) << 1)) + (scene.PriSecApplication == 0 ? 0 : 1)).ToString("X").ToLower() + " ";
                sceneBuffer += "0x" + scene.Items.Count.ToString("X").ToLower() + " ";
                sceneBuffer += "0x" + scene.TriggerGroup.ToString("X").ToLower() + " ";
                // An ActionSelector of -1 is changed to 0 on the scene object itself, not just in
                // the output.
                if (scene.ActionSelector == -1)
                {
                    scene.ActionSelector = 0;
                }
                sceneBuffer += "0x" + scene.ActionSelector.ToString("X").ToLower() + " ";
                sceneBuffer += "0x" + scene.NameIndex.ToString("X").ToLower() + " ";

                foreach (var sceneItem in scene.Items)
                {
                    // Item flag byte puts CanEdit in bit 4 above a four-bit ramp rate, so an
                    // editable item with ramp 5 gives "0x15".
                    sceneBuffer += "0x" + ((((sceneItem.CanEdit ? 1 : 0) << 4) + sceneItem.RampRate)).ToString("X").ToLower() + " ";
                    sceneBuffer += "0x" + sceneItem.Group.AddressAsInt.ToString("X").ToLower() + " ";
                    sceneBuffer += "0x" + sceneItem.Level.ToString("X").ToLower() + " ";
                }
            }

            // The end offset is the last scene's start plus its five-byte header and three bytes
            // per item.
            var address = 0;

            if (Scenes.Count > 0)
            {
                address = GetSceneStartAddress(Scenes.Count - 1);
                address += 5 + (3 * Scenes[Scenes.Count - 1].Items.Count);
            }

            // Pads with "0xff" up to offset 230 and then adds one last entry, giving 232 entries
            // whenever the data ends at or before 231. Example: eight empty scenes end at 40, so
            // 191 padding entries follow, plus the final one.
            for (var x = address; x < 231; x++)
            {
                sceneBuffer += "0xff ";
            }

            sceneBuffer += "0xff";
            SetPPAttibuteValue("SceneBucket", sceneBuffer, true);

            if (notify)
            {
                NotifyPropertyChanged("ScenesNameValue");
                ScenesNameValue.ResetBindings();
            }
        }

        /// <summary>
        /// Copies labels back to their StaticTextString attributes, writing only those that differ
        /// and skipping missing attributes; bRefresh also rebuilds the suggestion list.
        /// </summary>
        public void SaveStaticText(bool bRefresh = true)
        {
            for (var i = 0; i < StaticLabels.Count; i++)
            {
                var attr = GetPPAttribute("StaticTextString" + i.ToString(CultureInfo.InvariantCulture));

                if (attr != null)
                {
                    var attrValue = attr.ValueAsUtf8String;

                    if (!attrValue.Equals(StaticLabels[i].Name))
                    {
                        attr.ValueAsUtf8String = StaticLabels[i].Name;
                    }
                }
            }

            if (bRefresh)
            {
                PopulateStaticTextSuggest();
            }
        }

        /// <summary>
        /// Pushes the unit-wide MRA zone and multiplexer into every MRA widget, so all of them
        /// share one setting when saved.
        /// </summary>
        public void SetMRAWidgetGlobalValues()
        {
            foreach (var mra in Widgets.Select(widget => widget.WidgetData).OfType<MRAData>())
            {
                mra.Zone = MRAZone;
                mra.Multiplexer = MRAMultiplexer;
            }
        }

        /// <summary>
        /// Checks scenes in pairs and collects four kinds of problem into one message. Missing name
        /// or trigger only counts for scenes holding items, and a negative ActionSelector counts as
        /// missing. Duplicates need equal values other than 255, with trigger duplicates requiring
        /// both group and selector to match. Example: two scenes using trigger group 5 with
        /// selector 1 set triggerDuplicated.
        /// </summary>
        public bool ValidateScenes(ref List<string> validationErrorMessages)
        {
            var triggerDuplicated = false;
            var nameDuplicated = false;
            var triggerMissing = false;
            var nameMissing = false;

            var validationMessage = string.Empty;
            for (var x = 0; x < Scenes.Count; x++)
            {
                var scene = Scenes[x];

                // Once both missing flags are set, the remaining scenes are skipped entirely, so
                // they are also not compared for duplicates.
                if (nameMissing && triggerMissing)
                {
                    continue;
                }

                if (scene.Items.Count > 0)
                {
                    if (scene.NameIndex == 255)
                    {
                        nameMissing = true;
                    }

                    if (scene.TriggerGroup == 255 || scene.ActionSelector < 0)
                    {
                        triggerMissing = true;
                    }
                }

                for (var y = x + 1; y < Scenes.Count; y++)
                {
                    var sceneCompare = Scenes[y];

                    if (scene.NameIndex != 255 && scene.NameIndex == sceneCompare.NameIndex)
                    {
                        nameDuplicated = true;
                    }

                    if (scene.TriggerGroup != 255 &&
                            scene.TriggerGroup == sceneCompare.TriggerGroup && scene.ActionSelector != 255 && scene.ActionSelector == sceneCompare.ActionSelector)
                    {
                        triggerDuplicated = true;
                    }
                }
            }

            if (triggerDuplicated || nameDuplicated || triggerMissing || nameMissing)
            {
                validationMessage += "The following problems were detected with the scene configurations: ";
            }

            if (triggerDuplicated)
            {
                validationMessage +=
                    "\n\nMultiple scenes have been assigned with identical Trigger Group and Action Selector combinations."
                    ;
            }

            if (triggerMissing)
            {
                validationMessage +=
                    "\n\nOne or more scenes have been populated with items but have not been assigned a Trigger Group and/or Action Selector.";
            }

            if (nameMissing)
            {
                validationMessage +=
                    "\n\nOne or more scenes have been populated with items but have not been assigned a scene label.";
            }

            if (nameDuplicated)
            {
                validationMessage += "\n\nMultiple scenes have been assigned identical scene labels.";
            }

            // A single combined message is added for all scene problems, and false is returned
            // only when something was found.
            if (validationMessage.Length > 0)
            {
                validationErrorMessages.Add(validationMessage);
                return false;
            }

            return true;
        }

        #endregion Public

        #region Protected

        /// <summary>
        /// When level store is disabled, the Widget6RestoreLevel to Widget21RestoreLevel attributes
        /// that exist are added to the parameters sent to the network. Names already present keep
        /// their existing values.
        /// </summary>
        protected override void AddMandatoryPpParamsForSavingToNetwork(Dictionary<string, string> ppSetNWParas)
        {
            base.AddMandatoryPpParamsForSavingToNetwork(ppSetNWParas);
            if (DisableLevelStore)
            {
                for (var i = 6; i < 22; i++)
                {
                    var name = $"Widget{i}RestoreLevel";
                    var attribute = GetPPAttribute(name);
                    if (attribute != null && !ppSetNWParas.ContainsKey(attribute.Name))
                    {
                        ppSetNWParas.Add(attribute.Name, attribute.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Prepares attributes for saving. A database unit saved to the network first takes its
        /// config version from the firmware, then the combined Application value, labels and scenes
        /// are written, and widget types are normalised before each widget applies its forced
        /// values.
        /// </summary>
        protected override void BeforeSavePPData(bool saveDb, bool saveNw)
        {
            base.BeforeSavePPData(saveDb, saveNw);
            if (DatabaseUnit)
            {
                if (saveNw)
                {
                    var configVersion = "";
                    var versionStrings = GetParameterFromCGate("FirmwareVersion", false).Split('.');
                    if (versionStrings.Count() == 3)
                    {
                        // Replace removes every '0' character from the first two parts, not only
                        // leading ones. Example: "01.02.07" becomes "1.2.07", and its first three
                        // characters "1.2" become the config version.
                        versionStrings[0] = versionStrings[0].Replace("0", "");
                        versionStrings[1] = versionStrings[1].Replace("0", "");
                        foreach (var versionString in versionStrings)
                        {
                            configVersion += versionString + ".";
                        }
                        configVersion = configVersion.Remove(configVersion.Length - 1);
                    }
                    if (configVersion.Length >= 3)
                    {
                        ConfigVersion = configVersion.Substring(0, 3);
                    }
                }
            }

            var application = GetPPAttribute("Application");

            if (application != null)
            {
                // Stores the primary and secondary application values joined by a space; both
                // attributes are dereferenced without a null check.
                application.Value = GetPPAttribute("PrimaryApplication").Value + " " + GetPPAttribute("SecondaryApplication").Value;
            }

            // Both run with notifications off, so no binding refresh happens in the middle of
            // saving.
            SaveStaticText(false);
            SaveScenes(false);

            Widgets.RaiseListChangedEvents = false;
            SetMRAWidgetGlobalValues();

            // Scans back from the last widget to list index 5 (widget 6) for the last widget whose
            // type is above 0 and not Unused. If none is found, x ends at 4.
            var x = Widgets.Count - 1;

            for (; x >= 5; x--)
            {
                if (Widgets[x].WidgetType > 0 && Widgets[x].WidgetType != WidgetTypes.Unused)
                {
                    break;
                }
            }

            // The widget right after the last meaningful one is marked Unused as an end marker.
            // Example: with the last meaningful widget at index 9, index 10 becomes Unused, and
            // any Unused widgets at indices 5 to 8 become Blank below.
            if (x + 1 < Widgets.Count)
            {
                Widgets[x + 1].WidgetType = WidgetTypes.Unused;
            }

            for (var y = 5; y < x; y++)
            {
                if (Widgets[y].WidgetType == WidgetTypes.Unused)
                {
                    Widgets[y].WidgetType = WidgetTypes.Blank;
                }
            }

            // Every widget's WidgetData is dereferenced here, so each widget must have data by
            // this point.
            foreach (var widget in Widgets)
            {
                widget.WidgetData.SetForcedValues();
            }

            Widgets.RaiseListChangedEvents = true;
        }

        protected override void CreateUnitLogic()
        {
            UnitLogic = new EDLTUnitLogic(this);
        }

        /// <summary>
        /// Maps each CRC parameter to the parameter tag it covers; OverallCRC has no entry in this
        /// map.
        /// </summary>
        protected override Dictionary<string, string> GetMappingCRCByteToParameterTag()
        {
            var tagMapping = new Dictionary<string, string>
                       {
                           {"GlobalParameterCRC", "GlobalParameter"},
                           {"WidgetsCRC", "Widgets"},
                           {"StaticTextCRC", "StaticText"},
                           {"ScenesCheckSum", "Scene"}
                       };

            return tagMapping;
        }

        /// <summary>
        /// Each length is the range size minus one, so the last byte is start plus length.
        /// GlobalParameterCRC covers 16 to 255, WidgetsCRC 256 to 4095, StaticTextCRC 4096 to 8191
        /// and ScenesCheckSum 8192 to 9215, and OverallCRC spans 16 to 9215 across all four. An
        /// unknown name returns false with -1 in both outputs.
        /// </summary>
        protected override bool GetMemoryRangeForCRCParameter(string crcParameterName, out int startAddress, out int length)
        {
            var memoryRangeFilled = true;

            switch (crcParameterName)
            {
                case "OverallCRC":
                    startAddress = 16;
                    length = 9200 - 1;
                    break;
                case "GlobalParameterCRC":
                    startAddress = 16;
                    length = 240 - 1;
                    break;
                case "WidgetsCRC":
                    startAddress = 256;
                    length = 3840 - 1;
                    break;
                case "StaticTextCRC":
                    startAddress = 4096;
                    length = 4096 - 1;
                    break;
                case "ScenesCheckSum":
                    startAddress = 8192;
                    length = 1024 - 1;
                    break;
                default:
                    startAddress = -1;
                    length = -1;
                    memoryRangeFilled = false;
                    break;
            }

            return memoryRangeFilled;
        }

        protected override string UnitSpecFileName()
        {
            // Names the unit spec file loaded for this unit, since WantToLoadUnitSpec returns
            // true.
            return "keygl5.xml";
        }

        protected override bool WantToLoadUnitSpec()
        {
            return true;
        }

        protected override bool WantToUseCRCCheckInNetworkLoading()
        {
            return true;
        }

        #endregion Protected

        #region Private

        /// <summary>
        /// Attached in AfterLoadPPData to BacklightActiveBrightnessControlGroup.
        /// </summary>
        private void BacklightActiveBrightnessControlGroup_PropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEvent)
        {
            NotifyPropertyChanged("EnableScreenBrightnessByFixedLevel");
        }

        private void BacklightIdleBrightnessControlGroupPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEvent)
        {
            NotifyPropertyChanged("IdleScreenBrightnessByFixedLevel");
        }

        /// <summary>
        /// A scene's offset in the bucket is the sum over earlier scenes of five header bytes plus
        /// three per item. Example: with item counts 2 and 0, scene 2 starts at 11 + 5 = 16. An
        /// index outside the list gives 255, the value LoadScenes treats as an empty slot.
        /// </summary>
        private int GetSceneStartAddress(int sceneIndex)
        {
            if (sceneIndex >= 0 & sceneIndex < Scenes.Count)
            {
                var address = 0;
                for (var index = 0; index < sceneIndex; index++)
                {
                    address += 5;
                    address += 3 * Scenes[index].Items.Count;
                }

                return address;
            }

            return 255;
        }

        private void IndicatorActiveBrightnessControlGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("EnableIndicatorBrightnessByFixedLevel");
        }

        private void IndicatorIdleBrightnessControlGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("IdleIndicatorBrightnessByFixedLevel");
        }

        /// <summary>
        /// Refreshes the level list only in trigger mode, the only mode in which ProximityLevels
        /// returns real levels.
        /// </summary>
        private void ProximityGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ProximityModeIsTrigger)
            {
                NotifyPropertyChanged("ProximityLevels");
            }
        }

        /// <summary>
        /// Passed to SaveDltToUnit; it copies each progress report into LoadSaveProgress.
        /// </summary>
        private void SetProgressHandler(int currentProgress, int targetProgress)
        {
            LoadSaveProgress.Progress = currentProgress;
            LoadSaveProgress.UpToProgress = targetProgress;
        }

        /// <summary>
        /// <para>Validates the configured corridor linking link group against the key function groups.</para>
        /// <para>Returns false if it finds a group used both in a key function and in corridor linking.</para>
        /// </summary>
        /// <param name="groups">List of groups used by key functions.</param>
        /// <returns>True if the groups being used are valid.</returns>
        private bool ValidateCorridorLinking(IEnumerable<CBusGroup> groups, ref List<string> validationErrorMessages)
        {
            // Dereferences CorridorLinkingLinkGroup, so it needs AfterLoadPPData to have run; a
            // link value of 255 skips the check.
            var valid = true;
            var corridorLinkingLinkGroup = CorridorLinkingLinkGroup.PPAttributeValue;

            if (corridorLinkingLinkGroup != 255)
            {
                // A key-function group clashes only when both its address and its application
                // match the link group on the primary application; the message names the first
                // clashing group.
                var duplicateGroups = groups.Where(g => g.AddressAsInt == corridorLinkingLinkGroup &&
                    g.Application.AddressAsInt == PrimaryApplication.PPAttributeValue);

                if (duplicateGroups.Any())
                {
                    valid = false;
                    validationErrorMessages.Add(
                        string.Format(
                        "The selected Corridor Link Group \"{0}\" is also being used in at least one key function. " +
                        "To resolve this error, either change the Corridor Link Group or remove it's associated key functions.",
                        duplicateGroups.ElementAt(0)));
                }
            }

            return valid;
        }
        #endregion Private
        /// <summary>
        /// Raises CustomPropertyChangingEvent with the caller's flag when it has subscribers, like
        /// the before-and-after calls in GetStaticTextIndex.
        /// </summary>
        public void CustomerPropertyTrigger(bool p0)
        {
            if (CustomPropertyChangingEvent != null) CustomPropertyChangingEvent(p0);
        }
        #endregion Methods
    }

    #endregion Classes
}
