/*
 * Presents a zone-control widget's raw bytes as typed properties. Bytes 7 and 8 hold the left and
 * right button macro-function codes, 9 the ramp rate, 10 the offset, and 11 and 12 the label and
 * status static-text indices. DualButtonMacrofunction shows the two codes as one "left|right"
 * string that must match an entry of CommonConstants.DualKeyMacroFunctionsMRA. The Editable
 * properties ask MacroFunctionTypes whether either chosen code takes a given input value.
 * SetToDefault writes defaults through these setters, and GetUsedStaticText reports the
 * static-text slots the widget refers to.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using static CBusLogicModel.Units.EDLT.Utilities.MicroFunctions;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.EDLT.WidgetData.MRA
{
    public class MRAZoneControlData : MRAData
    {
        public MRAZoneControlData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes) :
            base(cBusEDLTWidget, widgetPrefix, attributes)
        {
        }

        public int LeftButtonMacrofunction
        {
            get { return WidgetByte(7).ValueAsInt; }
            set { WidgetByte(7).ValueAsInt = value; }
        }

        public int RightButtonMacrofunction
        {
            get { return WidgetByte(8).ValueAsInt; }
            set { WidgetByte(8).ValueAsInt = value; }
        }

        public int RampRate
        {
            get { return WidgetByte(9).ValueAsInt; }
            set { WidgetByte(9).ValueAsInt = value; }
        }

        public int Offset
        {
            get { return WidgetByte(10).ValueAsInt; }
            set { WidgetByte(10).ValueAsInt = value; }
        }

        public bool RampRateEditable
        {
            get { return InputValueIsEditable(InputValues.RampRate); }
        }

        public bool OffsetEditable
        {
            get { return InputValueIsEditable(InputValues.Offset); }
        }

        /// <summary>
        /// Returns true when the macro function of either button declares the input value. The loop
        /// stops at the first match that says yes, or after two matches, so a true from one button
        /// is never overwritten by the other. If both buttons use the same code, that one entry
        /// counts twice. Codes not found in MacroFunctions give false; for example, left 15 and
        /// right 16 give true only if entry 15 or 16 has the value.
        /// </summary>
        public bool InputValueIsEditable(InputValues inputValueToCheck)
        {
            var isEditable = false;
            var appliedMfs = 0;
            foreach (var macroFunction in MacroFunctionTypes.MacroFunctions)
            {
                if (macroFunction.Key == LeftButtonMacrofunction)
                {
                    isEditable = macroFunction.Value.HasInputvalue(inputValueToCheck);
                    appliedMfs++;
                }
                if (macroFunction.Key == RightButtonMacrofunction)
                {
                    isEditable = macroFunction.Value.HasInputvalue(inputValueToCheck);
                    appliedMfs++;
                }
                if (isEditable || appliedMfs >= 2)
                {
                    break;
                }
            }
            return isEditable;
        }

        public override void SetToDefault()
        {
            base.SetToDefault();
            // Goes through the string setter, so bytes 7 and 8 become 15 and 16.
            DualButtonMacrofunction = "15|16";
            Offset = 13;
            FunctionVariant = 0;
            RampRate = 3;
            StatusDisplayType = 0;
            // 0xff (255) lies outside 0..63, so StatusValueText and LabelValueText read as empty
            // strings with these defaults.
            StatusValueIndex = 0xff;
            LabelValueIndex = 0xff;
            BigIconOffIndex = 29;
            BigIconOnIndex = 30;
        }

        public string DualButtonMacrofunction
        {
            get
            {
                var dualKeyMacroFunctionString = LeftButtonMacrofunction + "|" + RightButtonMacrofunction;
                var macroFunctionDataStore =
                    CommonConstants.DualKeyMacroFunctionsMRA.Find(nv => nv.Value == dualKeyMacroFunctionString);
                // A pair not in the list is replaced by the list's first entry. The getter writes
                // that entry back through the setter, which changes bytes 7 and 8 and raises the
                // change notification, so reading this property can modify the widget.
                if (macroFunctionDataStore == null)
                {
                    DualButtonMacrofunction = CommonConstants.DualKeyMacroFunctionsMRA[0].Value;
                    return CommonConstants.DualKeyMacroFunctionsMRA[0].Value;
                }

                return macroFunctionDataStore.Value;
            }

            set
            {
                if (value == null)
                {
                    return;
                }
                var macroFuncionValues = value.Split('|');
                // 255 survives only when a part is missing; for example, "15" leaves the right
                // code at 255. int.TryParse sets its out value to 0 when a part is not a number.
                var leftMf = 255;
                var rightMf = 255;
                if (macroFuncionValues.Length > 0)
                {
                    int.TryParse(macroFuncionValues[0], out leftMf);
                }
                if (macroFuncionValues.Length > 1)
                {
                    int.TryParse(macroFuncionValues[1], out rightMf);
                }
                LeftButtonMacrofunction = leftMf;
                RightButtonMacrofunction = rightMf;
                NotifyPropertyChanged("DualButtonMacrofunction");
            }
        }

        public override string GetHelpContextId()
        {
            // Units with catalogue number R5045ED take their help id from a separate table.
            if (ParentWidget.Unit.CatalogNumber == "R5045ED")
            {
                return SyvenexHelpContextIds.MraZoneControlWidget;
            }
            return EDLTHelpContextIds.MraZoneControlWidget;
        }

        public override HashSet<int> GetUsedStaticText()
        {
            var usedStaticText = base.GetUsedStaticText();
            if (StatusDisplayType == 5)
            {
                usedStaticText.Add(StatusValueIndex);
            }
            // The status index counts only when StatusDisplayType is 5, but the label index is
            // added whatever its value, including the 0xff default.
            usedStaticText.Add(LabelValueIndex);
            return usedStaticText;
        }

        public int LabelValueIndex
        {
            get { return WidgetByte(11).ValueAsInt; }
            set { WidgetByte(11).ValueAsInt = value; }
        }

        public virtual string LabelValueText
        {
            get
            {
                // Only indices 0 to 63 map to a StaticLabels entry; any other value shows as an
                // empty string.
                if (LabelValueIndex >= 0 && LabelValueIndex <= 63)
                {
                    return ParentWidget.Unit.StaticLabels[LabelValueIndex].Name;
                }
                return "";
            }
            set
            {
                // A null text leaves the index unchanged; otherwise the index comes from the
                // unit's GetStaticTextIndex lookup.
                if (value != null)
                {
                    LabelValueIndex = ParentWidget.Unit.GetStaticTextIndex(value);
                }
            }
        }

        public int StatusValueIndex
        {
            get { return WidgetByte(12).ValueAsInt; }
            set { WidgetByte(12).ValueAsInt = value; }
        }

        public virtual string StatusValueText
        {
            get
            {
                // Same 0..63 rule as LabelValueText, applied to byte 12.
                if (StatusValueIndex >= 0 && StatusValueIndex <= 63)
                {
                    return ParentWidget.Unit.StaticLabels[StatusValueIndex].Name;
                }
                return "";
            }
            set
            {
                if (value != null)
                {
                    StatusValueIndex = ParentWidget.Unit.GetStaticTextIndex(value);
                }
            }
        }
    }
}
