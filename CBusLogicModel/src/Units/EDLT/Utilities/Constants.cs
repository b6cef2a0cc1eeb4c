/*
 * Shared lookup tables for the EDLT unit code: help topic ids for each dialog and widget, global
 * help ids, the parameter names held in ExcludeParametersForReset, and the fixed static text
 * strings. The two per-unit help tables have the same member names, so a widget picks a table by
 * the unit's catalogue number and reads the same field from it, as GetHelpContextId does in
 * ShutterRelayData, TimeAndDateData and TimerData. All values are plain strings or DataStore
 * objects built from strings; nothing here is computed.
 */
using System.Collections.Generic;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.Units.EDLT.Utilities
{
    /// <summary>
    /// Help topic ids for standard units; every widget's GetHelpContextId picks from this table or
    /// from the Syvenex one.
    /// </summary>
    public static class EDLTHelpContextIds
    {
        /// <summary>
        /// Ids are kept as strings, not numbers. Each field here has a field of the same name in
        /// SyvenexHelpContextIds, so a new widget id has to be added to both tables for the
        /// catalogue-number switch in the widgets to compile.
        /// </summary>
        public static readonly string MainHelpforeDlt = "18867";
        public static readonly string UnitSettingTab = "18869";
        public static readonly string KeyFunctionalityTab = "18868";
        public static readonly string StandbySettingsTab = "19521";
        public static readonly string DisplaySettingsTab = "18870";
        public static readonly string GeneralSettingsTab = "19522";
        public static readonly string SceneManagerDialog = "18871";
        public static readonly string LightingWidget = "18877";
        public static readonly string ShutterRelayWidget = "18878";
        public static readonly string FanControlWidget = "18910";
        public static readonly string TimeDateWidget = "18911";
        public static readonly string MeasurementWidget = "18912";
        public static readonly string EdltScenesWidget = "18913";
        public static readonly string EnableWidget = "18962";
        public static readonly string MraSourceWidget = "19228";
        public static readonly string MraSourceSelectWidget = "19227";
        public static readonly string MraZoneControlWidget = "19229";
        public static readonly string MultilevelWidget = "18964";
        public static readonly string StandbyPageWidget = "18922";
        public static readonly string BlankWidget = "18875";
        public static readonly string TimerWidget = "19389";
        public static readonly string HvacTemperatureDisplayWidget = "19397";
        public static readonly string RoomCourtesyPanelWidget = "18963";
        public static readonly string PageWidget = "19734";
        /// <summary>
        /// SceneWidgetValidation is the only field that has the same id, 20106, as its Syvenex
        /// counterpart.
        /// </summary>
        public static readonly string SceneWidgetValidation = "20106";
    }

    /// <summary>
    /// Help ids for the global settings tabs and the save unit dialog, held in a single table with
    /// no per-unit variant.
    /// </summary>
    public static class GlobalHelpContextIds
    {
        public static readonly string GlobalKeyFunctionality = "19823";
        public static readonly string GlobalStandbySettings = "19822";
        public static readonly string GlobalDisplaySettings = "19824";
        public static readonly string GlobalGeneralSettings = "19825";
        public static readonly string SaveUnitDialog = "9682";
    }

    /// <summary>
    /// Same field names as EDLTHelpContextIds; the widgets read from this table when the unit's
    /// catalogue number is R5045ED.
    /// </summary>
    public static class SyvenexHelpContextIds
    {
        public static readonly string MainHelpforeDlt = "19958";
        public static readonly string UnitSettingTab = "19980";
        public static readonly string KeyFunctionalityTab = "19979";
        public static readonly string StandbySettingsTab = "20033";
        public static readonly string DisplaySettingsTab = "19981";
        public static readonly string GeneralSettingsTab = "20034";
        public static readonly string SceneManagerDialog = "19982";
        public static readonly string LightingWidget = "19984";
        public static readonly string ShutterRelayWidget = "19985";
        public static readonly string FanControlWidget = "19986";
        public static readonly string TimeDateWidget = "19987";
        public static readonly string MeasurementWidget = "19988";
        public static readonly string EdltScenesWidget = "19989";
        public static readonly string EnableWidget = "20002";
        public static readonly string MraSourceWidget = "20015";
        public static readonly string MraSourceSelectWidget = "20014";
        public static readonly string MraZoneControlWidget = "20016";
        public static readonly string MultilevelWidget = "20004";
        public static readonly string StandbyPageWidget = "19993";
        public static readonly string BlankWidget = "19983";
        public static readonly string TimerWidget = "20022";
        public static readonly string HvacTemperatureDisplayWidget = "20023";
        public static readonly string RoomCourtesyPanelWidget = "20003";
        public static readonly string PageWidget = "20044";
        public static readonly string SceneWidgetValidation = "20106";
    }


    public static class EdltPpParameters
    {
        /// <summary>
        /// Six parameter names as strings. The field is static and not readonly, so one array is
        /// shared by all callers.
        /// </summary>
        public static string[] ExcludeParametersForReset = new string[] { "UnitAddress", "SerialNumber", "Project", "NetworkAddress", "ConfigVersionMinor", "ConfigVersionMajor" };
    }

    public static class FixedStrings
    {
        /// <summary>
        /// Sixty-four fixed label strings, numbered 0 to 63 by their position in the list, so
        /// inserting or removing an entry shifts every later position. That count matches the 0 to
        /// 63 range the widgets' LabelValueIndex accepts for label type 3 and StatusValueIndex
        /// accepts for status type 5. "Fan" sits at position 2 and "Blind" at position 5; these are
        /// the default label texts of TimerData and ShutterRelayData.
        /// </summary>
        public static List<DataStore> StaticTextStrings = new List<DataStore>()
                {
                    new DataStore("Light"),
                    new DataStore("Lamp"),
                    new DataStore("Fan"),
                    new DataStore("Heater"),
                    new DataStore("A/C"),
                    new DataStore("Blind"),
                    new DataStore("Fountain"),
                    new DataStore("Volume"),
                    new DataStore("Treble"),
                    new DataStore("Bass"),
                    new DataStore("Balance"),
                    new DataStore("Source"),
                    new DataStore("Off"),
                    new DataStore("Low"),
                    new DataStore("Medium"),
                    new DataStore("High"),
                    new DataStore("Heat"),
                    new DataStore("Cool"),
                    new DataStore("Temperature"),
                    new DataStore("Away"),
                    new DataStore("Arm"),
                    new DataStore("All Off"),
                    new DataStore("Goodnight"),
                    new DataStore("Goodbye"),
                    new DataStore("Bedroom"),
                    new DataStore("Bathroom"),
                    new DataStore("Kitchen"),
                    new DataStore("Lounge"),
                    new DataStore("Dining"),
                    new DataStore("Living"),
                    new DataStore("Office"),
                    new DataStore("Study"),
                    new DataStore("Ensuite"),
                    new DataStore("Carport"),
                    new DataStore("Outside"),
                    new DataStore("Patio"),
                    new DataStore("Pool"),
                    new DataStore("Rumpus"),
                    new DataStore("Toilet"),
                    new DataStore("Pantry"),
                    new DataStore("Guest"),
                    new DataStore("Hall"),
                    new DataStore("Stairs"),
                    new DataStore("Theatre"),
                    new DataStore("Shed"),
                    new DataStore("BBQ"),
                    new DataStore("Bar"),
                    new DataStore("Porch"),
                    new DataStore("WC"),
                    new DataStore("WIR"),
                    new DataStore("Entry"),
                    new DataStore("Driveway"),
                    new DataStore("Family"),
                    new DataStore("Garage"),
                    new DataStore("Meeting"),
                    new DataStore("Lobby"),
                    new DataStore("Balcony"),
                    new DataStore("Studio"),
                    new DataStore("Sauna"),
                    new DataStore("Gate"),
                    new DataStore("Outdoor"),
                    new DataStore("Sitting"),
                    new DataStore("Cellar"),
                    new DataStore("Release the Hounds"),
            };
    }
}
