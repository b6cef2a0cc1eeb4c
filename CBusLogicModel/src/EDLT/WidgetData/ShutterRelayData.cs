/*
 * Holds the settings of a shutter relay widget as bytes of the widget record, read and written
 * through WidgetByte. The two target levels sit in bytes 8 and 9, the label index in byte 10 and
 * the status index in byte 11, and the label and status display types are packed into byte 1. The
 * target levels are clamped to 6..248 on both read and write, and a read that finds an
 * out-of-range byte writes the clamped value back. A change to the left or right button function
 * is caught by the widget's own PropertyChanged handler and raised again as a change of
 * TargetLevel1Editable. SetToDefault gives the widget a blind label, curtain icons, an unused left
 * button and the two default target levels.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CBusLogicModel.Units.EDLT;
using SharpCGateCommunicator;
using CBusLogicModel.Units.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Units.SystemMacros;
using SharpLogger;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;

namespace CBusLogicModel.EDLT.WidgetData
{
    public class ShutterRelayData : AppGroupButtonFunctionsData, IWidgetDataStatusLabelValue, IWidgetDataStatusLabelDisplay
    {
        public ShutterRelayData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes)
            : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
            // Listens to its own PropertyChanged so that a change of either button function also
            // raises TargetLevel1Editable; without it, a bound view would keep showing the old
            // enabled state.
            PropertyChanged +=new PropertyChangedEventHandler(this_PropertyChanged);
        }

        /// <summary>
        /// Handels changes to this so that the interface sees the values
        /// as changed even though they are sometimes seting the same value;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void this_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // if the left button changes then need to update ranges tol eft and right
            if (e.PropertyName == "LeftButtonMacrofunction" 
                || e.PropertyName == "RightButtonMacrofunction" )
            {
                // tell the interface that the enable state may of changed
                NotifyPropertyChanged("TargetLevel1Editable");
            }
        }

        /// <summary>
        /// Sets/Retreives the left key ramp or not used
        /// </summary>
        public override int LeftButtonMacrofunction
        {
            get
            {
                return base.LeftButtonMacrofunction;
            }
            set
            {
                // The base setter runs only when the value differs, so setting an equal value
                // skips it, but the call below still runs every time.
                if(LeftButtonMacrofunction != value)
                {
                    base.LeftButtonMacrofunction = value;                    
                }
                // Runs even when the value is unchanged, so every assignment raises the
                // InputValues notice from SetKeyFunctionDefaults.
                SetKeyFunctionDefaults();
            }
        }


        public override int TargetLevel1
        {
            get
            {                
                // A stored value outside 6..248 is corrected and written back during the read: a
                // stored 3 makes this getter assign 6 through the setter and return 6, and a
                // stored 250 becomes 248.
                int value = WidgetByte(8).ValueAsInt;
                if(value < 6)
                {
                    // Assigning through the property runs the setter with 6, which passes both
                    // checks and stores it in byte 8; the result of that assignment becomes the
                    // returned value.
                    value = TargetLevel1 = 6;
                }
                if(value> 248)
                {
                    value = TargetLevel1 = 248;
                }
                return value;
            }
            set
            {
                // Clamps before storing: setting 2 stores 6 and setting 255 stores 248. The inner
                // assignment writes byte 8 through a nested setter call, and the write at the end
                // then stores the same clamped value again.
                if (value < 6)
                {
                    value = TargetLevel1 = 6;
                }
                if (value > 248)
                {
                    value = TargetLevel1 = 248;
                }
                WidgetByte(8).ValueAsInt = value;
            }
        }

        /// <summary>
        /// Uses byte 9 to store the second target level, kept within 6 to 248.
        /// </summary>
        public override int TargetLevel2
        {
            get
            {                
                // Same clamp and write-back as TargetLevel1, applied to byte 9.
                int value = WidgetByte(9).ValueAsInt;
                if(value < 6)
                {
                    value = TargetLevel2 = 6;
                }
                if(value > 248)
                {
                    value = TargetLevel2 = 248;
                }
                return value;
            }
            set
            {
                if (value < 6)
                {
                    value = TargetLevel2 = 6;
                }
                if (value > 248)
                {
                    value = TargetLevel2 = 248;
                }
                WidgetByte(9).ValueAsInt = value;
            }
        }


        public override void SetTargetLevel1Default()
        {
            // 0x56 is 86, inside 6..248, so the setter stores it unchanged.
            TargetLevel1 = 0x56;
        }

        public override void SetTargetLevel2Default()
        {
            // 0xAA is 170, also inside 6..248.
            TargetLevel2 = 0xAa;
        }

        public override void SetToDefault()
        {
            // Base defaults are applied first so that the shutter values below overwrite them.
            base.SetToDefault();

            LabelDisplayType = (int)EdLCDLabelDisplayType.StaticText;
            LabelValueText = "Blind";
            StatusDisplayType = (int)EdLCDLabelDisplayType.Icon;
            StatusIconOffIndex = (int)Icons.IconIds_Curtains_mech;

            // This goes through the LeftButtonMacrofunction override above, so it also raises the
            // InputValues notice.
            LeftButtonMacrofunction = (int)EdLWidgetMacroMacroFunctionSelect.NotUsed;
            SetTargetLevel1Default();
            SetTargetLevel2Default();
            
            StatusIconOnIndex = (int)Icons.IconIds_Curtains_mech_Reverse;
        }

        public override bool TargetLevel1Editable
        {
            get
            {
                // Both target levels are editable only when the left button function is above 0.
                // The right button function is not checked here, even though a change to it also
                // raises this property's notice.
                return LeftButtonMacrofunction > 0;
            }
        }
        public override bool TargetLevel2Editable
        {
            get
            {
                return LeftButtonMacrofunction > 0;
            }
        }

        protected override void SetKeyFunctionDefaults()
        {
            // Only announces that InputValues changed and sets no key function values itself, so a
            // bound view reads the input list again after every left-function assignment.
            NotifyPropertyChanged("InputValues");
        }


        public override string GetHelpContextId()
        {
            // Units with catalogue number R5045ED take their help topics from the Syvenex table; all
            // others use the EDLT table.
            if (ParentWidget.Unit.CatalogNumber == "R5045ED")
            {
                return SyvenexHelpContextIds.ShutterRelayWidget;
            }
            return EDLTHelpContextIds.ShutterRelayWidget;
        }

        public override int LabelValueIndex
        {
            get
            {
                // Bits 4 to 6 of byte 1 give the label display type; for example, byte 1 = 0x35
                // gives (0x35 >> 4) & 7 = 3.
                int type = ((WidgetByte(1).ValueAsInt >> 4) & 0x7);
                // For types 1 and 2 only indexes 0 to 3 are accepted, and any larger stored index
                // reads back as 0.
                if (type == 1 || type == 2)
                {
                    if (WidgetByte(10).ValueAsInt < 4)
                    {
                        return WidgetByte(10).ValueAsInt;
                    }
                    else
                    {
                        return 0;
                    }
                }
                // Type 3 accepts 0 to 63, the same count as the 64 entries of
                // FixedStrings.StaticTextStrings; with type 3, a stored 70 reads as 0.
                if (type == 3)
                {
                    if (WidgetByte(10).ValueAsInt < 64)
                    {
                        return WidgetByte(10).ValueAsInt;
                    }
                    else
                    {
                        return 0;
                    }
                }
      
                // Every other type returns the raw byte with no check.
                return WidgetByte(10).ValueAsInt;
            }
            set
            {
                // The raw value is stored without the getter's range checks, so an out-of-range
                // index stays in byte 10 and only reads back as 0.
                WidgetByte(10).ValueAsInt = value;
                if (DynamicLabelSelected)
                {
                    // The flag is set on the WidgetBaseData type, not on this instance, and is
                    // cleared again right after the one assignment it wraps.
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
                    LabelDisplayType = (int)EdLCDLabelDisplayType.NameRegisterResult;
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
                }
            }
        }

        public override int StatusValueIndex
        {
            get
            {
                // The status display type is the low three bits of byte 1; for example, byte 1 =
                // 0x35 gives 5.
                int type = (WidgetByte(1).ValueAsInt & 0x7);
                // Types 6 and 7 allow 0 to 3 and type 5 allows 0 to 63, with an out-of-range index
                // reading as 0; other types return byte 11 as stored.
                if (type == 6 || type == 7)
                {
                    if (WidgetByte(11).ValueAsInt < 4)
                    {
                        return WidgetByte(11).ValueAsInt;
                    }
                    else
                    {
                        return 0;
                    }
                }
                if (type == 5)
                {
                    if (WidgetByte(11).ValueAsInt < 64)
                    {
                        return WidgetByte(11).ValueAsInt;
                    }
                    else
                    {
                        return 0;
                    }
                }

                return WidgetByte(11).ValueAsInt;
            }
            set
            {
                // As with the label, the raw value is stored, and when DynamicFunctionSelected is
                // true the status display type is switched to NameRegisterResult inside the same
                // flag bracket.
                WidgetByte(11).ValueAsInt = value;
                if (DynamicFunctionSelected)
                {
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
                    StatusDisplayType = (int)EdLCDLabelDisplayType.NameRegisterResult;
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
                }
            }
        }

        public override HashSet<int> GetUsedStaticText()
        {
            // Starts from the base set and adds this widget's static-text indexes; the HashSet
            // drops an index that is already present.
            HashSet<int> used = base.GetUsedStaticText();
            if (StatusDisplayType == (int)EdLCDLabelDisplayType.DynamicText)
            {
                // The status index counts only when the status shows DynamicText, while the label
                // index counts when the label shows StaticText.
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
