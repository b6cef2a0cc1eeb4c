/*
 * Stores two button macro function numbers in widget bytes 7 and 8 and works out from them which
 * input values the installer may edit: ramp rate, two target levels and offset. The dual text
 * property parses and writes both numbers. SetKeyFunctionDefaults then asks InputValueIsEditable
 * about each input in turn, and that method scans the MacroFunctionTypes table. Each editable flag
 * starts true and writes a default value only when it flips from false to true, so a flag that
 * turns off leaves its value alone. Reading DualButtonMacrofunction also reruns this computation,
 * so a read can reset values.
 */
using System;
using System.ComponentModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Utilities;
using SharpLogger;
using static CBusLogicModel.Units.EDLT.Utilities.MicroFunctions;
using System.Linq;

namespace CBusLogicModel.Units.EDLT.WidgetData.BaseObjects
{
    /// <summary>
    /// Adds two button macro functions, stored in bytes 7 and 8, and their input values to the
    /// app-group data.
    /// </summary>
    public abstract class AppGroupButtonFunctionsData : StatusLabelAppGroupData
    {
        /// <summary>
        /// Sets no button functions itself; EnableData, for one, sets them in its own constructor.
        /// </summary>
        protected AppGroupButtonFunctionsData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes) : base(cBusEDLTWidget, widgetPrefix, attributes) { }

        [TypeConverter(typeof(CBusLogicModel.CBusObjects.MacroFunctionTypeTypeConverter))]
        [DisplayName("Dual Function")]
        [Category("Function")]
        [Editor(typeof(KeyFunctionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public string DualButtonMacrofunction
        {
            get
            {
                // The text form is "left|right" with the two function numbers, for example
                // "10|23".
                string dualButtonMacrofunction = LeftButtonMacrofunction + "|" + RightButtonMacrofunction;

                // Running the flag computation on each read keeps the flags current when bytes 7
                // or 8 were changed directly, but any flag that flips to true here also writes its
                // default value.
                SetKeyFunctionDefaults();

                return dualButtonMacrofunction;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // The same value is ignored early so that defaults are not set again.
                if (value == DualButtonMacrofunction)
                {
                    return;
                }

                // Split keeps empty parts, so "5|" gives the parts "5" and "" and the right
                // function becomes 0; text with more than two parts uses only the first two.
                string[] functionList = value.Split('|');

                // A part that is missing or not a number becomes 0 through TryParse; only a part
                // that is absent altogether keeps 255.
                int leftButton = 255;
                int rightButton = 255;

                // Split always returns at least one element, so the left side is always parsed;
                // "12" alone sets left 12 and right 255.
                if (functionList.Length > 0)
                {
                    int.TryParse(functionList[0], out leftButton);
                }
                if (functionList.Length > 1)
                {
                    int.TryParse(functionList[1], out rightButton);
                }

                // Compared before the writes below, because afterwards both sides would always
                // match.
                bool changed = !(LeftButtonMacrofunction == leftButton && RightButtonMacrofunction == rightButton);
                LeftButtonMacrofunction = leftButton;
                RightButtonMacrofunction = rightButton;

                // Defaults are only reset when a function really changed, so existing levels stay
                // as they are.
                if (changed)
                {
                    SetKeyFunctionDefaults();
                }
            }
        }

        /// <summary>
        /// Stops at the first function that needs the input; the result comes from the function
        /// last found, so one function may override the other.
        /// </summary>
        public bool InputValueIsEditable(MicroFunctions.InputValues inputValueToCheck)
        {
            // Example: if the left function is met first and lacks the input, result is false with
            // count 1; if the right function is met later and has it, result turns true and the
            // loop stops.
            bool result = false;
            int foundCount = 0;

            foreach (var kvp in MacroFunctionTypes.MacroFunctions)
            {
                if (kvp.Key == LeftButtonMacrofunction)
                {

                    result = kvp.Value.HasInputvalue(inputValueToCheck);
                    foundCount++;
                }

                if (kvp.Key == RightButtonMacrofunction)
                {
                    result = kvp.Value.HasInputvalue(inputValueToCheck);
                    foundCount++;
                }

                // A function number with no table entry never counts, so the loop then runs to the
                // end; when both numbers are equal, the one matching entry raises the count to 2
                // at once.
                if (result || foundCount >= 2)
                {
                    break;
                }
            }
            // False when neither number appears in the table.
            return result;
        }

        [DisplayName("Macro Function")]
        [Description("Select a function to trigger the selected level with.")]
        [TypeConverter(typeof(CBusLogicModel.CBusObjects.MacroFunctionTypeTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(0)]
        [Category("Function")]
        [Editor(typeof(KeyFunctionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual int LeftButtonMacrofunction
        {
            get
            {
                // Byte 7 holds the left function number as stored, with no check against the
                // function table.
                return WidgetByte(7).ValueAsInt;
            }
            set
            {
                // Writes only on a real change, so an equal value leaves byte 7 untouched.
                if (LeftButtonMacrofunction != value)
                {
                    WidgetByte(7).ValueAsInt = value;
                }
            }
        }

        [DisplayName("Macro Function B")]
        [DefaultValue(0)]
        [Description("Select a function to trigger the selected level down.")]
        [TypeConverter(typeof(CBusLogicModel.CBusObjects.MacroFunctionTypeTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Function")]
        [Editor(typeof(KeyFunctionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int RightButtonMacrofunction
        {
            get
            {
                // Byte 8 holds the right (B) function number, read and written the same way as the
                // left.
                return WidgetByte(8).ValueAsInt;
            }
            set
            {
                if (RightButtonMacrofunction != value)
                {
                    WidgetByte(8).ValueAsInt = value;
                }
            }
        }

        /// <summary>
        /// Works out which inputs the chosen functions use; each flag that turns on resets its
        /// value to a default.
        /// </summary>
        protected virtual void SetKeyFunctionDefaults()
        {
            // Each assignment goes through a flag setter, so an input that is newly needed gets
            // its default here, while one no longer needed keeps its last value.
            RampRateEditable = InputValueIsEditable(MicroFunctions.InputValues.RampRate);
            TargetLevel1Editable = InputValueIsEditable(MicroFunctions.InputValues.TargetLevel1);
            TargetLevel2Editable = InputValueIsEditable(MicroFunctions.InputValues.TargetLevel2);
            OffsetEditable = InputValueIsEditable(MicroFunctions.InputValues.Offset);

            // One notice named InputValues is raised after all four flags are set, not one for
            // each flag.
            NotifyPropertyChanged("InputValues");
        }
        /// <summary>
        /// Starts true, so the first computation writes no ramp rate default when the functions
        /// need the ramp rate; only a flip from false to true does.
        /// </summary>
        private bool _rampRateEditable = true;

        [Browsable(false)]
        [DefaultValue(true)]
        [DisplayName("Ramp Rate Editable")]
        [Description("Enable or disable the ability for installer to select a different Ramp Rate. Some functions don't need this value, so changing this item will display it as empty space.")]
        [Category("Function")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool RampRateEditable
        {
            get
            {
                return _rampRateEditable;
            }
            set
            {
                if (_rampRateEditable != value)
                {
                    _rampRateEditable = value;
                    if (_rampRateEditable)
                    {
                        // Default ramp rate when it becomes editable.
                        RampRate = 1;
                    }
                }
            }
        }
        private bool _targetLevel1Editable = true;
        [Browsable(false)]
        [DefaultValue(true)]
        [DisplayName("Target Level 1 Editable")]
        [Category("Level Target A")]
        [Description("Enable or disable the ability for installer to select a different level target as the default value. Some functions require it to be locked and the default value value selected depending on the functions to be used. Changing this item will display it as empty space.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public virtual bool TargetLevel1Editable
        {
            get
            {
                return _targetLevel1Editable;
            }
            set
            {
                if (_targetLevel1Editable != value)
                {
                    _targetLevel1Editable = value;
                    if (_targetLevel1Editable)
                    {
                        // Goes through the virtual method, so a subclass can change the level 1
                        // default.
                        SetTargetLevel1Default();
                    }
                }
            }
        }

        public virtual void SetTargetLevel1Default()
        {
            TargetLevel1 = 255;
        }

        private bool _targetLevel2Editable = true;
        [DisplayName("Target Level 2 Editable")]
        [Browsable(false)]
        [DefaultValue(true)]
        [Category("Level Target B")]
        [Description("Enable or disable the ability for installer to select a different level target as the default value. Some functions require it to be locked and the default value value selected depending on the functions to be used. Changing this item will display it as empty space.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public virtual bool TargetLevel2Editable
        {
            get
            {
                return _targetLevel2Editable;
            }
            set
            {
                if (_targetLevel2Editable != value)
                {
                    _targetLevel2Editable = value;
                    if (_targetLevel2Editable)
                    {
                        // Writes 255 directly rather than calling SetTargetLevel2Default, so
                        // overriding that method does not change what this setter writes.
                        TargetLevel2 = 255;
                    }
                }
            }
        }

        public virtual void SetTargetLevel2Default()
        {
            TargetLevel2 = 255;
        }

        private bool _offsetEditable = true;
        [DisplayName("Offset Editable")]
        [Browsable(false)]
        [DefaultValue(true)]
        [Category("Offsets")]
        [Description("Enable or disable the ability for installer to select a different offset as the default value. Some functions require it. Changing this item will display it as empty space.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool OffsetEditable
        {
            get
            {
                return _offsetEditable;
            }
            set
            {
                if (_offsetEditable != value)
                {
                    _offsetEditable = value;
                    if (_offsetEditable)
                    {
                        // Default offset when it becomes editable.
                        Offset = 25;
                    }
                }
            }
        }

        /// <summary>
        /// Plain stored values here; EnableData overrides the two target levels to live in widget
        /// bytes 9 and 10, while ramp rate and offset stay as in-memory auto-properties.
        /// </summary>
        public virtual int RampRate { get; set; }

        public virtual int TargetLevel1 { get; set; }
     
        public virtual int TargetLevel2 { get; set; }

        public virtual int Offset { get; set; }

        #region defaults
        /// <summary>
        /// After the base resets, writes application variant 0 and group 255 again; the group byte
        /// is then already 255, so the group setter finds no change and does nothing.
        /// </summary>
        public override void SetToDefault()
        {
            base.SetToDefault();
            ApplicationVariant = 0;
            GroupAddress = 255;
        }
        #endregion
    }
}
