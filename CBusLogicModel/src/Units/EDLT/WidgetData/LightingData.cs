/*
 * Holds a lighting widget's settings in numbered widget bytes. Ramp rate, target levels and offset
 * sit in bytes 9 to 12, and the label and status value indexes sit in bytes 13 and 14, read
 * through the display-type bits in byte 1. On construction it checks byte 1's label display bits
 * against the group's dynamic label entry. It then switches between types 1 and 2 depending on
 * whether that entry has an image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

namespace CBusLogicModel.Units.EDLT.WidgetData
{
    public class LightingData : AppGroupButtonFunctionsData, IWidgetDataStatusLabelValue, IWidgetDataStatusLabelDisplay
    {
        public LightingData(EDLTWidget cBusEDLTWidget, String widgetPrefix, BindingList<PPAttribute> attributes)
            : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
            // Byte 6 holds the group address. If that group or its dynamic label store is missing,
            // byte 1 is left as loaded.
            var bindingList = SelectedApplication.GetGroupByAddress(WidgetByte(6).ValueAsInt);
            if (bindingList == null)
            {
                return;
            }
            var store = bindingList.DynamicAll;
            if (store == null)
            {
                return;
            }
            /* Check if we are using correct label/status display types */
            var labelDisplayType = (WidgetByte(1).ValueAsInt >> 4) & 0x07;
            // Type 1 with an image becomes type 2 by setting bit 5 and clearing bit 4, so byte 1 =
            // 0x15 becomes 0x25. Both checks use the type read before either change, so at most
            // one of them applies.
            if (labelDisplayType == 1 && store[LabelValueIndex].Image != null)
            {
                int newValue = WidgetByte(1).ValueAsInt;
                newValue |= (1 << 5);
                newValue &= ~(1 << 4);
                WidgetByte(1).ValueAsInt = newValue;
            }
            // Type 2 without an image becomes type 1 through the reverse bit change.
            if (labelDisplayType == 2 && store[LabelValueIndex].Image == null)
            {
                int newValue = WidgetByte(1).ValueAsInt;
                newValue |= (1 << 4);
                newValue &= ~(1 << 5);
                WidgetByte(1).ValueAsInt = newValue;
            }
        }

        #region Implementation of IWidgetDataStatusLabelValue

        public override Int32 LabelValueIndex
        {
            get
            {
                // Bits 4-6 of byte 1 choose the clamp: types 1 and 2 allow indexes 0 to 3, type 3
                // allows 0 to 63, and other types return byte 13 as stored.
                Int32 upperBits = (WidgetByte(1).ValueAsInt >> 4) & 0x07;
                if (upperBits == 0x01 || upperBits == 0x02) // application & dynamic label
                {
                    return WidgetByte(13).ValueAsInt < 0x04 ? WidgetByte(13).ValueAsInt : 0x00;
                }
                if (upperBits == 0x03) // dynamic label only
                {
                    return WidgetByte(13).ValueAsInt < 0x40 ? WidgetByte(13).ValueAsInt : 0x00;
                }
                return WidgetByte(13).ValueAsInt; // static label and dynamic label disabled
            }
            set
            {
                // An unchanged value skips both the write and the display-type update.
                if (WidgetByte(13).ValueAsInt != value)
                {
                    WidgetByte(13).ValueAsInt = value;
                    if (DynamicLabelSelected)
                    {
                        // The shared static flag suppresses notifications only for the
                        // LabelDisplayType change.
                        WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
                        LabelDisplayType = 10;
                        WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
                    }
                }
            }
        }

        #endregion Implementation of IWidgetDataStatusLabelValue

        public override Int32 Offset
        {
            get { return WidgetByte(12).ValueAsInt; }
            set { WidgetByte(12).ValueAsInt = value; }
        }

        public override Int32 RampRate
        {
            get { return WidgetByte(9).ValueAsInt; }
            set { WidgetByte(9).ValueAsInt = value; }
        }

        public override Int32 StatusValueIndex
        {
            get
            {
                // Reads bits 0-2 of byte 1 to choose the clamp on byte 14.
                Int32 upperBits = (WidgetByte(1).ValueAsInt) & 0x07;
                if (upperBits == 0x06 || upperBits == 0x07) // application & dynamic label
                {
                    return WidgetByte(14).ValueAsInt < 0x04 ? WidgetByte(14).ValueAsInt : 0x00;
                }
                if (upperBits == 0x05) // dynamic label only
                {
                    return WidgetByte(14).ValueAsInt < 0x40 ? WidgetByte(14).ValueAsInt : 0x00;
                }
                return WidgetByte(14).ValueAsInt; // static label and dynamic label disabled
            }
            set
            {
                if (WidgetByte(14).ValueAsInt != value)
                {
                    WidgetByte(14).ValueAsInt = value;
                }
                // Unlike the label setter, this check runs even when the value is unchanged, so
                // the status display type can still be forced to 10.
                if (DynamicFunctionSelected)
                {
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
                    StatusDisplayType = 10;
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
                }
            }
        }

        public override Int32 TargetLevel1
        {
            get { return WidgetByte(10).ValueAsInt; }
            set { WidgetByte(10).ValueAsInt = value; }
        }

        public override Int32 TargetLevel2
        {
            get { return WidgetByte(11).ValueAsInt; }
            set { WidgetByte(11).ValueAsInt = value; }
        }

        #region Overrides of WidgetBaseData

        public override String GetHelpContextId()
        {
            return ParentWidget.Unit.CatalogNumber == "R5045ED" ? SyvenexHelpContextIds.LightingWidget : EDLTHelpContextIds.LightingWidget;
        }

        #endregion Overrides of WidgetBaseData

        public override HashSet<Int32> GetUsedStaticText()
        {
            var sol = base.GetUsedStaticText();
            // The status and label indexes count as used static text only under display types 5
            // and 3 respectively.
            if (StatusDisplayType == 5)
            {
                sol.Add(StatusValueIndex);
            }
            if (LabelDisplayType == 3)
            {
                sol.Add(LabelValueIndex);
            }
            return sol;
        }

        public override void SetToDefault()
        {
            base.SetToDefault();
            RampRate = 1;
            DualButtonMacrofunction = "15|16";
            TargetLevel1 = 0xFF;
            TargetLevel2 = 0xFF;
            Offset = 0x19;
            StatusIconOnIndex = 0x02;
            StatusIconOffIndex = 0x01;
        }

	    public override void SetForcedValues()
	    {
            base.SetForcedValues();
	        // A zero offset is not kept once forced values are applied; it is raised to 1.
	        if (Offset == 0)
	        {
	            Offset = 1;
	        }
	    }
    }
}
