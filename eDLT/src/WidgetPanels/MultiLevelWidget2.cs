using eDLT.Controls;
using eDLT.WidgetPanels.baseWidgePanels;
using LabelEditor;
using System;
using System.Windows.Forms;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Utilities;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;

namespace eDLT.WidgetPanels
{
    /// <summary>
    /// MultiLevelWidget2 - Widget for a group that is switched between one, two or three levels
    /// Functions : level thresholds, label type and label text, state icons and a status label per level
    /// </summary>
    public partial class MultiLevelWidget2 : baseWidgePanels.BaseWidget
    {
        #region Constructor
        /// <summary>
        /// constructor - create a instance of the widget
        /// </summary>
        /// <param name="unit">Unit that the widget belongs to</param>
        public MultiLevelWidget2(CBusLogicModel.Units.EDLT.EDLTUnit unit)
            :base(unit)
        {
            InitializeComponent();
            WidgetType = WidgetTypes.MultiLevel;

            //bind the visibility of the status and icon buttons
            pnlIcons.DataBindings.Add(new Binding("Visible", eDLTUnitBindingSource, "UseBigIcon", true, DataSourceUpdateMode.Never));
            // Threshold and status panels follow the level count: the low/medium row shows for two
            // or more levels, and the medium/high row only for three.
            pnlThreshold.DataBindings.Add(new Binding("Visible", multiLevelDataBindingSource, "TwoSpeedEditable", true, DataSourceUpdateMode.Never));
            pnlMedHigh.DataBindings.Add(new Binding("Visible", multiLevelDataBindingSource, "ThreeSpeedEditable", true, DataSourceUpdateMode.Never));

            pnlLowStatus.DataBindings.Add(new Binding("Visible", multiLevelDataBindingSource, "TwoSpeedEditable", true, DataSourceUpdateMode.Never));
            pnlMedStatus.DataBindings.Add(new Binding("Visible", multiLevelDataBindingSource, "ThreeSpeedEditable", true, DataSourceUpdateMode.Never));

            // The two threshold controls are linked to each other, the low/medium one as the lower
            // and the medium/high one as the higher. The designer gives them the ranges 1–253 and
            // 2–254, so there is room for the lower threshold to stay below the higher one.
            levelControl1.SetHigherLevelControl(levelControl2);
            levelControl2.SetLowerLevelControl(levelControl1);
        }

        /// <summary>
        /// Empty constructor, for the designer to see it
        /// </summary>
        public MultiLevelWidget2()
        {
            // Designer-only constructor. It has no unit, so the runtime bindings and the links
            // between the threshold controls are not set up.
            InitializeComponent();
            WidgetType = WidgetTypes.MultiLevel;
        }
        
        #endregion

        public override void SetUpDataSource()
        {
            // The data source can be set more than once,
            // so the bindings of the previous data source are removed first
            // to avoid multiple updates of the UI.
            Binding overridebinding = null;
            // Detaching the combo from its data object comes first, so that clearing and re-adding
            // bindings does not push values into the old widget data.
            this.comboImageTagDLT1.BindingDataSource = null;
            this.cmbGroup.DataBindings.Clear();
            // Only the "SelectedValue" binding of the label variant combo is removed. Its other
            // bindings come from the designer and must stay in place.
            foreach (Binding b in comboImageTagDLT1.DataBindings)
            {
                if (b.PropertyName == "SelectedValue")
                {
                    overridebinding = b;
                }
            }
            if (overridebinding != null)
            {
                this.comboImageTagDLT1.DataBindings.Remove(overridebinding);
            }

            // Base setup runs after the old bindings are gone and before the widget data is read,
            // because EDLTWidget.WidgetData is used straight after it.
            base.SetUpDataSource();

            this.multiLevelDataBindingSource.DataSource = this.EDLTWidget.WidgetData;
            // Mono drops a DataMember given while its parent source is still initializing (.NET keeps it), and
            // its combo keeps the empty list: both set again (no change on .NET).
            selectedApplicationGroupsBindingSource.DataMember = "SelectedApplicationGroups";
            selectableLabelVariantsBindingSource.DataMember = "SelectableLabelVariants";
            cmbGroup.DataSource = null;
            cmbGroup.DataSource = selectedApplicationGroupsBindingSource;

            var appGroupData = this.EDLTWidget.WidgetData as StatusLabelAppGroupData;
            if (appGroupData != null)
            {
                comboImageTagDLT1.BindingDataSource = appGroupData;

                // This replaces the designer's OnPropertyChanged group binding with an
                // OnValidation one. Writes now happen when the control validates, or through the
                // explicit WriteValue calls in the selection handlers.
                this.cmbGroup.DataBindings.Add("SelectedValue", appGroupData, "GroupAddress", true, DataSourceUpdateMode.OnValidation);
            }
        }

        #region UI Event Handlers

        /// <summary>
        /// Event handler: moves the group list to the selected item
        /// and writes the selected value to the data source straight away
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbGroup_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var groupBindingSource = cmbGroup.DataSource as BindingSource;
            // Moves the group list's current item to match the combo before the value is written,
            // so the binding source and the data agree on the selected group.
            groupBindingSource.CurrencyManager.Position = cmbGroup.SelectedIndex;
            if (cmbGroup.DataBindings["SelectedValue"] != null)
            {
                //And this trick provides rewrites the current item .
                cmbGroup.DataBindings["SelectedValue"].WriteValue();
            }
        }

        private void btnEditDynamicLabel_Click(object sender, EventArgs e)
        {
             // Opens the label editor for the dynamic label of the selected group

             var md = multiLevelDataBindingSource.DataSource as MultiLevelData;
             if ((md != null) && (md.LabelDisplayType == (int)ETagType.Dynamic))
             {
                 LabelsMain lm = new LabelsMain(_unit.Network, false);
                 // The label editor takes a one-based index, so LabelValueIndex 0 is passed as 1.
                 // ShowWindow returns before the form is closed and disposed, so the editor is
                 // expected to be modal.
                 lm.ShowWindow(this, md.GetSelectedApplication().AddressAsInt, md.GroupAddress, md.LabelValueIndex + 1, false, -1, false);
                 lm.Close();
                 lm.Dispose();
                 // Both tag lists are refreshed so that edits made in the label editor appear in
                 // the combos.
                 md.SelectedGroup.TagsDLT.ResetBindings();
                 md.SelectedGroup.DynamicAll.ResetBindings();
             }
        }

        /// <summary>
        /// Edit button on the group 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditGroup_Click(object sender, EventArgs e)
        {
            EditGroup();
        }

        /// <summary>
        /// Add button on the group
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            AddGroup();
        }

        /// <summary>
        /// Request the network to edit the selected group
        /// of the selected application
        /// </summary>
        private void EditGroup()
        {
            var appGroupData = EDLTWidget.WidgetData as StatusLabelAppGroupData;
            if (appGroupData != null)
            {
                _unit.Network.EditGroupRequest(appGroupData.SelectedApplication.AddressAsInt.ToString(), appGroupData.SelectedGroup.AddressAsInt.ToString());
            }
        }


        /// <summary>
        /// Request the network to add a new group to the selected application
        /// and select the new group in the drop down list
        /// </summary>
        private void AddGroup()
        {
            var appGroupData = EDLTWidget.WidgetData as StatusLabelAppGroupData;
            if (appGroupData != null)
            {
                // A null address means no group was added, and the selection is left as it is.
                string newGroupAddress = _unit.Network.AddGroupRequest(appGroupData.SelectedApplication.AddressAsInt.ToString(), "");
                if (newGroupAddress != null)
                {
                    int index = 0;
                    // This is a linear search by group value. The index counts every item so that
                    // it matches the combo and binding-source positions. If no item matches,
                    // nothing is selected.
                    foreach (CBusGroup group in cmbGroup.Items)
                    {
                        if (string.Equals(group.Value, newGroupAddress))
                        {
                            cmbGroup.SelectedIndex = index;
                            var groupBindingSource = cmbGroup.DataSource as BindingSource;
                            groupBindingSource.CurrencyManager.Position = index;
                            if (cmbGroup.DataBindings["SelectedValue"] != null)
                            {
                                cmbGroup.DataBindings["SelectedValue"].WriteValue();
                            }
                            break;
                        }
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the application list to the selected item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbApplication_SelectionChangeCommitted(object sender, EventArgs e)
        {
            BindingSource appBindingSource = cmbApplication.DataSource as BindingSource;
            appBindingSource.CurrencyManager.Position = cmbApplication.SelectedIndex;
        }

        private bool keeperThreadRunning;


        private void cmbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dynamic label update runs on a worker thread
            // and is marshalled back to the UI thread
            if (!this.keeperThreadRunning)
            {
                this.keeperThreadRunning = true;
                new System.Threading.Thread(delegate()
                {
                    this.updateGrpDynamicLabelManager();
                }).Start();
            }
        }


        /// <summary>
        /// Runs on a worker thread, then re-enters itself through Invoke so the control reads below
        /// happen on the UI thread. If the panel is already disposed, nothing is invoked and the
        /// flag stays set, so later selection changes start no new update.
        /// </summary>
        private void updateGrpDynamicLabelManager()
        {
              // A panel without a handle (not shown yet, or disposed) gives InvokeRequired false on the worker
              // thread too: its controls are not read from there; the pass is skipped.
              if (this.InvokeRequired || !this.IsHandleCreated)
              {
                  if (!this.IsHandleCreated)
                      keeperThreadRunning = false;
                  else if (!this.IsDisposed)
                  {
                      try
                      {
                          this.Invoke(new MethodInvoker(updateGrpDynamicLabelManager));
                      }
                      catch (Exception ex)
                      {
                          SharpLogger.Log.LogException(ex);
                      }
                  }
                  return;
              }

              var selectedCBusGroup = cmbGroup.SelectedItem as CBusGroup;
              // Groups whose tag name is "<Unused>" get no dynamic label update.
              if (selectedCBusGroup != null && selectedCBusGroup.TagName != "<Unused>")
              {
                  string labelType = cmbLabelType.Text;
                  string labelVariant = comboImageTagDLT1.DrawingString;

                  // The dynamic label is refreshed only when both combos are visible, the label
                  // type text is exactly "Dynamic Label/Icon" and the variant text is exactly "1 -
                  // <Default>". Renaming either display string turns this update off.
                  if ((cmbLabelType.Visible)
                      && (comboImageTagDLT1.Visible)
                      && (labelType == "Dynamic Label/Icon")
                      && labelVariant == "1 - <Default>")
                  {
                      Control parentForm = BaseAppGroupLabel.FindParentForm(this);
                      BaseAppGroupLabel.updateGrpDynamicLabel(this, selectedCBusGroup, this.multiLevelDataBindingSource.DataSource, _unit, parentForm.PointToScreen(parentForm.Location), parentForm.Size);
                  }
              }
              // The flag is cleared only after a UI-thread pass, so changes that arrive while an
              // update is queued are dropped, not queued again.
              this.keeperThreadRunning = false;
        }




        private void cmbLabelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dynamic label update runs on a worker thread
            // and is marshalled back to the UI thread
            if (!this.keeperThreadRunning)
            {
                this.keeperThreadRunning = true;
                new System.Threading.Thread(delegate()
                {
                    this.updateGrpDynamicLabelManager();
                }).Start();
            }
        }

        private void comboImageTagDLT1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.keeperThreadRunning)
            {
                this.keeperThreadRunning = true;
                new System.Threading.Thread(delegate()
                {
                    this.updateGrpDynamicLabelManager();
                }).Start();
            }
        }


        #endregion

    }


}
