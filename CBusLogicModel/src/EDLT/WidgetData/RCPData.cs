/*
 * Maps a room courtesy panel widget's bytes to typed properties. Byte 7 is the key macro function,
 * bytes 8 and 9 the label and status indices, and bytes 10 and 11 the off and on colours. The
 * index getters clamp the raw byte according to the display types packed into byte 1.
 * GetUsedStaticText reports an index only under the display type that reads it as a static-text
 * slot. The class extends AppGroupButtonFunctionsData by overriding the defaults, the help context
 * and the restore-level text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

namespace CBusLogicModel.EDLT.WidgetData
{
    public class RCPData : AppGroupButtonFunctionsData, WidgetDataInterfaces.IWidgetDataStatusLabelValue,
        WidgetDataInterfaces.IWidgetDataStatusLabelDisplay
    {
        public RCPData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes)
            : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
        }

        public int KeyMacrofunction
        {
            get { return WidgetByte(7).ValueAsInt; }
            set { WidgetByte(7).ValueAsInt = value; }
        }

        public int OffColour
        {
            get { return WidgetByte(10).ValueAsInt; }
            set { WidgetByte(10).ValueAsInt = value; }
        }

        public int OnColour
        {
            get { return WidgetByte(11).ValueAsInt; }
            set { WidgetByte(11).ValueAsInt = value; }
        }

        public override string GetHelpContextId()
        {
            // Units with catalogue number R5045ED take their help id from a separate table.
            if (ParentWidget.Unit.CatalogNumber == "R5045ED")
            {
                return SyvenexHelpContextIds.RoomCourtesyPanelWidget;
            }
            return EDLTHelpContextIds.RoomCourtesyPanelWidget;
        }

        public override HashSet<int> GetUsedStaticText()
        {
            var usedStaticText = base.GetUsedStaticText();
            if (StatusDisplayType == 5)
            {
                usedStaticText.Add(StatusValueIndex);
            }
            // Type 3 is the case in which LabelValueIndex reads byte 8 as a 0..63 static-text
            // index.
            if (LabelDisplayType == 3)
            {
                usedStaticText.Add(LabelValueIndex);
            }
            return usedStaticText;
        }

        public override int LabelValueIndex
        {
            get
            {
                // Shift binds tighter than &, so this takes bits 4 to 6 of byte 1; for example,
                // byte 1 = 0x35 gives label type 3.
                var labelDisplayType = WidgetByte(1).ValueAsInt >> 4 & 7;
                if (labelDisplayType == 1 || labelDisplayType == 2)
                {
                    // Types 1 and 2 accept only 0 to 3 and type 3 accepts 0 to 63, with
                    // out-of-range bytes read as 0; any other type returns the byte unchanged.
                    return WidgetByte(8).ValueAsInt < 4 ? WidgetByte(8).ValueAsInt : 0; 
                }
                if (labelDisplayType == 3)
                {
                    return WidgetByte(8).ValueAsInt < 64 ? WidgetByte(8).ValueAsInt : 0;
                }
                return WidgetByte(8).ValueAsInt;
            }
            set
            {
                WidgetByte(8).ValueAsInt = value;
                // When DynamicLabelSelected is true, storing an index also switches
                // LabelDisplayType to 10, with DoNotFireNotifyPropertyChanged set true only around
                // that assignment.
                if (DynamicLabelSelected)
                {
                    DoNotFireNotifyPropertyChanged = true;
                    LabelDisplayType = 10;
                    DoNotFireNotifyPropertyChanged = false;
                }
            }
        }

        public override int StatusValueIndex
        {
            get
            {
                // Low three bits of byte 1; with 0x35 this gives 5, so byte 9 is read as a 0..63
                // index, while 6 or 7 limit it to 0..3.
                var statusDisplayType = WidgetByte(1).ValueAsInt & 7;

                if (statusDisplayType == 6 || statusDisplayType == 7)
                {
                    return WidgetByte(9).ValueAsInt < 4 ? WidgetByte(9).ValueAsInt : 0;
                }
                if (statusDisplayType == 5)
                {
                    return WidgetByte(9).ValueAsInt < 64 ? WidgetByte(9).ValueAsInt : 0;
                }
                return WidgetByte(9).ValueAsInt;
            }
            set
            {
                WidgetByte(9).ValueAsInt = value;
                // Mirrors the label setter: when DynamicFunctionSelected is true,
                // StatusDisplayType becomes 10 under the same flag.
                if (DynamicFunctionSelected)
                {
                    DoNotFireNotifyPropertyChanged = true;
                    StatusDisplayType = 10;
                    DoNotFireNotifyPropertyChanged = false;
                }
            }
        }

        public int StatusIconIndex
        {
            get { return StatusIconOnIndex; }
            // One icon for both states: the getter reads the on icon and the setter writes the
            // same value to both.
            set { StatusIconOnIndex = StatusIconOffIndex = value; }
        }

        public override void SetToDefault()
        {
            base.SetToDefault();
            // Both icon slots get the same index, so StatusIconIndex reads back 132.
            StatusIconOffIndex = 132;
            StatusIconOnIndex = 132;
            OffColour = 0;
            OnColour = 0;
            KeyMacrofunction = 25;
        }

        public override string GetRestoreLevelText()
        {
            // Always an empty string for this widget, whatever its settings.
            return "";
        }
    }
}
