/*
 * Maps raw widget bytes to the settings of a scene button. The bytes are the two button
 * macrofunctions (7 and 8), ramp rate and offset (9 and 10), label and status indexes (11 and 12,
 * which double as variant numbers), status icons (2 and 3), a scene item (6) and the nine scene
 * slots. Every "Editable" property goes through InputValueIsEditable, which matches both button
 * bytes against MacroFunctionTypes.MacroFunctions. The class listens to its own PropertyChanged,
 * so a change to either button also raises RampRateEditable. GetDynamicIcons resolves each picked
 * scene through the unit's scenes and the trigger application to a level, and collects that
 * level's tags for the selected variant.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;
using CBusLogicModel.Utilities;
using CBusLogicModel.Units.EDLT.Utilities;
using static CBusLogicModel.Units.EDLT.Utilities.MicroFunctions;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;


namespace CBusLogicModel.Units.EDLT.WidgetData
{
    /// <summary>
    /// Scene button data: two button macrofunctions, a list of up to nine scenes stored in bytes 13
    /// to 21 where 255 ends the list, the scene cycle flag in bit 7 of byte 1, and label and status
    /// variants.
    /// </summary>
    public class SceneData : StatusLabelTypeData, IWidgetDataStatusLabelValue, IWidgetDataStatusLabelDisplay
    {
        /// <summary>
        /// Fixed list of the nine scene attribute objects, filled once in the constructor and never
        /// cleared. GetDynamicIcons reads the scenes from here rather than from SceneCycle, so it
        /// does not rewrite any bytes.
        /// </summary>
        private readonly BindingList<PPAttribute> _sceneCycleFull = new BindingList<PPAttribute>();
        /// <summary>
        /// A single reused instance that SceneCycle clears and refills on every read, so anyone
        /// holding a reference sees its contents change after the next read.
        /// </summary>
        private readonly BindingList<PPAttribute> sceneCycle = new BindingList<PPAttribute>();

        public SceneData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes) :
            base(cBusEDLTWidget, widgetPrefix, attributes)
        {
            // The full list holds the nine attribute objects themselves, so changes made through
            // it write straight into the widget bytes.
            for (int i = 0; i < 9; i++)
            {
                SceneCyclesFull.Add(WidgetByte(13 + i));
            }
            // Subscribing to its own event lets this_PropertyChanged turn button changes into
            // follow-up notifications. It is attached after the base constructor has run.
            PropertyChanged += this_PropertyChanged;
        }

        public string SceneCycleStateLabel
        {
            get
            {
                // The caption follows the same test as SceneCycleSelectionEditable: "Scene Cycle
                // List" when either button's macrofunction takes a scene cycle list, otherwise
                // "Scene".
                var InputValueIsEditable = this.InputValueIsEditable(InputValues.SceneNumberCycleList);
                return InputValueIsEditable ? "Scene Cycle List" : "Scene";
            }
        }

        public string DualButtonMacrofunction
        {
            get
            {
                // Only formats the two bytes and never validates or writes back, so left 15 and
                // right 16 give "15|16" even when that pair is not in an allowed list.
                var dualKeyMacroFunctionString = LeftButtonMacrofunction + "|" + RightButtonMacrofunction;
                return dualKeyMacroFunctionString;
            }

            set
            {
                if (value == null)
                {
                    return;
                }
                // For example, "12|34" gives left 12 and right 34. "7" gives left 7 and leaves
                // right at 255. "x|3" makes TryParse write 0 to left and gives right 3.
                var macroFuncionValues = value.Split('|');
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
                // Left is written before right, and each write that changes a byte raises its own
                // event, so RampRateEditable can be raised twice.
                LeftButtonMacrofunction = leftMf;
                RightButtonMacrofunction = rightMf;
                // Only the editability notification is raised here; each button setter raises its
                // own change when its value differs.
                NotifyPropertyChanged("SceneSingleSelectionEditable");
            }
        }


        public int LeftButtonMacrofunction
        {
            get { return WidgetByte(7).ValueAsInt; }
            set
            {
                // Comparing with the current byte means writing the same value raises nothing, and
                // this_PropertyChanged is not triggered.
                if (LeftButtonMacrofunction != value)
                {
                    WidgetByte(7).ValueAsInt = value;
                    NotifyPropertyChanged("LeftButtonMacrofunction");
                }
            }
        }

        public int RightButtonMacrofunction
        {
            get { return WidgetByte(8).ValueAsInt; }
            set
            {
                if (RightButtonMacrofunction != value)
                {
                    WidgetByte(8).ValueAsInt = value;
                    NotifyPropertyChanged("RightButtonMacrofunction");
                }
            }
        }

        /// <summary>
        /// True when at least one button's matched macrofunction accepts a scene cycle list.
        /// </summary>
        public bool SceneCycleSelectionEditable
        {
            get
            {
                var MfEditable = InputValueIsEditable(InputValues.SceneNumberCycleList);
                return  (MfEditable);
            }
        }

        public bool SceneSingleSelectionEditable
        {
            get
            {
                // The exact negation of SceneCycleSelectionEditable, so one of the two selection
                // modes is always editable and the other is not.
                return !InputValueIsEditable(InputValues.SceneNumberCycleList);
            }
        }

        public int SceneCycleVariant
        {
            get
            {
                // Shifting right by 7 and masking with 1 isolates the top bit: 0x85 gives 1 and
                // 0x05 gives 0.
                return (WidgetByte(1).ValueAsInt >> 7) & 1;
            }
            set
            {
                int sceneDispayVarAndAttributes = WidgetByte(1).ValueAsInt;
                // Replaces bit 7 while keeping bits 0 to 6. For example, byte 1 = 0x05 with value
                // 1 gives 0x85. Values other than 0 or 1 would spill past bit 7.
                WidgetByte(1).ValueAsInt = (value << 7) + (sceneDispayVarAndAttributes & 127);

            }
        }

        /// <summary>
        /// This property and SceneCycleVariantSelect are opposite bool views of the same bit,
        /// suited to a pair of radio buttons. Setting either one false selects the other state.
        /// </summary>
        public bool NotSceneCycleVariantSelect
        {
            get
            {
                return (SceneCycleVariant == 0);
            }
            set
            {
                if (value == true)
                {
                    SceneCycleVariant = 0;
                }
                else
                {
                    SceneCycleVariant = 1;
                }
            }
        }

        public bool SceneCycleVariantSelect
        {
            get
            {
                return (SceneCycleVariant == 1);
            }
            set
            {
                if (value == true)
                {
                    SceneCycleVariant = 1;
                }
                else
                {
                    SceneCycleVariant = 0;
                }
            }
        }

        public int RampRate
        {
            get { return WidgetByte(9).ValueAsInt; }
            set { WidgetByte(9).ValueAsInt = value; }
        }

        public bool RampRateEditable
        {
            // Re-raised by this_PropertyChanged whenever either button macrofunction changes.
            get { return InputValueIsEditable(InputValues.RampRate); }
        }

        public int Offset
        {
            get { return WidgetByte(10).ValueAsInt; }
            set { WidgetByte(10).ValueAsInt = value; }
        }

        public bool OffsetEditable
        {
            get { return InputValueIsEditable(InputValues.Offset); }
        }

        /// <summary>
        ///     This is just a wrapper for pa ony, to hide the native bytes array from user
        /// </summary>
        public BindingList<PPAttribute> SceneCycle
        {
            // Reading this property rebuilds the list. Entries 0 to 8 are taken up to the first
            // out-of-range byte, and every later byte is then forced to 255. For example, 2, 300,
            // 4 becomes the list [2], and the bytes that follow are set to 255. Events are paused
            // so clearing and refilling raise no list notifications.
            get
            {
                sceneCycle.RaiseListChangedEvents = false;
                sceneCycle.Clear();
                int attributeIndex = 0;
                bool FullSceneCycle = false;
                while (attributeIndex < 9 && FullSceneCycle == false)
                {
                    // When a byte falls outside 0 to 8, the loop stops but the index has already
                    // moved past it. That byte keeps its value, for example a 255 terminator, and
                    // only the bytes after it are reset.
                    if (SceneCycleAddScene(WidgetByte(13 + attributeIndex)) == false)
                    {
                        FullSceneCycle = true;
                    }
                    attributeIndex++;
                }
                while (attributeIndex < 9)
                {
                    WidgetByte(13 + attributeIndex).ValueAsInt = 255;
                    attributeIndex++;
                }
                sceneCycle.RaiseListChangedEvents = true;
                return sceneCycle;
            }
        }

        public bool SelectLabelVariantsEnabled
        {
            get
            {
                // Label display type 0xa enables selection of a label variant, while types 1 and 2
                // enable the DLT variants below.
                return LabelDisplayType == 0xa;
            }
        }

        public bool DltVariantsEnabled
        {
            get
            {
                bool EditAndDisplay = LabelDisplayType == 0x1 || LabelDisplayType == 0x2;
                return EditAndDisplay;
            }
        }

        public bool SelectStatusVariantsEnabled
        {
            get
            {
                return StatusDisplayType == 0x5;
            }
        }

        public int SceneItem
        {
            get
            {
                return WidgetByte(6).ValueAsInt;
            }
            set
            {
                WidgetByte(6).ValueAsInt = value;
            }
        }

        public int StatusIconOnIndex
        {
            get
            {
                return WidgetByte(2).ValueAsInt;
            }
            set
            {
                WidgetByte(2).ValueAsInt = value;
            }
        }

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

 
        /// <summary>
        /// Exposes the fixed nine-entry list, so edits made through it go straight to bytes 13 to
        /// 21 without the truncation that SceneCycle applies.
        /// </summary>
        public BindingList<PPAttribute> SceneCyclesFull
        {
            get
            {
                return _sceneCycleFull;
            }
        }

        /// <summary>
        /// Scene0 to Scene8 read and write single slots directly. After a direct write, the next
        /// read of SceneCycle still drops everything from the first out-of-range slot onward.
        /// </summary>
        public int Scene0
        {
            get
            {
                return WidgetByte(13).ValueAsInt;
            }
            set
            {
                WidgetByte(13).ValueAsInt = value;
            }
        }

        public int Scene1
        {
            get
            {
                return WidgetByte(14).ValueAsInt;
            }
            set
            {
                WidgetByte(14).ValueAsInt = value;
            }
        }

        public int Scene2
        {
            get
            {
                return WidgetByte(15).ValueAsInt;
            }
            set
            {
                WidgetByte(15).ValueAsInt = value;
            }
        }

        public int Scene3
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

        public int Scene4
        {
            get
            {
                return WidgetByte(17).ValueAsInt;
            }
            set
            {
                WidgetByte(17).ValueAsInt = value;
            }
        }

        public int Scene5
        {
            get
            {
                return WidgetByte(18).ValueAsInt;
            }
            set
            {
                WidgetByte(18).ValueAsInt = value;
            }
        }

        public int Scene6
        {
            get
            {
                return WidgetByte(19).ValueAsInt;
            }
            set
            {
                WidgetByte(19).ValueAsInt = value;
            }
        }

        public int Scene7
        {
            get
            {
                return WidgetByte(20).ValueAsInt;
            }
            set
            {
                WidgetByte(20).ValueAsInt = value;
            }
        }

        public int Scene8
        {
            get
            {
                return WidgetByte(21).ValueAsInt;
            }
            set
            {
                WidgetByte(21).ValueAsInt = value;
            }
        }

        public bool ScenesAvailable
        {
            get
            {
                // Counts the scenes defined on the unit, not the scenes picked in this widget.
                return ParentWidget.Unit.Scenes.Count > 0;
            }
        }

        public bool CanAddScene
        {
            get
            {
                // Each call rebuilds the cycle list and may rewrite trailing bytes.
                return SceneCycle.Count < 9;
            }
        }

        public bool CanRemoveScene
        {
            get
            {
                // Reading SceneCycle here rebuilds the list as well, so this check can also reset
                // trailing bytes.
                return SceneCycle.Count > 0;
            }
        }

        public override int LabelValueIndex
        {
            get { return WidgetByte(11).ValueAsInt; }
            set { WidgetByte(11).ValueAsInt = value; }
        }

        public override int StatusValueIndex
        {
            get
            {
                return WidgetByte(12).ValueAsInt;
            }
            set
            {
                // Writes only when the value differs and raises no notification of its own.
                bool valueChanged = (WidgetByte(12).ValueAsInt != value);
                if (valueChanged == true)
                {
                    WidgetByte(12).ValueAsInt = value;
                }
            }
        }

        public virtual string StatusValueText
        {
            get
            {

                // Indexes outside 0 to 63, such as the 0xff used for "no label", read as empty
                // text instead of indexing StaticLabels.
                if (StatusValueIndex >= 0 && StatusValueIndex <= 63)
                {
                    return ParentWidget.Unit.StaticLabels[StatusValueIndex].Name;
                }
                return "";
            }

            set
            {
                // Writing the current text again leaves the index untouched.
                if ((value != StatusValueText) && (value != null))
                {
                    // The index comes from the unit's static text lookup for the given text.
                    StatusValueIndex = ParentWidget.Unit.GetStaticTextIndex(value);
                }
            }
        }

        public BindingList<DataStore> LabelVariants
        {
            get
            {
                // Built anew on each read, with four entries whose text "1" to "4" is paired with
                // the values 0 to 3.
                return new BindingList<DataStore>
                {
                    new DataStore("1", 0),
                    new DataStore("2", 1),
                    new DataStore("3", 2),
                    new DataStore("4", 3),
                };
            }
        }

        /// <summary>
        /// The label variant shares byte 11 with LabelValueIndex, and the status variant shares
        /// byte 12 with StatusValueIndex.
        /// </summary>
        public int SelectedLabelVariant
        {
            get
            {
                return WidgetByte(11).ValueAsInt;
            }
            set
            {
                WidgetByte(11).ValueAsInt = value;
            }
        }

        public BindingList<DataStore> StatusVariants
        {
            get
            {
                return new BindingList<DataStore>
                {
                    new DataStore("1", 0),
                    new DataStore("2", 1),
                    new DataStore("3", 2),
                    new DataStore("4", 3),
                };
            }
        }

        public bool ShowStatusVariants
        {
            get
            {
                // Uses the same test as DynamicFunctionSelected: status display types 6 and 7.
                bool StaticVariants = this.StatusDisplayType == 6 || this.StatusDisplayType == 7;
                return StaticVariants;
            }
        }

        public int SelectedStatusVariant
        {
            get
            {
                return WidgetByte(12).ValueAsInt;

            }
            set
            {
                WidgetByte(12).ValueAsInt = value;
            }
        }

        public override HashSet<int> GetUsedStaticText()
        {
            // The status index is added only for status display type 5. No label index is added
            // here.
            var usedStaticText = base.GetUsedStaticText();
            if (StatusDisplayType == 0x5)
            {
                usedStaticText.Add(StatusValueIndex);
            }
            return usedStaticText;
        }
        private void this_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to either button can change whether the ramp rate applies.
            if (e.PropertyName == "LeftButtonMacrofunction" || e.PropertyName == "RightButtonMacrofunction")
            {
                NotifyPropertyChanged("RampRateEditable");
            }
            // A change to the selected application groups can change whether a scene cycle list
            // applies, so that editability is raised again.
            if (e.PropertyName == "SelectedApplicationGroups")
            {
                NotifyPropertyChanged("SceneCycleSelectionEditable");
            }
        }

        /// <summary>
        /// Walks the macrofunction table once. A matched entry that accepts the input stops the
        /// scan with true, and a matched entry that does not accept it leaves the scan going. The
        /// result is true if either button's entry accepts the input, whatever the table order. For
        /// example, if left lacks the input and right has it, the result is true. A button with no
        /// entry in the table adds nothing.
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

        /// <summary>
        ///     Used to convert the single scene byte to a collection.
        /// </summary>
        private bool SceneCycleAddScene(PPAttribute ppAtt)
        {
            {
                // Only scene numbers 0 to 8 are accepted. 255, negative values and anything above
                // 8 return false, and that ends the list.
                if (ppAtt.ValueAsInt < 9 && ppAtt.ValueAsInt > -1)
                {
                    sceneCycle.Add(ppAtt);
                    return true;
                }
                return false;
            }
        }

        public override void SetToDefault()
        {
            base.SetToDefault();
            // 255 in the first slot makes the scene cycle list empty.
            Scene0 = 0xff;
            // Going through the setter writes both button bytes, raises their change notifications
            // and SceneSingleSelectionEditable, and then RampRateEditable through
            // this_PropertyChanged.
            DualButtonMacrofunction = CommonConstants.DualKeyMacroFunctionsScene[0].Value;
            StatusIconOffIndex = 37;
            StatusIconOnIndex = 38;
        }

        public override string GetHelpContextId()
        {
            // Units with catalog number R5045ED use a separate set of help context ids. All other
            // units use the EDLT ids.
            if (ParentWidget.Unit.CatalogNumber == "R5045ED")
            {
                return SyvenexHelpContextIds.EdltScenesWidget;
            }
            return EDLTHelpContextIds.EdltScenesWidget;
        }

        public bool DynamicFunctionSelected
        {
            get
            {
                return (StatusDisplayType == 6 || StatusDisplayType == 7);
            }
        }

        public bool DynamicLabelSelected
        {
            get
            {
                return LabelDisplayType == 1 || LabelDisplayType == 2;
            }
        }

        public override HashSet<TagDLT> GetDynamicIcons()
        {
            // Both passes add to one set, so a tag found by both the label and the status pass
            // appears once.
            var labels = new HashSet<TagDLT>();
            if (DynamicLabelSelected)
            {
                // Scene bytes are zero based while SceneIndex is one based, hence the +1. A 255
                // byte marks the end of the list.
                foreach(var pickedScene in _sceneCycleFull)
                {
                    // This pass stops only at 0xff. A value such as 12 is still looked up, as
                    // SceneIndex 13.
                    if (pickedScene.ValueAsInt == 0xff)
                    {
                        break;
                    }
                    // Takes the first unit scene whose index matches. A picked scene with no match
                    // is skipped.
                    var sceneSelected = ParentWidget.Unit.Scenes.FirstOrDefault(x => x.SceneIndex == pickedScene.ValueAsInt + 1);

                    if (sceneSelected != null)
                    {
                        var triggerApp = ParentWidget.Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress, true);
                        if (triggerApp != null)
                        {
                            var triggerGroup = triggerApp.GetGroupByAddress(sceneSelected.TriggerGroup, false, false);
                            if (triggerGroup != null)
                            {
                                // The level is chosen by the scene's action selector within its
                                // trigger group. Only that level's tags whose Variant equals
                                // SelectedLabelVariant (byte 11) are kept.
                                var triggeredLevel = triggerGroup.GetLevelByAddress(sceneSelected.ActionSelector, false);
                                foreach( var item in triggeredLevel.TagsDLTAll)
                                {
                                    if (item.Variant == SelectedLabelVariant)
                                    {
                                        labels.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This pass reads the scene bytes directly and stops at the first byte outside 0 to 8,
            // matching the list that SceneCycle builds.
            if (DynamicFunctionSelected)
            {
                foreach (var pickedScene in _sceneCycleFull)
                {
                    // Stops at the first value outside 0 to 8, which is the same cut-off that
                    // SceneCycleAddScene uses.
                    if (pickedScene.ValueAsInt < 0 || pickedScene.ValueAsInt > 8)
                    {
                        break;
                    }
                    var sceneSelected = ParentWidget.Unit.Scenes.FirstOrDefault(x => x.SceneIndex == pickedScene.ValueAsInt + 1);
                    if (sceneSelected != null)
                    {
                        var triggerApp = ParentWidget.Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress, true);
                        if (triggerApp != null)
                        {
                            var triggerGroup = triggerApp.GetGroupByAddress(sceneSelected.TriggerGroup, false, false);
                            if (triggerGroup != null)
                            {
                                var triggeredLevel = triggerGroup.GetLevelByAddress(sceneSelected.ActionSelector, false);
                                foreach (var item in triggeredLevel.TagsDLTAll)
                                {
                                    // The status pass filters on SelectedStatusVariant, which is
                                    // byte 12.
                                    if (item.Variant == SelectedStatusVariant)
                                    {
                                        labels.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The set is empty when neither dynamic label nor dynamic function is selected, or
            // when no picked scene resolves to a level.
            return labels;
        }
    }
}
