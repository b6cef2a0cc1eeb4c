/*
 * Base data for widgets that show a status and a label, both packed into widget byte 1: the status
 * type sits in the low four bits and the label type in bits 4 to 6. For widgets other than
 * SceneData, the stored codes 6 and 7 (status) or 1 and 2 (label) are reported as the single value
 * 10. Writing 10 stores whatever variant the subclass returns. When a change alters the reported
 * type, the matching index is reset to 0 and notifications are raised.
 */
using System.ComponentModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;
using CBusLogicModel.Utilities;
using System.Linq;
using SharpLogger;
using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.Units.EDLT.Utilities;

namespace CBusLogicModel.Units.EDLT.WidgetData.BaseObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class StatusLabelTypeData : WidgetBaseData, IWidgetDataStatusLabelDisplay
    {
        protected StatusLabelTypeData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes) : base(cBusEDLTWidget, widgetPrefix, attributes) { }
        public int StatusDisplayType
        {
            get
            {
                // Low nibble of byte 1. For example, 0x36 gives 6, which a non-scene widget
                // reports as 10.
                int statusDisplayType = WidgetByte(1).ValueAsInt & 0x0F;

                if (GetType() != typeof (SceneData))
                {
                    if (statusDisplayType == 6 || statusDisplayType == 7)
                    {
                        return 10;
                    }
                }

                return statusDisplayType;
            }
            set
            {
                if (GetType() != typeof(SceneData))
                {
                    if (value == 10)
                    {
                        // Turns the shared value 10 back into a concrete stored code. If the
                        // subclass returns -1, 10 itself is stored.
                        int statusDisplayVariant = GetDynamicFunctionVariantType();
                        if (statusDisplayVariant > -1)
                        {
                            value = statusDisplayVariant;
                        }
                    }
                }

                int statusLabelDisplayType = WidgetByte(1).ValueAsInt;
                // Keeps the upper nibble so the label bits survive; for example, byte 0x23 with
                // value 5 becomes 0x25.
                int newValue = value + (statusLabelDisplayType & 0xF0);

                if (WidgetByte(1).ValueAsInt != newValue)
                {
                    // The reported type is read before the write so it can be compared afterwards,
                    // since several stored codes fold into 10.
                    int currentStatusDisplayType = StatusDisplayType;

                    WidgetByte(1).ValueAsInt = value + (statusLabelDisplayType & 0xF0);

                    NotifyPropertyChanged("StatusDisplayType");

                    if (currentStatusDisplayType != StatusDisplayType)
                    {
                        // A different display type makes the old index meaningless, so it goes
                        // back to 0.
                        StatusValueIndex = 0;

                        if (GetType() != typeof (SceneData))
                        {
                            if (StatusDisplayType == 10)
                            {
                                // For the dynamic type, the index is announced instead of the
                                // status text, and the setter stops here.
                                NotifyPropertyChanged("StatusValueIndex");
                                return;
                            }
                        }
                        NotifyPropertyChanged("StatusValueText");
                    }
                }

            }
        }
        public int LabelDisplayType
        {
            get
            {
                // Bits 4 to 6 of byte 1; bit 7 is not part of the label type.
                int labelDisplayType = ((WidgetByte(1).ValueAsInt >> 4) & 0x7);

                if (GetType() != typeof(SceneData))
                {
                    if (labelDisplayType == 1 || labelDisplayType == 2)
                    {
                        return 10;
                    }
                }

                return labelDisplayType;
            }
            set
            {
                if (GetType() != typeof(SceneData))
                {
                    if (value == 10)
                    {
                        int labelDisplayVariant = GetDynamicLabelVariantType();
                        if (labelDisplayVariant > -1)
                        {
                            value = labelDisplayVariant;
                        }
                    }
                }

                int statusLabelDisplayType = WidgetByte(1).ValueAsInt;
             
                // Mask 0x8F keeps bit 7 and the status nibble; for example, byte 0x95 with value 3
                // becomes 0x30 + 0x85 = 0xB5.
                int newValue = ((value << 4) + (statusLabelDisplayType & 0x8F));

                if (WidgetByte(1).ValueAsInt != newValue)
                {
                    int currentLabelDisplayType = LabelDisplayType;

                    WidgetByte(1).ValueAsInt = ((value << 4)  + (statusLabelDisplayType & 0x8F));

                    

                    NotifyPropertyChanged("LabelDisplayType");

                    if (currentLabelDisplayType != LabelDisplayType)
                    {
                        // Follows the same reset and notification order as StatusDisplayType, here
                        // for the label side.
                        LabelValueIndex = 0;

                        if (GetType() != typeof(SceneData))
                        {
                            if (LabelDisplayType == 10)
                            {
                                NotifyPropertyChanged("LabelValueIndex");
                                return;
                            }
                        }
                        
                        NotifyPropertyChanged("LabelValueText");
                    }
                }

            }
        }
        /// <summary>
        /// Per the description, indexes 6 to 63 refer to static text entries; subclasses can
        /// override how the value is stored.
        /// </summary>
        [Category("Display")]
        [DisplayName("Label Number")]
        [Description("Values from 6 and above will point to a label defined in the static text section with 63 being the last value.")]
        [DefaultValue(0)]
        public virtual int LabelValueIndex { get; set; }
        [Category("Display")]
        [DisplayName("Status Text Number")]
        [Description("Values from 6 and above will point to a label defined in the static text section with 63 being the last value.")]
        [DefaultValue(0)]
        public virtual int StatusValueIndex { get; set; }

        /// <summary>
        /// The default of -1 means there is no variant, so a write of 10 is stored as 10.
        /// </summary>
        public virtual int GetDynamicLabelVariantType()
        {
            return -1;
        }
        public virtual int GetDynamicFunctionVariantType()
        {
            return -1;
        }

        public override void UpdateLabelTypes()
        {
            // Assigning each reported value to itself re-runs the setters. A reported 10 is
            // rewritten with the subclass's current variant, while an unchanged value writes
            // nothing.
            StatusDisplayType = StatusDisplayType;
            LabelDisplayType = LabelDisplayType;
        }
        #region defaults
        public override void SetToDefault()
        {
            base.SetToDefault();
            // Base defaults are applied first. Both type fields are then cleared through the
            // setters, so the other bits of byte 1 are kept and notifications fire when a value
            // changes.
            StatusDisplayType = 0;
            LabelDisplayType = 0;
        }
        #endregion
    }
}
