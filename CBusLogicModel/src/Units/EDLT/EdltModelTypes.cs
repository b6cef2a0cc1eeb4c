using System;
using System.ComponentModel;
using System.Drawing.Design;

// Types the eDLT model names but that are not in the tree; written from their callers.
namespace CBusLogicModel.Units.EDLT
{
    /// <summary>
    /// Widget type codes as the widget classes name them; values from <see cref="Utilities.WidgetTypes"/>.
    /// </summary>
    public enum WidgetType_Values
    {
        Blank = Utilities.WidgetTypes.Blank,
        RemoveMe = Utilities.WidgetTypes.Navigation,
        Lighting = Utilities.WidgetTypes.Lighting,
        ShutterRelay = Utilities.WidgetTypes.Shutter,
        FanControl = Utilities.WidgetTypes.FanController,
        Timer = Utilities.WidgetTypes.Timer,
        Scene = Utilities.WidgetTypes.Scene,
        MRA_ZoneControl = Utilities.WidgetTypes.MRAZoneControl,
        MRA_SourceSelect = Utilities.WidgetTypes.MRASourceSelect,
        MRA_SourceControl = Utilities.WidgetTypes.MRASourceControl,
        Time = Utilities.WidgetTypes.TimeDate,
        Date = Utilities.WidgetTypes.TimeDate2Slice,
        Measurement = Utilities.WidgetTypes.Measurement,
        HVAC_Temp_Display = Utilities.WidgetTypes.HVACTempDisplay,
        Enable = Utilities.WidgetTypes.Enable,
        RCP = Utilities.WidgetTypes.RoomCourtesy,
        MultiLevel = Utilities.WidgetTypes.MultiLevel,
    }

    // Property-grid editors named by [Editor] attributes; no property grid shows the eDLT model.
    public class KeyFunctionEditor : UITypeEditor { }
    public class GroupSelectionEditor : UITypeEditor { }
    public class IconSelectionEditor : UITypeEditor { }
    public class CustomStringEditor : UITypeEditor { }
    public class TextProperyEditorControl : UITypeEditor { }
    public class RestoreLevelTypeConverter : TypeConverter { }
}

namespace CBusLogicModel.CBusObjects
{
    public class MacroFunctionTypeTypeConverter : TypeConverter { }
}

namespace CBusLogicModel.Units
{
    /// <summary>Names the PP attribute a unit property shows; nothing reads it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UnitStatusAttributeMappingAsObjectAttribute : Attribute
    {
        public UnitStatusAttributeMappingAsObjectAttribute(string attributeName)
        {
        }
    }
}

namespace CBusLogicModel.Units.SystemMacros
{
    /// <summary>Label/status display types of widget byte 1 (see CommonConstants.lLabelTypes, lFunctionStatusTypes*).</summary>
    public enum EdLCDLabelDisplayType
    {
        StaticText = 3,
        TimerCountdown = 4,
        DynamicText = 5,
        Icon = 7,
        NameRegisterResult = 10,
    }

    public enum EdLWidgetMacroMacroFunctionSelect
    {
        NotUsed = 0,
    }

    /// <summary>
    /// Icon ids of the screen renderer. Fan ones as FanControllerData uses them (off 3, on 4);
    /// the curtain ids are placeholders: the icon table lives in the native renderer.
    /// </summary>
    public enum Icons
    {
        IconIds_Fan = 3,
        IconIds_Fan_Running = 4,
        IconIds_Curtains_mech = 5,
        IconIds_Curtains_mech_Reverse = 6,
    }
}

namespace CBusLogicModel.Units.NavigationWidgets
{
    /// <summary>Navigation widget variants (CommonConstants.lNavigationWidgetOptions).</summary>
    public enum NavigationWidgetVariant
    {
        TemperatureDisplay = 3,
        TempDisplayAndSchedule = 4,
        DynLabelAndButtons = 5,
        StaticText = 6,
        DynLabelAndIcon = 7,
    }
}
