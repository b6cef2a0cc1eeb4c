/*
 * Widget data for an Enable widget. It keeps the button function, type and group logic of its base
 * classes but always uses the Enable control application. It stores the target levels in bytes 9
 * and 10 and the label and status text indexes in bytes 11 and 12. The index getters limit the
 * stored value by the raw type in byte 1, and the index setters apply type 10 again so the image
 * or non-image raw type follows the chosen variant. Defaults are the function pair "10|23" and
 * status icons 34 and 33, and the help topic depends on the unit's catalogue number.
 */
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.Units.EDLT.WidgetData
{
    /// <summary>
    /// Enable
    /// </summary>
    public class EnableData : AppGroupButtonFunctionsData, IWidgetDataStatusLabelValue, IWidgetDataStatusLabelDisplay
    {
        public EnableData(EDLTWidget cBusEDLTWidget, string widgetPrefix, System.ComponentModel.BindingList<PPAttribute> attributes)
            : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
            // Setting the functions in the constructor also computes the editable flags through
            // SetKeyFunctionDefaults.
            DualButtonMacrofunction = "10|23";
        }

        public override int TargetLevel1
        {
            get
            {
                // Byte 9 receives the 255 default written when TargetLevel1Editable turns true.
                return WidgetByte(9).ValueAsInt;
            }
            set
            {
                // Writes every time, unlike the function setters, which skip equal values.
                WidgetByte(9).ValueAsInt = value;
            }
        }
        public override int TargetLevel2
        {
            get
            {
                return WidgetByte(10).ValueAsInt;
            }
            set
            {
                WidgetByte(10).ValueAsInt = value;
            }
        }
       
        public override int LabelValueIndex
        {
            get
            {
                // Reads the raw three label bits, so raw 1 and 2, which LabelDisplayType reports
                // as 10, are tested here directly.
                int labelType = ((WidgetByte(1).ValueAsInt >> 4) & 0x7);

                if (labelType == 1 || labelType == 2)
                {
                    // Group variant indexes must be below 4 and static text indexes below 64;
                    // out-of-range stored values read as 0.
                    if (WidgetByte(11).ValueAsInt < 4)
                    {
                        return WidgetByte(11).ValueAsInt;
                    }
                    // Example: raw type 2 with byte 11 at 5 reads 0, while the byte itself still
                    // holds 5.
                    return 0;
                }

                if (labelType == 3)
                {
                    if (WidgetByte(11).ValueAsInt < 64)
                    {
                        return WidgetByte(11).ValueAsInt;
                    }
                    return 0;
                }

                // Any other type returns the byte unchanged.
                return WidgetByte(11).ValueAsInt;
            }
            set
            {
                if (WidgetByte(11).ValueAsInt != value)
                {
                    WidgetByte(11).ValueAsInt = value;

                    if (DynamicLabelSelected)
                    {
                        // Writing type 10 again re-resolves the image or non-image raw type for
                        // the new variant, without sending change notices.
                        DoNotFireNotifyPropertyChanged = true;
                        LabelDisplayType = 10;
                        DoNotFireNotifyPropertyChanged = false;
                    }
                }
            }
        }
        public override int StatusValueIndex
        {
            get
            {
                // Only three bits are masked here, whereas StatusDisplayType reads four.
                int StatusType = (WidgetByte(1).ValueAsInt & 0x7);

                if (StatusType == 6 || StatusType == 7)
                {
                    // Example: raw status 6 with byte 12 at 7 reads 0, and the byte keeps 7.
                    if (WidgetByte(12).ValueAsInt < 4)
                    {
                        return WidgetByte(12).ValueAsInt;
                    }
                    return 0;
                }

                if (StatusType == 5)
                {
                    if (WidgetByte(12).ValueAsInt < 64)
                    {
                        return WidgetByte(12).ValueAsInt;
                    }
                    return 0;
                }

                return WidgetByte(12).ValueAsInt;
            }
            set
            {
                if (WidgetByte(12).ValueAsInt != value)
                {
                    // As for the label index, a change made while type 10 is selected works out
                    // raw 6 or 7 again without change notices.
                    WidgetByte(12).ValueAsInt = value;

                    if (DynamicFunctionSelected)
                    {
                        DoNotFireNotifyPropertyChanged = true;
                        StatusDisplayType = 10;
                        DoNotFireNotifyPropertyChanged = false;
                    }
                }
            }
        }

        public override CBusApplication GetSelectedApplication()
        {
            // The application is always 203 whatever bit 7 says, so ApplicationVariant has no
            // effect here.
            return ParentWidget.Unit.Network.GetApplicationByAddress(CBusApplicationConstants.EnableControllAddress, true);
        }

        #region defaults
        public override void SetToDefault()
        {
            base.SetToDefault();

            // The setter's equality test reads the getter, so the editable flags are computed
            // again even when the functions already are 10 and 23.
            DualButtonMacrofunction = "10|23";

            StatusIconOnIndex = 34;
            StatusIconOffIndex = 33;
        }
        #endregion
        public override string GetHelpContextId()
        {
            // This catalogue number uses a different help topic set.
            if (ParentWidget.Unit.CatalogNumber == "R5045ED")
            {
                return EDLT.Utilities.SyvenexHelpContextIds.EnableWidget;
            }
            else
            {
                return EDLTHelpContextIds.EnableWidget;
            }
        }

        public override System.Collections.Generic.HashSet<int> GetUsedStaticText()
        {
            // Starts from the base set so static text used by the base stays listed; an index that
            // appears twice is stored once.
            System.Collections.Generic.HashSet<int> result = base.GetUsedStaticText();

            // Static text in use is reported only for the static selectable types, 5 for status
            // and 3 for label.
            if (StatusDisplayType == 5)
            {
                result.Add(StatusValueIndex);
            }

            if (LabelDisplayType == 3)
            {
                result.Add(LabelValueIndex);
            }

            return result;
        }

        public override string GetRestoreLevelText()
        {
            // Always returns empty text, unlike the base, which builds the text from the
            // application and group names.
            return "";
        }
    }
}
