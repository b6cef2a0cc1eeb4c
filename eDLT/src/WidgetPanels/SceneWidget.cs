/*
 * Edits a scene widget of an EDLTUnit. The controls are bound to the widget's SceneData through
 * sceneDataBindingSource, and each handler reads that SceneData back from the same source.
 * SetUpDataSource attaches the data. The button and key handlers then change the scene cycle by
 * rewriting ValueAsInt in SceneCyclesFull slot by slot. After each change they reset both binding
 * sources so the grid and the dependent panels redraw.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CBusLogicModel;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData;

namespace eDLT.WidgetPanels
{
    public partial class SceneWidget : baseWidgePanels.BaseStatusLabel
    {
        #region Constructor

        public SceneWidget(EDLTUnit unit)
            : base(unit)
        {
            InitializeComponent();
            WidgetType = WidgetTypes.Scene;
        }

        #endregion

        #region Properties
        /// <summary>
        /// These four properties are snapshots that SetUpDataSource takes from the SceneData before
        /// binding. It uses them to put the same values back once the controls are bound.
        /// </summary>
        public int selectedLabelVar
        {
            set;
            get;
        }

        public int selectedStatusVar
        {
            set;
            get;
        }

        public string statusValueText
        {
            set;
            get;
        }

        public int statusValueIndex
        {
            set;
            get;
        }

        #endregion

        #region Setup Methods

        public override void SetUpDataSource()
        {
            // The designer already binds SelectedValue. ControlBindingsCollection rejects a second
            // binding to the same property, so the bindings must be cleared before they are added
            // again here.
            cmbGroup.DataBindings.Clear();
            base.SetUpDataSource();

            cmbGroup.DataBindings.Add("SelectedValue", sceneDataBindingSource, "SceneItem", true,
                                                                       DataSourceUpdateMode.OnPropertyChanged);
            cmbGroup.ValueMember = "ValueAsInt";
            cmbGroup.DisplayMember = "FormattedDisplay";
            cmbGroup.DataSource = scenesNameValueBindingSource;
            cmbGroup.DataBindings.Add("Visible", sceneDataBindingSource, "SceneSingleSelectionEditable", true,
                                                                       DataSourceUpdateMode.Never);
            cmbGroup.DataBindings.Add("Enabled", sceneDataBindingSource, "ScenesAvailable", true,
                                                                       DataSourceUpdateMode.Never);
            // The values are captured before DataSource is assigned. The restore steps further
            // down then put these pre-binding values back into the controls and the data.
            selectedLabelVar = (EDLTWidget.WidgetData as SceneData).SelectedLabelVariant;
            selectedStatusVar = (EDLTWidget.WidgetData as SceneData).SelectedStatusVariant;
            statusValueText = (EDLTWidget.WidgetData as SceneData).StatusValueText;
            statusValueIndex = (EDLTWidget.WidgetData as SceneData).StatusValueIndex;

            // This must come before the DataMember lines below, because those members are resolved
            // against this SceneData.
            sceneDataBindingSource.DataSource = EDLTWidget.WidgetData;
            // Mono drops a DataMember given while its parent source is still initializing (.NET keeps it): set again.
            sceneCycleBindingSource.DataMember = "SceneCycle";
            labelVariantsBindingSource.DataMember = "LabelVariants";
            statusVariantsBindingSource.DataMember = "StatusVariants";
            cmbVariants.SelectedValue = selectedLabelVar;
            cmbStatusVariants.SelectedValue = selectedStatusVar;
            scenesNameValueBindingSource.DataSource = _edltWidget.Unit.ScenesNameValue;
            scenesNameValueBindingSource1.DataSource = _edltWidget.Unit.ScenesNameValue;
            scenesNameValueBindingSource1.ResetBindings(false);
            scenesNameValueBindingSource.ResetBindings(false);
            // Passing true also refreshes the property metadata, not just the list contents.
            statusVariantsBindingSource.ResetBindings(true);
            (EDLTWidget.WidgetData as SceneData).StatusValueIndex = statusValueIndex;
            comboBoxStaticText1.Text = statusValueText;

        }
        #endregion

        #region UI Methods

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling DataError stops the grid's default error dialog. With Cancel false, the
            // grid carries on instead of holding focus in the bad cell.
            e.Cancel = false;

        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSceneItem();
                // Handled stops the grid from acting on the key itself.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Removes the selected entry by shifting each later slot of SceneCyclesFull down one place
        /// and writing 255 into slot 8. For example, values 3,5,1,255 with index 1 removed become
        /// 3,1,255,255. The grid row's position in SceneCycle is used as an index into
        /// SceneCyclesFull, so the two lists are taken to line up at the front.
        /// </summary>
        private void DeleteSceneItem()
        {
            PPAttribute currentItem =
                sceneCycleBindingSource.Current as PPAttribute;

            SceneData data = sceneDataBindingSource.DataSource as SceneData;

            if (currentItem != null && data != null)
            {
                int removedIndex = data.SceneCycle.IndexOf(currentItem);

                for (int inx = removedIndex; inx < data.SceneCyclesFull.Count; inx++)
                {
                    if (inx == 8)
                    {
                        data.SceneCyclesFull[inx].ValueAsInt = 255;
                    }
                    else
                    {
                        data.SceneCyclesFull[inx].ValueAsInt = data.SceneCyclesFull[inx + 1].ValueAsInt;
                    }
                }

                // Both sources are reset so that the grid and the bindings on SceneData, such as
                // CanAddScene and CanRemoveScene, pick up the new values.
                sceneCycleBindingSource.ResetBindings(false);
                sceneDataBindingSource.ResetBindings(false);
            }
        }


        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteSceneItem();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            SceneData data = sceneDataBindingSource.DataSource as SceneData;

            if (data != null)
            {
                bool foundPos = false;
                // Only slots 0 to 7 are scanned. The first slot holding a value above 7 gets 0,
                // and every later slot gets 255. For example, 2,4,255,9 becomes 2,4,0,255. If no
                // such slot exists, nothing changes.
                for (int inx = 0; inx < 8; inx++)
                {
                    if (!foundPos)
                    {
                        if (data.SceneCyclesFull[inx].ValueAsInt > 7)
                        {
                            data.SceneCyclesFull[inx].ValueAsInt = 0;
                            foundPos = true;
                        }
                    }
                    else
                    {
                        data.SceneCyclesFull[inx].ValueAsInt = 255;
                    }
                }

                // CurrencyManager clamps a position at or past the end to the last row. The
                // position is set both before and after the reset so the last row ends up
                // selected.
                sceneCycleBindingSource.CurrencyManager.Position = sceneCycleBindingSource.List.Count;
                sceneDataBindingSource.ResetCurrentItem();
                sceneCycleBindingSource.ResetBindings(false);
                sceneCycleBindingSource.CurrencyManager.Position = sceneCycleBindingSource.List.Count;
                sceneDataBindingSource.ResetBindings(false);
            }
        }

        private void buttonNoFocus1_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentCell == null)
            {
                return;
            }
            // The grid row index is used directly as the slot index in SceneCyclesFull.
            int pos = dataGridView1.CurrentCell.RowIndex;

            if (pos > 0)
            {
                SceneData data = sceneDataBindingSource.DataSource as SceneData;

                int currentVal = data.SceneCyclesFull[pos].ValueAsInt;
                int nextVal = data.SceneCyclesFull[pos - 1].ValueAsInt;
                // Swaps the values, not the items, so the list objects stay in place.
                data.SceneCyclesFull[pos - 1].ValueAsInt = currentVal;
                data.SceneCyclesFull[pos].ValueAsInt = nextVal;

                sceneDataBindingSource.ResetCurrentItem();
                sceneCycleBindingSource.ResetBindings(false);
                // Moves the selection with the entry, so pressing the button again keeps moving
                // the same entry.
                sceneCycleBindingSource.CurrencyManager.Position = pos - 1;
                sceneDataBindingSource.ResetBindings(false);
            }
        }

        private void buttonNoFocus2_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentCell == null)
            {
                return;
            }
            int pos = dataGridView1.CurrentCell.RowIndex;

            // Requiring pos below RowCount - 1 keeps pos + 1 within the rows the grid shows.
            if (pos < dataGridView1.RowCount - 1 && pos >= 0)
            {
                SceneData data = sceneDataBindingSource.DataSource as SceneData;

                int currentVal = data.SceneCyclesFull[pos].ValueAsInt;
                int nextVal = data.SceneCyclesFull[pos + 1].ValueAsInt;
                data.SceneCyclesFull[pos + 1].ValueAsInt = currentVal;
                data.SceneCyclesFull[pos].ValueAsInt = nextVal;

                sceneDataBindingSource.ResetCurrentItem();
                sceneCycleBindingSource.ResetBindings(false);
                sceneCycleBindingSource.CurrencyManager.Position = pos + 1;
                sceneDataBindingSource.ResetBindings(false);
            }
        }

        private void buttonNoFocus4_Click(object sender, EventArgs e)
        {
            // Scene editing is passed to the unit's panel, if one is open.
            FrmBaseUnit frmBaseUnit = EDLTPanelManager.GetPanel(_unit);

            if (frmBaseUnit != null)
            {
                frmBaseUnit.EditScenes();
            }
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView1 == null)
            {
                return;
            }
            // A combo-box cell otherwise commits only when the cell loses focus. Committing here
            // sends the new choice to the SceneCycle item as soon as it is picked.
            if (dataGridView1.IsCurrentCellDirty)
            {
                // This fires the validation and value changed events if in edit mode.
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        #endregion

    }
}
