/*
 * Holds a timer widget's settings in its byte record: target level in byte 9, timer value in bytes
 * 12 and 13, expiry level in bytes 14 and 15, ramp rate in byte 16, and label and status indexes
 * in bytes 17 and 18. The label and status display types are packed into byte 1, as in
 * ShutterRelayData. SetToDefault sets up a fan preset with a countdown status, and SetForcedValues
 * keeps the target level from being 0. TargetLevel and ExpiryLevel raise their own change notices,
 * while RampRate and TimerValue do not.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CBusLogicModel.Units.EDLT;
using SharpCGateCommunicator;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Units.EDLT.Utilities;
using SharpLogger;
using CBusLogicModel.Units.SystemMacros;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;

namespace CBusLogicModel.Units.EDLT.WidgetData
{
    public class TimerData : AppGroupButtonFunctionsData, IWidgetDataStatusLabelValue, IWidgetDataStatusLabelDisplay
    {
        public TimerData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes)
            : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
            
        }
                
        public int ExpiryLevel
        {
            get
            {
                // The base helper combines bytes 15 and 14; the setter writes through the matching
                // helper and then announces the change.
                return GetIntValueFromTwoBytes(15, 14); 
            }
            set
            {
                SetIntValueToTwoBytes(15, 14, value);
                NotifyPropertyChanged("ExpiryLevel");
            }
        }

        public override int LabelValueIndex
        {
            get
            {
                // Same decoding as ShutterRelayData.LabelValueIndex but on byte 17: the label type
                // comes from bits 4 to 6 of byte 1, types 1 and 2 limit the index to 0..3, type 3
                // limits it to 0..63, and an out-of-range value reads as 0.
                int type = ((WidgetByte(1).ValueAsInt >> 4) & 0x7);
                if (type == 1 || type == 2)
                {
                    if (WidgetByte(17).ValueAsInt < 4)
                    {
                        return WidgetByte(17).ValueAsInt;
                    }
                    else
                    {
                        return 0;
                    }
                }
                if (type == 3)
                {
                    if (WidgetByte(17).ValueAsInt < 64)
                    {
                        return WidgetByte(17).ValueAsInt;
                    }
                    else
                    {
                        return 0;
                    }
                }
                return WidgetByte(17).ValueAsInt;
            }
            set
            {
                // The value is stored raw; with a dynamic label selected, LabelDisplayType is also
                // switched to NameRegisterResult inside the flag bracket.
                WidgetByte(17).ValueAsInt = value;
                if (DynamicLabelSelected)
                {
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
                    LabelDisplayType = (int)EdLCDLabelDisplayType.NameRegisterResult;
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
                }
            }
        }

        public override int RampRate
        {
            get
            {
                return WidgetByte(16).ValueAsInt;
            }
            set
            {
                WidgetByte(16).ValueAsInt = value;
            }
        }

        public override int StatusValueIndex
        {
            get
            {
                // The status type is the low three bits of byte 1: types 6 and 7 allow 0..3, type
                // 5 allows 0..63, and other types return byte 18 with no check.
                int type = (WidgetByte(1).ValueAsInt & 0x7);
                if (type == 6 || type == 7)
                {
                    if (WidgetByte(18).ValueAsInt < 4)
                    {
                        return WidgetByte(18).ValueAsInt;
                    }
                    else
                    {
                        return 0;
                    }
                }
                if (type == 5)
                {
                    if (WidgetByte(18).ValueAsInt < 64)
                    {
                        return WidgetByte(18).ValueAsInt;
                    }
                    else
                    {
                        return 0;
                    }
                }

                return WidgetByte(18).ValueAsInt;
            }
            set
            {
                WidgetByte(18).ValueAsInt = value;
                if (DynamicFunctionSelected)
                {
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
                    StatusDisplayType = (int)EdLCDLabelDisplayType.NameRegisterResult;
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
                }
            }
        }

        public int TargetLevel
        {
            get
            {
                return WidgetByte(9).ValueAsInt;
            }
            set
            {
                WidgetByte(9).ValueAsInt = value;
                NotifyPropertyChanged("TargetLevel");
            }
        }
        
        public int TimerValue
        {
            get
            {
                // Byte 13 is the high byte and byte 12 the low byte; for example, 1 and 44 give
                // 256 + 44 = 300.
                return (WidgetByte(13).ValueAsInt << 8) + WidgetByte(12).ValueAsInt;
            }
            set
            {
                // Splits the value back: 300 stores 1 in byte 13 and 44 (300 & 0xff) in byte 12,
                // and the default 60 stores 0 and 60.
                WidgetByte(13).ValueAsInt = value >> 8;
                WidgetByte(12).ValueAsInt = value & 0xff;
            }
        }

        public override string GetHelpContextId()
        {
            // R5045ED units use the Syvenex help table, and all other units use the EDLT one.
            if (ParentWidget.Unit.CatalogNumber == "R5045ED")
            {
                return SyvenexHelpContextIds.TimerWidget;
            }
            return EDLTHelpContextIds.TimerWidget;
        }

        public override void SetToDefault()
        {
            // Base defaults run first, and the values below then override them.
            base.SetToDefault();
            DualButtonMacrofunction = "35|34";
            // TargetLevel and ExpiryLevel are set through setters that raise notices, while
            // TimerValue and RampRate are written without one.
            TargetLevel = 255;
            TimerValue = 60;
            ExpiryLevel = 0;
            RampRate = 15;
            StatusDisplayType = (int)EdLCDLabelDisplayType.TimerCountdown;
            LabelDisplayType = (int)EdLCDLabelDisplayType.StaticText;
            LabelValueText = "Fan";
            StatusIconOffIndex = (int)Icons.IconIds_Fan;
            StatusIconOnIndex = (int)Icons.IconIds_Fan_Running;
        }

        public override void SetForcedValues()
        {
            base.SetForcedValues();
            // Runs after the base forced values and turns a target level of 0 into 1; any other
            // value, including the default 255, is left as it is.
            if (TargetLevel == 0)
            {
                TargetLevel = 1;
            }
        }

        public override System.Collections.Generic.HashSet<int> GetUsedStaticText()
        {
            HashSet<int> used = base.GetUsedStaticText();
            // The status index counts when the status shows DynamicText and the label index when
            // the label shows StaticText; the set drops an index that is already present.
            if (StatusDisplayType == (int)EdLCDLabelDisplayType.DynamicText)
            {
                used.Add(StatusValueIndex);
            }
            if (LabelDisplayType == (int)EdLCDLabelDisplayType.StaticText)
            {
                used.Add(LabelValueIndex);
            }
            return used;
        }
    }
}
