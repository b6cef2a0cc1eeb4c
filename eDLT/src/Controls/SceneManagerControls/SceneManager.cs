/*
 * A user control for editing the scenes of the EDLTUnit bound to cBusEDLTUnitBindingSource. The
 * scenes grid picks the current scene. The items grid, the available-groups grid and the
 * scene-information combos all follow that scene through chained binding sources, and
 * scenesBindingSource_CurrentChanged rebinds the per-scene lists. Add, remove, copy, paste and
 * clear handlers change the scene's Items, then reset the bindings so the grids and the storage
 * labels recompute. Add and edit requests for groups and levels go through FormBaseUnit's network,
 * so FormBaseUnit must be set for those buttons to act. Level edits flow through UpdateAllLevels,
 * which can sync every item to one level and restarts a debounce timer whose Elapsed handler
 * writes levels to the groups' LiveLevel.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.EDLT;
using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.Units;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Utilities;
using LabelEditor;
using CustomControls;
using eDLT.WidgetPanels.baseWidgePanels;
using SharpLogger;

#endregion

namespace eDLT.Controls.SceneManagerControls
{
  public partial class SceneManager : UserControl
  {
    #region mouse emulate

    /// <summary>
    /// Win32 mouse_event, used by SceneItemsDataGrid_CellMouseDown to replay a left button release
    /// and press.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern void mouse_event(UInt32 dwFlags, UInt32 dx, UInt32 dy, UInt32 cButtons, UInt32 dwExtraInfo);

    /// <summary>
    /// Left-button press and release flag values passed to mouse_event.
    /// </summary>
    private const int MOUSEEVENTF_LEFTDOWN = 0x02;
    private const int MOUSEEVENTF_LEFTUP = 0x04;

    #endregion

    /// <summary>
    /// Snapshot filled by BtnCopyClick and read by BtnPasteClick; while it is null the paste button
    /// stays disabled.
    /// </summary>
    private EDLTScene edltSceneCopy;
    protected EDLTUnit _unit;
    /// <summary>
    /// Debounce timer for broadcasting levels. It is restarted on every edit and stops itself when
    /// it fires, so one broadcast follows each pause in editing. The control is set as the
    /// SynchronizingObject, so Elapsed is raised on the UI thread.
    /// </summary>
    readonly System.Timers.Timer redrawTimer = new System.Timers.Timer(25);

    /// <summary>
    /// InitializeComponent must run first, because every following line uses controls and binding
    /// sources it creates. The timer's SynchronizingObject is set before Elapsed is hooked.
    /// </summary>
    public SceneManager()
    {
      InitializeComponent();
      // The designer binds only the CommonConstants type; this instance supplies the real
      // RampRates list that the ramp rate combo column shows.
      commonConstantsBindingSource.DataSource = new CommonConstants();
      // Mono drops a DataMember set while its parent source is still initialising (the designer's
      // BeginInit/EndInit); they are set again once the parents are bound, as .NET keeps them.
      rampRatesBindingSource.DataMember = "RampRates";
      // Data members are reapplied only when the new DataSource is an EDLTUnit; assigning null or
      // another type leaves them as they are.
      cBusEDLTUnitBindingSource.DataSourceChanged += (s, e) => { if (Unit != null) SetDataMembers(); };
      BaseWidget.EnableFormatting(this);
      // Starting with no selected rows means add, remove and edit-group do nothing until the user
      // picks rows.
      CandidateGroupsDataGrid.ClearSelection();
      SceneItemsDataGrid.ClearSelection();

      redrawTimer.SynchronizingObject = this;
      redrawTimer.Elapsed += redrawTimer_Elapsed;
    }

    /// <summary>
    /// Every network request handler reads _unit.Network through this; when it is null those
    /// handlers skip the request but still reset their bindings.
    /// </summary>
    public FrmBaseUnit FormBaseUnit { get; set; }

    /// <summary>
    /// Parents are named before their children: Scenes comes before AvailableGroups and Items,
    /// which hang off scenesBindingSource, and TriggerGroups comes before Levels.
    /// </summary>
    private void SetDataMembers()
    {
      scenesBindingSource.DataMember = "Scenes";
      availableGroupsBindingSource.DataMember = "AvailableGroups";
      itemsBindingSource.DataMember = "Items";
      triggerGroupsBindingSource.DataMember = "TriggerGroups";
      levelsBindingSource.DataMember = "Levels";
      // DynamicAll stays unbound: nothing shows it, and Mono resets a third nested source from its parent's stale position.
      staticTextSuggestBindingSource.DataMember = "StaticTextSuggest";
      primSecApplicationBindingSource.DataMember = "PrimSecApplication";
    }

    /// <summary>
    /// Null when no data source is bound or when it is not an EDLTUnit, since the value comes from
    /// an "as" cast.
    /// </summary>
    public EDLTUnit Unit
    {
      get
      {
        return cBusEDLTUnitBindingSource.DataSource as EDLTUnit;
      }
    }

    /// <summary>
    /// Needs exactly one scene row and at least one candidate row. Groups are added in selection
    /// order, and a full store stops the loop at the failing group while keeping earlier additions.
    /// For example, with three groups selected and the second failing, the first stays in the scene
    /// and the third is never tried.
    /// </summary>
    private void AddSceneItem()
    {
      if (ScenesDataGrid.SelectedRows.Count != 1)
      {
        return;
      }
      if (CandidateGroupsDataGrid.SelectedRows.Count < 1)
      {
        return;
      }

      // The selection is copied to a list before any group is added, so the loop does not walk
      // SelectedRows while the bound lists change.
      var selectedCandidates =
        CandidateGroupsDataGrid.SelectedRows.Cast<DataGridViewRow>().Select(selectedRow => (CBusGroup)selectedRow.DataBoundItem).ToList();
      var selectedScene = (EDLTScene)ScenesDataGrid.SelectedRows[0].DataBoundItem;

      foreach (var candidate in selectedCandidates)
      {
        try
        {
          selectedScene.AddGroup(candidate);
        }
        catch (SceneStorageFullException ex)
        {
          Log.LogException(ex);
          CustomMessageBox.ShowDialog(ParentForm, "Cannot Add Scene item", "Cannot Add Scene item", ex.Message,
                                      SystemIcons.Error, MessageBoxButtons.OK, false);
          break;
        }
      }

      // The unit source is reset last so the storage-used labels bound to it pick up the new item
      // count.
      scenesBindingSource.ResetBindings(false);
      itemsBindingSource.EndEdit();
      cBusEDLTUnitBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Asks the network to add a level under the selected trigger group, then selects the action
    /// selector item whose Value equals the returned string. With no FormBaseUnit or no trigger
    /// group, response stays empty and only an item with an empty Value would be selected.
    /// </summary>
    void BtnAddActionSelectorClick(object sender, EventArgs eventArgs)
    {
      string response = string.Empty;
      if (ParentForm != null)
      {
        FrmBaseUnit frmBaseUnit = FormBaseUnit;
        if (frmBaseUnit != null)
        {
          var selectedGroup = cmbTriggerGroup.SelectedItem as CBusGroup;
          if (!ReferenceEquals(null, selectedGroup))
          {
            response = frmBaseUnit._unit.Network.AddLevelRequest(
              202.ToString(), //hardcoded to 202
              selectedGroup.Address, 
              ""
              );
          }
        }
        // A null response skips the selection search, but the bindings below are still reset.
        if (response != null)
          foreach (DataStore item in cmbActionSelector.Items)
          {
            if (string.Equals(item.Value, response))
            {
              cmbActionSelector.SelectedItem = item;
              break;
            }
          }
      }

      scenesBindingSource.ResetCurrentItem();
      scenesBindingSource.ResetBindings(false);
      availableGroupsBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Adds a group through the network and selects it in the trigger group combo by matching
    /// DataStore.Value against the response. The currency position is moved as well, so
    /// triggerGroupsBindingSource's current item follows and its CurrentChanged handler rebinds the
    /// action selectors.
    /// </summary>
    private void BtnAddTriggerGroupClick(object sender, EventArgs eventArgs)
    {
      string response = string.Empty;
      if (ParentForm != null)
      {
        FrmBaseUnit frmBaseUnit = FormBaseUnit;
        if (frmBaseUnit != null)
          response = frmBaseUnit._unit.Network.AddGroupRequest(
            202.ToString(CultureInfo.InvariantCulture),
            "");

        if (response != null)
        {
          var index = 0;
          foreach (DataStore item in cmbTriggerGroup.Items)
          {
            if (string.Equals(item.Value, response))
            {
              cmbTriggerGroup.SelectedIndex = index;
              var bindingSource = cmbTriggerGroup.DataSource as BindingSource;
              if (bindingSource != null)
              {
                bindingSource.CurrencyManager.Position = index;
              }
              var binding = cmbTriggerGroup.DataBindings["SelectedValue"];
              if (binding == null)
              {
                break;
              }
              // Pushes the new SelectedValue into the scene's TriggerGroup at once, without
              // waiting for the combo to lose focus.
              binding.WriteValue();
              break;
            }
            index++;
          }
        }
      }

      scenesBindingSource.ResetCurrentItem();
      scenesBindingSource.ResetBindings(false);
      availableGroupsBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Copies each group's LiveLevel into its scene item and resets every row so the sliders
    /// redraw. The commit, EndEdit and second commit close any open cell edit before the final
    /// reset.
    /// </summary>
    void BtnCaptureLevelsClick(object sender, EventArgs eventArgs)
    {
      var scene = scenesBindingSource.Current as EDLTScene;
      if (scene != null)
      {
        foreach (var sceneItem in scene.Items)
        {
          sceneItem.Level = sceneItem.Group.LiveLevel;
        }
      }
      for (int i = 0; i < itemsBindingSource.Count; i++)
      {
        itemsBindingSource.ResetItem(i);
      }

      SceneItemsDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      itemsBindingSource.EndEdit();
      SceneItemsDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      itemsBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Builds a separate EDLTScene and copies the current scene into it (CopyFrom with false), so
    /// later edits to the source do not reach the snapshot.
    /// </summary>
    void BtnCopyClick(object sender, EventArgs eventArgs)
    {
      var selectedScene = scenesBindingSource.Current as EDLTScene;
      if (selectedScene != null)
      {
        edltSceneCopy = new EDLTScene(Unit, byte.MaxValue);
        edltSceneCopy.CopyFrom(selectedScene, false);
        btnPaste.Enabled = true;
      }
    }

    /// <summary>
    /// The user is asked to confirm only when the target scene already has items; an empty target
    /// is overwritten without asking. When the store fills, the scene is left with a partial copy
    /// and a warning is shown, and bindings are refreshed either way.
    /// </summary>
    void BtnPasteClick(object sender, EventArgs eventArgs)
    {
      if (edltSceneCopy != null)
      {
        var selectedScene = scenesBindingSource.Current as EDLTScene;
        if (selectedScene != null)
        {
          if (selectedScene.Items.Count > 0)
            if (DialogResult.No == CustomMessageBox.ShowDialog(ParentForm, "Warning: Paste operation will overwrite current data",
                                        "This Paste will Replace the Current Scene", "Do you wish to continue?",
                                        SystemIcons.Warning, MessageBoxButtons.YesNo, false)) return;

          try
          {
            selectedScene.CopyFrom(edltSceneCopy, true);
          }
          catch (SceneStorageFullException ex)
          {
            Log.LogException(ex);
            CustomMessageBox.ShowDialog(ParentForm, "Warning: Could not copy all Scene items", "Could not copy all Scene items",
                                        "", SystemIcons.Warning, MessageBoxButtons.OK, false);
          }
          scenesBindingSource.ResetCurrentItem();
          scenesBindingSource.ResetBindings(false);
          itemsBindingSource.EndEdit();
          cBusEDLTUnitBindingSource.ResetBindings(false);
        }
      }
      else
      {
        // A paste with no snapshot only disables the button.
        btnPaste.Enabled = false;
      }
    }

    /// <summary>
    /// Does nothing for a null grid or a current cell with no pending change.
    /// </summary>
    private void CommitChange(DataGridView grid)
    {
      if (grid == null) return;

      if (grid.IsCurrentCellDirty)
      {
        grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      }
    }

    /// <summary>
    /// Stopping before starting restarts the countdown, so a burst of edits closer together than
    /// the interval yields one Elapsed. For example, at 500 ms with slider moves every 100 ms, one
    /// broadcast follows 500 ms after the last move.
    /// </summary>
    void RestartTimer()
    {
      redrawTimer.Stop();
      redrawTimer.Start();
    }

    /// <summary>
    /// Reassigning the DataSource makes the combo reload its suggestion items after the list
    /// changes.
    /// </summary>
    private void StaticTextSuggestBindingSourceListChanged(object sender, ListChangedEventArgs changedEvent)
    {
      if (comboBoxStaticText1 != null)
        comboBoxStaticText1.DataSource = staticTextSuggestBindingSource;
    }


    /// <summary>
    /// The cell edit is committed first so the current item's Level holds the value just typed or
    /// dragged. With sync on, every item takes the current item's level. For example, items at 10,
    /// 50 and 80 with the current one dragged to 120 all become 120.
    /// </summary>
    private void UpdateAllLevels()
    {
      SceneItemsDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
      var sceneItem = itemsBindingSource.Current as EDLTSceneItem;
      if (cbLiveLevels.Checked && !cbSyncLevels.Checked)
      {
        RestartTimer();
      }
      if (cbSyncLevels.Checked)
      {
        // With sync on and no current item, every item is set to 0.
        var masterLevel = 0;
        if (sceneItem != null)
        {
          masterLevel = sceneItem.Level;
        }
        var edltScene = scenesBindingSource.Current as EDLTScene;
        if (edltScene != null)
        {
          foreach (var eDLTSceneItem in edltScene.Items)
          {
            if (eDLTSceneItem != null)
            {
              if (eDLTSceneItem.Level != masterLevel)
              {
                eDLTSceneItem.Level = masterLevel;
              }
            }
            // Restarting once per item has the same effect as a single restart, since the calls
            // follow each other at once.
            if (cbLiveLevels.Checked)
            {
              RestartTimer();
            }
          }
        }
        for (int i = 0; i < itemsBindingSource.Count; i++)
        {
          itemsBindingSource.ResetItem(i);
        }
      }
      else
        itemsBindingSource.ResetCurrentItem();
    }

    /// <summary>
    /// With sync off, the current item overrides the argument and only its group's LiveLevel is
    /// written, whether or not live broadcast is checked. With sync on and a null argument, every
    /// item's level is written to its group, but only while live broadcast is checked. An exception
    /// is logged and ends the loop at that item.
    /// </summary>
    private void UpdateLiveLevels(EDLTSceneItem sceneItem = null)
    {
      try
      {
        if (!cbSyncLevels.Checked) sceneItem = itemsBindingSource.Current as EDLTSceneItem;
        if (sceneItem == null)
        {
          var edltScene = scenesBindingSource.Current as EDLTScene;
          if (edltScene != null)
          {
            foreach (var eDLTSceneItem in edltScene.Items)
            {
              if (cbLiveLevels.Checked)
              {
                eDLTSceneItem.Group.LiveLevel = eDLTSceneItem.Level;
              }
            }
          }
        }
        else
          sceneItem.Group.LiveLevel = sceneItem.Level;
      }
      catch (Exception ex)
      {
        Log.LogException(ex);
      }
    }

    private void BtnAddSceneItemsClick(object sender, EventArgs eventArgs)
    {
      AddSceneItem();
    }

    #region Event Sinks

    /// <summary>
    /// The scene is blanked in place by copying from a new empty scene, so the same object stays in
    /// the Scenes list and the grid row remains. Confirmation is asked only when items exist.
    /// </summary>
    void BtnClearSceneClick(object sender, EventArgs eventArgs)
    {
      var sceneToClear = scenesBindingSource.Current as EDLTScene;
      if (sceneToClear != null)
      {
        if (sceneToClear.Items.Count > 0)
        {
          var dialogResult = CustomMessageBox.ShowDialog(ParentForm, "Warning:Clearing Scene Data", "This operation will clear all your scene data",
                                      "Do you wish to continue?", SystemIcons.Warning, MessageBoxButtons.YesNo, false);
          if (DialogResult.No == dialogResult) return;
        }
        var newScene = new EDLTScene(Unit, byte.MaxValue);


        sceneToClear.CopyFrom(newScene, true);
        scenesBindingSource.ResetBindings(false);
        itemsBindingSource.EndEdit();
      }
    }

    /// <summary>
    /// Sends an edit request only when both a trigger group and an action selector level are
    /// selected, passing the group's application, group and level addresses.
    /// </summary>
    private void btnEditActionSelector_Click(object sender, EventArgs eventArgs)
    {
      if (ParentForm != null)
      {
        FrmBaseUnit frmBaseUnit = FormBaseUnit;
        if (frmBaseUnit != null)
        {
          var selectedGroup = cmbTriggerGroup.SelectedItem as CBusGroup;
          if (!ReferenceEquals(null, selectedGroup))
          {
            var selectedLevel = cmbActionSelector.SelectedItem as CBusLevel;
            if (selectedLevel != null)
              frmBaseUnit._unit.Network.EditLevelRequest(
                  selectedGroup.Application.Address,
                  selectedGroup.Address,
                  selectedLevel.Address);
          }
        }
      }

      scenesBindingSource.ResetCurrentItem();
      scenesBindingSource.ResetBindings(false);
      availableGroupsBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Needs one scene row and at least one candidate row; only the first entry of SelectedRows is
    /// sent for editing.
    /// </summary>
    private void btnEditGroup_Click(object sender, EventArgs eventArgs)
    {
      if (ScenesDataGrid.SelectedRows.Count != 1)
      {
        return;
      }
      if (CandidateGroupsDataGrid.SelectedRows.Count < 1)
      {
        return;
      }

      var selectedCandidates =
        CandidateGroupsDataGrid.SelectedRows.Cast<DataGridViewRow>().Select(selectedRow => (CBusGroup)selectedRow.DataBoundItem).ToList();

      var selectedGroup = selectedCandidates[0];
      if (ParentForm != null)
      {
        FrmBaseUnit frmBaseUnit = FormBaseUnit;
        if (frmBaseUnit != null)
          frmBaseUnit._unit.Network.EditGroupRequest(
            selectedGroup.Application.AddressAsInt.ToString(),
            selectedGroup.AddressAsInt.ToString());
      }

      availableGroupsBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Sends an edit request for the selected trigger group; nothing is sent when no group is
    /// selected.
    /// </summary>
    private void btnEditTriggerGroup_Click(object sender, EventArgs eventArgs)
    {
      if (ParentForm != null)
      {
        FrmBaseUnit frmBaseUnit = FormBaseUnit;
        if (frmBaseUnit != null)
        {
          var selectedGroup = cmbTriggerGroup.SelectedItem as CBusGroup;
          if (!ReferenceEquals(null, selectedGroup))
          {
            frmBaseUnit._unit.Network.EditGroupRequest(
              202.ToString(CultureInfo.InvariantCulture),
              selectedGroup.Address
                            );
          }
        }
      }

      scenesBindingSource.ResetCurrentItem();
      scenesBindingSource.ResetBindings(false);
      availableGroupsBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// The application is chosen from the scene's PriSecApplication: primary when it equals
    /// PrimaryApplication, otherwise secondary. The returned string is then matched against the
    /// application combo's items and written back through its SelectedValue binding. The single-row
    /// check is relied on for scenesBindingSource.Current being an EDLTScene.
    /// </summary>
    private void btnNewGroup_Click(object sender, EventArgs eventArgs)
    {
      if (ScenesDataGrid.SelectedRows.Count != 1)
      {
        return;
      }
      var response = string.Empty;
      var selectedCandidates =
           CandidateGroupsDataGrid.SelectedRows.Cast<DataGridViewRow>().Select(selectedRow => (CBusGroup)selectedRow.DataBoundItem).ToList();

      var selectedScene = scenesBindingSource.Current as EDLTScene;

      CBusApplication theApplication = null;
      if (selectedScene.PriSecApplication == EDLTUnit.ApplicationType.PrimaryApplication)
      {
        theApplication = Unit.Network.GetApplicationByAddress(Unit.PrimaryApplication.PPAttributeValue, true);
      }
      else
      {
        theApplication = Unit.Network.GetApplicationByAddress(Unit.SecondaryApplication.PPAttributeValue, true);
      }

      var formBaseUnit = FormBaseUnit;
      if (formBaseUnit != null)
        response = formBaseUnit._unit.Network.AddGroupRequest(
                   theApplication.AddressAsInt.ToString(),
                    "");
      if (response != null)
      {
        var index = 0;
        foreach (var item in cmbApplication.Items)
        {
          if (string.Equals(((DataStore)item).Value, response))
          {
            cmbApplication.SelectedIndex = index;
            var bindingSource = cmbApplication.DataSource as BindingSource;
            bindingSource.CurrencyManager.Position = index;
            if (cmbApplication.DataBindings["SelectedValue"] == null)
            {
              break;
            }
            cmbApplication.DataBindings["SelectedValue"].WriteValue();
            break;
          }
          index++;
        }
      }

      scenesBindingSource.ResetCurrentItem();
      scenesBindingSource.ResetBindings(false);
      availableGroupsBindingSource.ResetBindings(false);
    }

    private void button4_Click(object sender, EventArgs eventArgs)
    {
      // The grid is bound, so the scene's own items are cleared, not the grid's rows.
      (scenesBindingSource.Current as EDLTScene)?.Items.Clear();
      // Same refresh order as AddSceneItem, so the groups-used column and the storage labels
      // recompute.
      scenesBindingSource.ResetBindings(false);
      itemsBindingSource.EndEdit();
      cBusEDLTUnitBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Every selected item row is removed from the scene bound to the single selected scenes row.
    /// </summary>
    private void buttonRemoveSceneItems_Click(object sender, EventArgs eventArgs)
    {
      if (ScenesDataGrid.SelectedRows.Count != 1)
      {
        return;
      }
      if (SceneItemsDataGrid.SelectedRows.Count < 1)
      {
        return;
      }

      foreach (DataGridViewRow selectedRow in SceneItemsDataGrid.SelectedRows)
      {
        var sceneItemToRemove = (EDLTSceneItem)selectedRow.DataBoundItem;
        ((EDLTScene)ScenesDataGrid.SelectedRows[0].DataBoundItem).Items.Remove(sceneItemToRemove);
      }

      scenesBindingSource.ResetBindings(false);
      itemsBindingSource.EndEdit();
      cBusEDLTUnitBindingSource.ResetBindings(false);
    }

    /// <summary>
    /// Turning broadcast on pushes the current levels immediately; turning it off sends nothing.
    /// </summary>
    void cbLiveLevels_CheckedChanged(object sender, EventArgs eventArgs)
    {
      if (cbLiveLevels.Checked)
      {
        UpdateLiveLevels();
      }
    }

    /// <summary>
    /// Sync mode lengthens the debounce from 25 ms to 500 ms, because each edit then changes every
    /// item in the scene.
    /// </summary>
    void cbSyncLevels_CheckedChanged(object sender, EventArgs eventArgs)
    {
      if (cbSyncLevels.Checked)
      {
        cbLiveLevels.Text = "Broadcast Levels (delayed)";
        redrawTimer.Interval = 500;
      }
      else
      {
        cbLiveLevels.Text = "Broadcast Levels (instant)";
        redrawTimer.Interval = 25;
      }
    }

    /// <summary>
    /// Cancelling suppresses the grid's default data error dialog.
    /// </summary>
    private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs eventArgs)
    {
      eventArgs.Cancel = true;
    }


    private void dataGridViewCandidateGrps_CellContentDoubleClick(object sender,
                                                                  DataGridViewCellEventArgs eventArgs)
    {
      AddSceneItem();
    }

    private void dataGridViewCandidateGrps_Leave(object sender, EventArgs eventArgs)
    {
      CandidateGroupsDataGrid.ClearSelection();
    }

    /// <summary>
    /// Only text box columns, the numeric level and percent columns, trigger the update here;
    /// slider changes are handled while the cell is still dirty.
    /// </summary>
    private void dataGridViewSceneItems_CellEndEdit(object sender, DataGridViewCellEventArgs eventArgs)
    {
      if (SceneItemsDataGrid.CurrentCell.EditType == typeof(DataGridViewTextBoxEditingControl))
      {
        UpdateAllLevels();
      }
    }

    /// <summary>
    /// Fires while the slider is being dragged, so sync and broadcast follow the drag instead of
    /// waiting for the edit to end.
    /// </summary>
    private void dataGridViewSceneItems_CurrentCellDirtyStateChanged(object sender, EventArgs eventArgs)
    {
      if (SceneItemsDataGrid.IsCurrentCellDirty && SceneItemsDataGrid.CurrentCell.EditType == typeof(TrackBarEditingControl))
      {
        UpdateAllLevels();
      }
    }

    private void dataGridViewSceneItems_DataError(object sender, DataGridViewDataErrorEventArgs eventArgs)
    {
      eventArgs.Cancel = true;
    }

    /// <summary>
    /// Stopping makes each restart fire once. Because the control is the SynchronizingObject,
    /// UpdateLiveLevels runs on the UI thread.
    /// </summary>
    void redrawTimer_Elapsed(object sender, ElapsedEventArgs eventArgs)
    {
      redrawTimer.Stop();
      UpdateLiveLevels();
    }

    /// <summary>
    /// Every scene-dependent control is enabled only while a scene is current. For the new scene,
    /// the action selector, dynamic label and scene name bindings are rebuilt against that scene's
    /// own lists and properties.
    /// </summary>
    private void scenesBindingSource_CurrentChanged(object sender, EventArgs eventArgs)
    {
      var selectionMade = scenesBindingSource.Current != null;
      btnCopy.Enabled = selectionMade;
      btnPaste.Enabled = selectionMade && edltSceneCopy != null;
      btnClearItems.Enabled = selectionMade;
      btnCaptureLevels.Enabled = selectionMade;
      cbLiveLevels.Enabled = selectionMade;
      cbSyncLevels.Enabled = selectionMade;
      btnNewGroup.Enabled = selectionMade;
      btnEditGroup.Enabled = selectionMade;

      btnAddSceneItems.Enabled = selectionMade;
      btnDeleteSceneItems.Enabled = selectionMade;
      cmbActionSelector.Enabled = selectionMade;
      cmbApplication.Enabled = selectionMade;
      comboBoxStaticText1.Enabled = selectionMade;
      cmbTriggerGroup.Enabled = selectionMade;


      var currentEDLTScene = scenesBindingSource.Current as EDLTScene;
      if (currentEDLTScene != null)
      {

        // The old binding is removed before DataSource changes and re-added after, so
        // SelectedValue resolves against the new scene's list.
        cmbActionSelector.DataBindings.Clear();
        cmbActionSelector.DataSource = currentEDLTScene.AvailableActionSelectors;
        cmbActionSelector.DataBindings.Add("SelectedValue", currentEDLTScene, "ActionSelector", true, DataSourceUpdateMode.OnPropertyChanged);
        listDynamicLabel.DataBindings.Clear();
        listDynamicLabel.DataSource = currentEDLTScene.CurrentDynamicLabels;
        listDynamicLabel.DataBindings.Add("SelectedIndex", currentEDLTScene, "LabelValueIndex", true, DataSourceUpdateMode.OnPropertyChanged);

        comboBoxStaticText1.DataBindings.Clear();
        // DataSourceUpdateMode.Never means typing in this combo is not written back to SceneName
        // through this binding.
        comboBoxStaticText1.DataBindings.Add("Text", currentEDLTScene, "SceneName",true,DataSourceUpdateMode.Never);

      }
    }

    /// <summary>
    /// The available action selectors depend on the trigger group, so the combo is rebound to the
    /// current scene's list and the dynamic labels are refreshed for its ActionSelector.
    /// </summary>
    private void triggerGroupsBindingSource_CurrentChanged(object sender, EventArgs eventArgs)
    {
      var scene = scenesBindingSource.Current as EDLTScene;
      if (scene != null)
      {
        cmbActionSelector.DataBindings.Clear();
        cmbActionSelector.DataSource = scene.AvailableActionSelectors;
        cmbActionSelector.DataBindings.Add("SelectedValue", scene, "ActionSelector", true, DataSourceUpdateMode.OnPropertyChanged);
        scene.RefreshDynamicLables(scene.ActionSelector);
      }
    }

    /// <summary>
    /// Widens the drop-down to the widest FormattedDisplay, adding the scroll bar width when items
    /// exceed MaxDropDownItems, and never makes it narrower than the combo. For example, with a 165
    /// px combo, 12 items, MaxDropDownItems of 8 and a longest text of 210 px, the width becomes
    /// 210 plus the scroll bar width. Every item must be a DataStore or the cast throws.
    /// </summary>
    private void ComboBox_DropDown(object sender, EventArgs e)
    {
      var senderComboBox = (ComboBox)sender;

      int dropDownWidth = senderComboBox.DropDownWidth;
      Graphics g = senderComboBox.CreateGraphics();
      Font font = senderComboBox.Font;
      int verticalScrollBarWidth =
          senderComboBox.Items.Count > senderComboBox.MaxDropDownItems
          ? SystemInformation.VerticalScrollBarWidth : 0;

      foreach (DataStore item in senderComboBox.Items)
      {

        int itemWidth = (int)g.MeasureString((item).FormattedDisplay, font).Width
                      + verticalScrollBarWidth;

        if (dropDownWidth < itemWidth)
        {
          dropDownWidth = itemWidth;
        }
      }

      senderComboBox.DropDownWidth = senderComboBox.Width < dropDownWidth ? dropDownWidth : senderComboBox.Width;
    }

    /// <summary>
    /// Opens the label editor for the scene's trigger group and action selector, passing one more
    /// than LabelValueIndex. Afterwards it refreshes the labels and restores the list index saved
    /// before the call, since the refresh can change the selection.
    /// </summary>
    private void btnEditDynamicLabel_Click(object sender, EventArgs e)
    {
      var scene = scenesBindingSource.Current as EDLTScene;
      if (scene == null) return;
      int selectedIndex = listDynamicLabel.SelectedIndex;

      if (FormBaseUnit == null || FormBaseUnit._unit == null) return;
      var labelEditor = new LabelsMain(FormBaseUnit._unit.Network, false);
      labelEditor.ShowWindow(this, 202,  //hardcoded to 202
                          scene.TriggerGroup,
                          scene.LabelValueIndex + 1,
                          false,
                          scene.ActionSelector,
                          false);
      labelEditor.Close();
      labelEditor.Dispose();
      scene.RefreshDynamicLables(scene.ActionSelector);
      listDynamicLabel.SelectedIndex = selectedIndex;
    }

    /// <summary>
    /// When the action selector list's current item moves, its value is written to the scene
    /// immediately.
    /// </summary>
    private void levelsBindingSource_CurrentChanged(object sender, EventArgs e)
    {
      Binding selectBind = cmbActionSelector.DataBindings["SelectedValue"];
      if (selectBind != null)
      {
        selectBind.WriteValue();
      }
    }

    private void listDynamicLabel_DoubleClick(object sender, EventArgs e)
    {
      btnEditDynamicLabel_Click(sender, e);
    }

    /// <summary>
    /// A click outside the grid's rows or columns is ignored, with columns checked against the
    /// first row's cell count. Otherwise the clicked cell becomes current and enters edit. For a
    /// slider cell, the press is replayed as a release and a new press, so the editing control just
    /// created receives it and can start dragging. This is skipped if the control already has mouse
    /// capture.
    /// </summary>
    private void SceneItemsDataGrid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      DataGridView dgv = sender as DataGridView;
      if (dgv == null) return;
      if (dgv.Rows.Count < 1) return;
      if (e.RowIndex < 0 || e.RowIndex > dgv.Rows.Count - 1) return;
      if (e.ColumnIndex < 0 || e.ColumnIndex > dgv.Rows[0].Cells.Count - 1) return;

      dgv.CurrentCell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
      dgv.BeginEdit(true);
      var cell = dgv.CurrentCell as TrackBarCell;
      if (cell != null)
      {
        var ctrl = dgv.EditingControl as TrackBarEditingControl;
        if (ctrl == null || ctrl.Capture) return;

        var p = ctrl.PointToScreen(new Point(e.Location.X, e.Location.Y));
        mouse_event(MOUSEEVENTF_LEFTUP, (uint)p.X, (uint)p.Y, 0, 0);
        mouse_event(MOUSEEVENTF_LEFTDOWN, (uint)p.X, (uint)p.Y, 0, 0);
      }
    }

    #endregion
  }
}
