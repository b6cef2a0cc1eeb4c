/*
 * Reads and writes the application choice in bit 7 of widget byte 1, the group address in byte 6
 * and the on and off status icons in bytes 2 and 3. It resolves these against the unit's network
 * to give the selected application, group and group variants. The constructor subscribes to the
 * unit's primary and secondary application attributes so that the application option list is
 * announced again when either changes, and DetachEventHandlers removes those subscriptions. Status
 * and label types of 10 are tied to the chosen group: the variant lists come from the group, and
 * the variant type overrides pick raw types by whether the chosen variant has an image. Several
 * getters write corrections back, so reading can change stored bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;
using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.Utilities;
using SharpLogger;

namespace CBusLogicModel.Units.EDLT.WidgetData.BaseObjects
{
    /// <summary>
    /// Adds application and group selection and text lookups to the status and label data.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class StatusLabelAppGroupData : StatusLabelTypeData, IDisposable
    {
        public BindingList<DataStore> _SelectableStatusVariants = new BindingList<DataStore>();

        public BindingList<DataStore> _SelectableLabelVariants = new BindingList<DataStore>();
        /// <summary>
        /// Follows changes to the unit's two applications so that the application options list
        /// refreshes; DetachEventHandlers removes these handlers.
        /// </summary>
        public StatusLabelAppGroupData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes) : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
            ParentWidget.Unit.GetPPAttribute("PrimaryApplication").PropertyChanged += ApplicationPropertyChanged;
            ParentWidget.Unit.GetPPAttribute("SecondaryApplication").PropertyChanged += ApplicationPropertyChanged;
        }
        [Browsable(false)]
        public bool SelectLabelVariantsEnabled
        {
            get
            {
                // Raw 1 and 2 are never returned for non-scene widgets because the getter maps
                // them to 10, but they stay in this test.
                return LabelDisplayType == 1 || LabelDisplayType == 2 || LabelDisplayType == 3 ||
                    LabelDisplayType == 10;
            }
        }
        [Browsable(false)]
        public bool SelectStatusVariantsEnabled
        {
            // Types 5 and 10 are the ones reachable for non-scene widgets; raw 6 and 7 come back
            // from the getter only when the instance is SceneData.
            get
            {
                return StatusDisplayType == 5 || StatusDisplayType == 6 || StatusDisplayType == 7 ||
                     StatusDisplayType == 10;
            }
        }

        [DisplayName("Label Text")]
        [Editor(typeof(TextProperyEditorControl), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Display")]
        [Description("Values from 6 and above will point to a label defined in the static text section.")]
        public virtual string LabelValueText
        {
            get
            {
                //if between the status labels
                if (LabelValueIndex < 0 || LabelValueIndex > 63)
                {
                    return "";
                }

                return ParentWidget.Unit.StaticLabels[LabelValueIndex].Name;
            }
            set
            {
                // Null is ignored; any other text is turned into an index by the unit's static
                // text lookup, and the text itself is not stored.
                if (value != null)
                    LabelValueIndex = ParentWidget.Unit.GetStaticTextIndex(value);
            }
        }
        [DisplayName("Status Text")]
        [Editor(typeof(TextProperyEditorControl), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Display")]
        [Description("Values from 6 and above will point to a label defined in the static text section.")]
        public virtual string StatusValueText
        {
            get
            {
                //if between the status labels
                if (StatusValueIndex < 0 || StatusValueIndex > 63)
                {
                    return "";
                }

                return ParentWidget.Unit.StaticLabels[StatusValueIndex].Name;
            }
            set
            {
                if (value != null)
                    StatusValueIndex = ParentWidget.Unit.GetStaticTextIndex(value);
            }
        }

        [Browsable(false)]
        public bool EnableSelectLabelVariant
        {
            get
            {
                // Variant selection needs a real group when the type is 10; 255 means no group.
                // Static types are always selectable.
                if (SelectedGroup != null && DynamicLabelSelected && SelectedGroup.AddressAsInt != 255)
                {
                    return true;
                }

                if (!DynamicLabelSelected)
                {
                    return true;
                }
                return false;
            }
        }
        [Browsable(false)]
        public bool EnableSelectStatusVariant
        {
            get
            {
                if (SelectedGroup != null && DynamicFunctionSelected && SelectedGroup.AddressAsInt != 255)
                {
                    return true;
                }

                if (!DynamicFunctionSelected)
                {
                    return true;
                }
                return false;
            }
        }
        [Browsable(false)]
        public bool DynamicLabelSelected
        {
            get
            {
                // Only the mapped value 10 counts, so raw 1 or 2 on a SceneData widget do not mark
                // a group-variant label.
                return LabelDisplayType == 10;
            }
        }
        [Browsable(false)]
        public bool DynamicFunctionSelected
        {
            get
            {
                return StatusDisplayType == 10;
            }
        }

        [Browsable(false)]
        [Category("Application and Group")]
        [DisplayName("Application (Select)")]
        [Description("Select which application your Enable needs as a source for the group to control.")]
        [DefaultValue(0)]
        public int ApplicationVariant
        {
            get
            {
                // Bit 7 of byte 1: 0 selects the primary application and 1 the secondary.
                return (WidgetByte(1).ValueAsInt >> 7) & 0x1;
            }
            set
            {

                // Example: byte 0x35 with value 1 becomes 0xB5, and goes back to 0x35 with value
                // 0.
                int statusLabelDisplayType = WidgetByte(1).ValueAsInt;
                // Keeps the low seven bits holding the status and label types.
                WidgetByte(1).ValueAsInt = (value << 7) + (statusLabelDisplayType & 0x7F);

                // The group list depends on the application, so it is announced; the byte is
                // written and the notice raised even when the bit does not change.
                NotifyPropertyChanged("SelectedApplicationGroups");
            }
        }

        [Category("Application and Group")]
        [DisplayName("Application Option")]
        [Description("Select which application your Enable needs as a source for the group to control.")]
        public BindingList<DataStore> Applications
        {
            get
            {
                // Option 0 is always the primary application; option 1 is added only when the
                // secondary application is set, which is any value other than 255.
                BindingList<DataStore> result = new BindingList<DataStore>
                {
                    new DataStore(ParentWidget.Unit.Network.GetApplicationByAddress(ParentWidget.Unit.GetPPAttribute("PrimaryApplication").ValueAsInt,true).Name, 0)
                };

                int secondaryApp = ParentWidget.Unit.GetPPAttribute("SecondaryApplication").ValueAsInt;
                if (secondaryApp != 255)
                {
                    result.Add(new DataStore(ParentWidget.Unit.Network.GetApplicationByAddress(secondaryApp, true).Name, 1));
                }

                return result;
            }
        }

        [Browsable(false)]
        public PPAttributeDataSourceLogic Group { get; set; }

        [Category("Application and Group")]
        [DisplayName("Group Option")]
        [Editor(typeof(GroupSelectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Change this value to select the group which your widget will control. ")]
        public int GroupAddress
        {
            get
            {
                CBusGroup cBusGroup = null;

                // Without widget data no lookup is made, so the group reads as 255 and 255 is also
                // written back.
                if (ParentWidget.WidgetData != null)
                {
                    // Byte 6 holds the group address; a group that cannot be resolved is written
                    // back as 255, so reading this property can change the stored data.
                    cBusGroup = ParentWidget.WidgetData.ParentWidget.Unit.Network.GetApplicationByAddress(SelectedApplication.ValueAsInt, true).GetGroupByAddress(WidgetByte(6).ValueAsInt, true, true);
                }

                if (cBusGroup == null)
                {
                    // Writing through the setter means the restore level copy and the type
                    // re-apply also run whenever the byte was not already 255.
                    GroupAddress = 255;
                    return (255);
                }

                return cBusGroup.AddressAsInt;

            }
            set
            {
                // An equal value does nothing, so the restore level and the types are only touched
                // on a real change.
                if (WidgetByte(6).ValueAsInt != value)
                {
                    WidgetByte(6).ValueAsInt = value;

                    // Copies the restore level from another widget on the same group so that
                    // widgets sharing a group agree.
                    ParentWidget.RestoreLevel = GetRestoreLevelForGroup(value);


                    // Whether a variant can be selected depends on a group being set, so that
                    // property is announced.
                    NotifyPropertyChanged("EnableSelectLabelVariant");

                    // Re-applying the types lets a type of 10 switch between the image and
                    // non-image raw values for the new group.
                    LabelDisplayType = LabelDisplayType;
                    StatusDisplayType = StatusDisplayType;
                }
            }
        }
        /// <summary>
        /// Returns the first other widget's restore level for that group, or 0 when no other widget
        /// uses it.
        /// </summary>
        private int GetRestoreLevelForGroup(int groupAddress)
        {
            // Each other widget's group is read through its GroupAddress getter, which may write
            // 255 into that widget's byte 6 when its group cannot be found.
            var unit = this.ParentWidget.Unit;

            foreach (var widget in unit.Widgets)
            {
                if (widget.WidgetData != null && widget.WidgetData is StatusLabelAppGroupData)
                {
                    var data = (StatusLabelAppGroupData)widget.WidgetData;
                    // The widget itself is skipped; passing 255 matches the first other widget
                    // that has no group.
                    if (data.GroupAddress == groupAddress && widget != this.ParentWidget)
                    {
                        return widget.RestoreLevel;
                    }
                }
            }
            return 0;
        }
        [Browsable(false)]
        public bool GroupIsEditable
        {
            get
            {
                // Reads the raw byte, unlike GroupAddress, so it makes no lookup and writes
                // nothing.
                return WidgetByte(6).ValueAsInt != 255;
            }
        }
        [Browsable(false)]
        [Category("Icons")]
        [DisplayName("Select Status Icon On")]
        [Editor(typeof(IconSelectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Select the On status icon displayed when the group is on. No selection will display as blank. Click the Edit Icon Datbase button to add, edit or remove icons from the list below.")]
        [DefaultValue(0)]
        public int StatusIconOnIndex
        {
            get
            {
                // Icon indexes are kept as the raw byte value, with no range check.
                return WidgetByte(2).ValueAsInt;
            }
            set
            {
                WidgetByte(2).ValueAsInt = value;
            }
        }

        [Browsable(false)]
        [Category("Icons")]
        [DisplayName("Select Status Icon Off")]
        [Editor(typeof(IconSelectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Select the Off status icon displayed when the group is off. No selection will display as blank. Click the Edit Icon Database button to add, edit or remove icons from the list below.")]
        [DefaultValue(0)]
        public int StatusIconOffIndex
        {
            get
            {
                return WidgetByte(3).ValueAsInt;
            }
            set
            {
                WidgetByte(3).ValueAsInt = value;
            }
        }

        [Browsable(false)]
        public CBusApplication SelectedApplication
        {
            get
            {
                return GetSelectedApplication();
            }
        }

        [Browsable(false)]
        public CBusGroup SelectedGroup
        {
            get
            {
                // Goes through GroupAddress, so each read can also trigger its 255 write-back; the
                // result is whatever the application gives for that address.
                return SelectedApplication.GetGroupByAddress(GroupAddress, true, false);
            }
        }

        public virtual CBusApplication GetSelectedApplication()
        {


            // With no parent widget the result is null, which SelectedApplicationGroups turns into
            // an empty list through its exception handler.
            if (ParentWidget == null)
            {
                return null;
            }

            // if secondary application is default set to primary.
            if (ApplicationVariant == 1 && ParentWidget.Unit.GetPPAttribute("SecondaryApplication").ValueAsInt == 255)
            {
                // Writes byte 1 and raises a change notice, so reading the application can alter
                // stored data when the secondary application has been cleared to 255.
                ApplicationVariant = 0;
            }

            if (ApplicationVariant == 0)
            {
                return ParentWidget.Unit.Network.GetApplicationByAddress(ParentWidget.Unit.GetPPAttribute("PrimaryApplication").ValueAsInt, true);
            }

            return ParentWidget.Unit.Network.GetApplicationByAddress(ParentWidget.Unit.GetPPAttribute("SecondaryApplication").ValueAsInt, true);
        }

        [Category("Application and Group")]
        [DisplayName(@"Group")]
        public BindingList<CBusGroup> SelectedApplicationGroups
        {
            get
            {
                try
                {

                    return SelectedApplication.Groups;
                }
                catch (Exception ex)
                {
                    // Any lookup failure is logged and returned as an empty group list instead of
                    // reaching the caller.
                    Log.LogException(ex);

                    return new BindingList<CBusGroup>();
                }
            }
        }

        [Browsable(false)]
        [Category("Application and Group")]
        [DisplayName("Group")]
        [Description("Set the level to control based on the selected group from within the selected Application.")]
        [TypeConverter(typeof(RestoreLevelTypeConverter))]
        public BindingList<DataStore> DynamicLabels
        {
            get
            {
                // get the selected group
                CBusGroup selectedGroup = SelectedGroup;

                // With no group, or group 255, there are no variants to choose from.
                if (selectedGroup == null || selectedGroup.AddressAsInt == 255)
                {
                    return new BindingList<DataStore>();
                }

                // A valid group gives its full variant list, which the variant type methods index
                // from 0 to 3.
                return SelectedGroup.DynamicAll;

            }
        }

        [DisplayName("Select Status Text")]
        [Browsable(false)]
        [Editor(typeof(CustomStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public bool SelectableStatusText
        {
            get
            {
                // Type 5 is the static selectable status text, the same type that
                // GetUsedStaticText in EnableData checks.
                if (StatusDisplayType == 5)
                {
                    return true;
                }

                return false;
            }
        }

        [DisplayName("Select Label Text")]
        [Browsable(false)]
        [Editor(typeof(CustomStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public bool SelectableLabelText
        {
            get
            {
                // Type 3 is the static selectable label text.
                if (LabelDisplayType == 3)
                {
                    return true;
                }

                return false;
            }
        }

        [DisplayName("Select Status Variant")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Select the status text label variant that displays in the status section. ")]
        public BindingList<DataStore> SelectableStatusVariants
        {
            get
            {
                // Type 10 lists the group's variants; every other type lists the unit's static
                // text suggestions.
                if (StatusDisplayType == 10)
                {
                    return DynamicLabels;
                }

                return ParentWidget.Unit.StaticTextSuggest;
            }
        }
        [DisplayName("Select Label Variant")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Select the label text label variant that displays in the label slice. ")]
        public BindingList<DataStore> SelectableLabelVariants
        {
            get
            {
                if (LabelDisplayType == 10)
                {
                    return DynamicLabels;
                }

                return ParentWidget.Unit.StaticTextSuggest;
            }
        }
        #region defaults
        public override void SetToDefault()
        {
            base.SetToDefault();

            // Application is reset before the group, so the group lookup uses the primary
            // application.
            ApplicationVariant = 0;
            GroupAddress = 255;
        }
        #endregion

        public override void AttachEventHandlers()
        {
        }

        public override void DetachEventHandlers()
        {
            // Until these lines run, the unit's application attributes keep references to this
            // object through the handlers.
            ParentWidget.Unit.GetPPAttribute("PrimaryApplication").PropertyChanged -= ApplicationPropertyChanged;
            ParentWidget.Unit.GetPPAttribute("SecondaryApplication").PropertyChanged -= ApplicationPropertyChanged;

            WidgetByte(1).PropertyChanged -= StatusLabelAppGroupData_PropertyChanged;
        }

        void StatusLabelAppGroupData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void ApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The option list is rebuilt on each read, so a notice is enough for it to show the
            // new application names.
            NotifyPropertyChanged("Applications");
        }

        

        public override int GetDynamicLabelVariantType()
        {
            // Variant indexes above 3 are reset to 0; the first variant with an image gives raw
            // type 2, otherwise 1.
            if (DynamicLabels != null && DynamicLabels.Count > LabelValueIndex)
            {
                // Example: four variants, index 2 and an image on variant 2 give 2; index 5 with
                // only four variants skips the block and returns 1 with no reset.
                if (LabelValueIndex < 0 || LabelValueIndex > 3)
                {
                    // Goes through the LabelValueIndex setter, which in EnableData may apply type
                    // 10 again and so call back into this method, now with index 0.
                    LabelValueIndex = 0;
                }

                if (DynamicLabels.Count > LabelValueIndex && DynamicLabels[LabelValueIndex].Image != null)
                {
                    return 2;
                }
            }

            return 1;
        }
        public override int GetDynamicFunctionVariantType()
        {
            // The same rule for status, giving raw 7 with an image and 6 without.
            if (DynamicLabels != null && DynamicLabels.Count > StatusValueIndex)
            {
                if (StatusValueIndex < 0 || StatusValueIndex > 3)
                {
                    StatusValueIndex = 0;
                }


                if (DynamicLabels.Count > StatusValueIndex && DynamicLabels[StatusValueIndex].Image != null)
                {
                    return 7;
                }
            }
            return 6;
        }

        /// <summary>
        /// Collects the group's icon tags whose variant matches the chosen label or status index,
        /// with no duplicates.
        /// </summary>
        public override HashSet<TagDLT> GetDynamicIcons()
        {
            HashSet<TagDLT> tagDLTs = new HashSet<TagDLT>();

            if (DynamicLabelSelected)
            {
                if (SelectedGroup != null && SelectedGroup.TagsDLTAll != null)
                {
                    foreach (var tagDLT in SelectedGroup.TagsDLTAll)
                    {
                        if (tagDLT.Variant == LabelValueIndex)
                            tagDLTs.Add(tagDLT);
                    }
                }
            }

            // When both types are 10, the tags for both indexes go into one set, and a tag that
            // matches both is kept once.
            if (DynamicFunctionSelected)
            {
                if (SelectedGroup != null && SelectedGroup.TagsDLTAll != null)
                {
                    foreach (var tagDLT in SelectedGroup.TagsDLTAll)
                    {
                        if (tagDLT.Variant == StatusValueIndex)
                            tagDLTs.Add(tagDLT);
                    }
                }
            }
            return tagDLTs;
        }

        public override string GetRestoreLevelText()
        {
            // No group gives empty text.
            if (GroupAddress == 255)
            {
                return "";
            }

            // Example: application "Lighting" and group "Hall" give "Lighting | Hall".
            return SelectedApplication.Name + " | " + SelectedGroup.Name;
        }

        public override CBusGroup GetGroup()
        {
            // The same lookup as the GroupAddress getter but with no 255 write-back; the lookup
            // result is returned as it is.
            var group = ParentWidget.WidgetData.ParentWidget.Unit.Network.GetApplicationByAddress(SelectedApplication.ValueAsInt, true).GetGroupByAddress(WidgetByte(6).ValueAsInt, true, true);

            return group;
        }
    }
}
