/*
 * Event handlers and helpers of the unit editing control, which lists the unit's widgets in a grid
 * cut down to its WidgetTypeName column, keeps the copy, paste and move buttons in step with the
 * selected row, and edits per-widget restore levels on another tab. Property changes are not drawn
 * at once: they restart RedrawTimer, whose Elapsed handler refreshes the screen panel for the
 * current WidgetPage. Moving a widget up or down swaps the stored attributes of two widgets
 * through SwapWidgets, then refilters the grid and reselects the moved row. Shared flags such as
 * SuspendEvents, bDoNotDoSelectionChange, iRowToSelect and suspendCounter decide whether handlers
 * act.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using CBusLogicModel;
using SharpLogger;
using PPHelper = CBusLogicModel.PPHelper;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Units.EDLT;

namespace eDLT
{
    public partial class FrmBaseUnit : UserControl
    {
        private void cmbAddEditBackGroundBirghtness_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void comboBox2_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Every time the grid is rebound, all columns except WidgetTypeName are removed.
        /// </summary>
        private void dataGridView1_DataSourceChanged(object sender, EventArgs e)
        {
            // Walking from the last column down means RemoveAt never shifts a column still to be
            // checked; with three columns and WidgetTypeName at 1, columns 2 and 0 are removed and
            // 1 is kept.
            for (int i = (dataGridView1.Columns.Count - 1); i > -1; i--)
            {
                if (dataGridView1.Columns[i].Name != "WidgetTypeName")
                {
                    dataGridView1.Columns.RemoveAt(i);
                }
            }

            dataGridView1.Invalidate();
            dataGridView1.Refresh();
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Tab as handled keeps the grid from acting on the key.
            if (e.KeyCode == Keys.Tab)
            {
                e.Handled=true;
            }
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // While bDoNotDoSelectionChange is set, selection changes are ignored and the buttons
            // keep their state.
            if (bDoNotDoSelectionChange) return;
            if (dataGridView1.SelectedRows.Count > 0)
            {
                int iSelectedRowIndex = dataGridView1.SelectedRows[0].Index;
                ChangeSelectedRow(iSelectedRowIndex, false);
                // Row 4 disables both copy and paste; any other row enables copy, and enables
                // paste only when a widget is held in _widgetToCopy.
                if (dataGridView1.SelectedRows[0].Index == 4)
                {
                    btnCopy.Enabled = false;
                    btnPaste.Enabled = false;

                }
                else
                {
                    btnCopy.Enabled = true;
                    if (_widgetToCopy != null)
                    {
                        btnPaste.Enabled = true;
                    }
                }
            }
        }

        private void p_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes raised while SuspendEvents is set cause no redraw.
            if (SuspendEvents)
            {
                return;
            }
            RestartTimer();

        }

        private void redrawTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The timer is stopped first so it does not fire again until RestartTimer is
                // called.
                RedrawTimer.Stop();
                eDLTScreenGraphicsPanel1.RefreshEdltScreen(WidgetPage);
            }
            catch (Exception ex)
            {
                // On failure the exception is logged and PPAttribute.bInitialiseMode is cleared.
                Log.LogException(ex);
                PPAttribute.bInitialiseMode = false;
            }
        }

        private void tabControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys on the tab control go to the form-level key handler, then SendKeys.Flush
            // processes pending messages.
            FrmBaseUnit_KeyDown(sender, e);
            SendKeys.Flush();
        }

        private void tbPartName_TextChanged(object sender, EventArgs e)
        {
            // Keeps only characters accepted by PPHelper.IsCharCBusName, so "ab!c" becomes "abc"
            // if '!' is rejected.
            string s = tbPartName.Text.ToCharArray().Where(ch => PPHelper.IsCharCBusName(ch)).Aggregate(string.Empty, (current, ch) => current + ch);

            tbPartName.Text = s;
            // Replacing Text moves the caret, so it is put back at the end of the text.
            tbPartName.Select(tbPartName.Text.Length, 0);
        }

        private void tpKeyFunctions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex == 1)
            {
                // On the first visit to tab 1 the grid columns are cut down as in
                // dataGridView1_DataSourceChanged and the navigation control is updated; every
                // visit then shows the selected widget.
                if (bFirstTime)
                {
                    bFirstTime = false;
                    for (int i = (dataGridView1.Columns.Count - 1); i > -1; i--)
                    {
                        if (dataGridView1.Columns[i].Name != "WidgetTypeName")
                        {
                            dataGridView1.Columns.RemoveAt(i);
                        }
                    }

                    dataGridView1.Invalidate();
                    dataGridView1.Refresh();

                    UpdateNavigationControl();
                }
                ShowSelectedWidget();
            }
            else if (tabControl.SelectedIndex == 4)
            {
                try
                {
                    // The panel stays hidden while its controls are updated; the finally block
                    // shows it again only if rbRestorePreset is checked, even after an exception.
                    flpWidgetPresetLevels.Visible = false;
                    flpWidgetPresetLevels.FlowDirection = FlowDirection.TopDown;
                    flpWidgetPresetLevels.HorizontalScroll.Enabled = false;
                    flpWidgetPresetLevels.WrapContents = false;

                    // Key holds the widget numbers that have restore groups and Value the group
                    // names.
                    var groupDetails = _unit.GetRestoreLevelGroups();
                    var groupNames = groupDetails.Value;
                    var wordGroupNums = groupDetails.Key;

                    for (int i = 0; i < flpWidgetPresetLevels.Controls.Count; ++i)
                    {
                        // Control i stands for _unit.Widgets[i + 5], so control 0 edits
                        // Widgets[5].
                        var wantedControl = (eDLT.Controls.PowerRestoreLevelControl)flpWidgetPresetLevels.Controls[i];
                        if (wantedControl != null)
                        {
                            WidgetBaseData wordGroupPlus4 = _unit.Widgets[i + 5].WidgetData;
                            wantedControl.GroupName = wordGroupPlus4.GetRestoreLevelText();
                            // The level is pushed into the control only when it differs, and
                            // without raising the changed event, as the existing comment explains.
                            if (wantedControl.Level.Value != _unit.Widgets[i + 5].RestoreLevel)
                            {
                                // Don't want this to trigger the whole unit to get re-written to the project file just because we checked the widgets restore level.
                                wantedControl.SetValueWithoutChangedEvent(_unit.Widgets[i + 5].RestoreLevel);
                            }
                            // A control is shown only when i + 5 is in the Key list of group
                            // numbers.
                            wantedControl.Visible = wordGroupNums.Exists((int val) => { return val == (i + 5); });
                            // A control is then hidden if any earlier control has the same group
                            // name, so each name is shown once, on its first control; if controls
                            // 0 and 2 share a name, control 2 is hidden.
                            for (int j = 0; j < i; ++j)
                            {
                                var loopControl = (eDLT.Controls.PowerRestoreLevelControl)flpWidgetPresetLevels.Controls[j];
                                if (loopControl.GroupName.Equals(wantedControl.GroupName))
                                {
                                    wantedControl.Visible = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    flpWidgetPresetLevels.Visible = rbRestorePreset.Checked;
                }
            }
        }

        private void widget_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (SuspendEvents)
            {
                return;
            }

            // Only a change of WidgetType is acted on here.
            if (e.PropertyName == "WidgetType")
            {
                int iCurrentRowId = -1;
                if (dataGridView1.SelectedRows.Count > 0)
                {
                    iCurrentRowId = dataGridView1.SelectedRows[0].Index;
                }

                // On page 0 the grid is refiltered; the selection colours are set to the normal
                // cell colours meanwhile, and the grid is disabled with layout suspended, so the
                // refilter runs without showing a selection.
                if (WidgetPage == 0)
                {
                    Color scolor = dataGridView1.DefaultCellStyle.SelectionBackColor;
                    Color fcolor = dataGridView1.DefaultCellStyle.SelectionForeColor;

                    dataGridView1.DefaultCellStyle.SelectionBackColor = dataGridView1.DefaultCellStyle.BackColor;
                    dataGridView1.DefaultCellStyle.SelectionForeColor = dataGridView1.DefaultCellStyle.ForeColor;

                    dataGridView1.Enabled = false;
                    dataGridView1.SuspendLayout();

                    // iRowToSelect carries the previously selected row into FilterWidgets and is
                    // reset to -1 right after.
                    iRowToSelect = iCurrentRowId;

                    FilterWidgets();

                    iRowToSelect = -1;
                    dataGridView1.Enabled = true;
                    dataGridView1.ResumeLayout(true);
                    dataGridView1.DefaultCellStyle.SelectionBackColor = scolor;
                    dataGridView1.DefaultCellStyle.SelectionForeColor = fcolor;
                }

                // If a row was selected before, that row is repainted and its widget shown again.
                if (iCurrentRowId > -1)
                {
                    dataGridView1.InvalidateRow(iCurrentRowId);

                    ShowSelectedWidget();
                }
            }
        }

        private void checkNetworkStatus()
        {
            // The unit counts as on the network only if DoPSync succeeds and C-Gate then reports
            // the device Type as "KEYGL5".
            unitIsOnNetwork = _unit.DoPSync();
            if (unitIsOnNetwork)
            {
                // The address is the network address, "/p/", then the unit address; network "254"
                // and unit "12" give "254/p/12".
                var addr = _unit.Network.Address + "/p/" + _unit.Address;
                var deviceType = CBusLogicModel.CGateCommunicatorFactory.Get(addr, "Type");
                unitIsOnNetwork = (deviceType == "KEYGL5");
            }
            // Set whatever the result, so callers can tell the check has been run.
            checkedNetworkStatus = true;
        }

        private void cmbWidgetType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnMoveWidgetUp_Click(object sender, EventArgs e)
        {
            // Drawing is suspended for the whole move; the finally loop calls ResumeDrawing until
            // suspendCounter is zero, which also covers the early return and any exception.
            SuspendDrawing();
            try
            {
                EDLTWidget widget = dataGridView1.SelectedRows[0].DataBoundItem as EDLTWidget;
                int index = dataGridView1.SelectedRows[0].Index;

                //can't move the page widget; can't move anything to the right;
                if (widget == null ||
                    widget == _unit.PageWidget ||
                    index == 0)
                {
                    return;
                }

                // WidgetNumber is one-based, so the widget's list index is one less; with widget 8
                // selected, iCurIndex is 7, iLhsIndex is 6, and widget 8 is swapped with the
                // widget held at Widgets[6].
                int iCurIndex = widget.WidgetNumber - 1;

                int iLhsIndex = iCurIndex - 1;
                int iFirstWidget = widget.WidgetNumber;

                int iSecondWidget = _unit.Widgets[iLhsIndex].WidgetNumber;

                // SwapWidgets does nothing if either number is below 6, yet the grid is still
                // refiltered and reselected.
                SwapWidgets(iSecondWidget, iFirstWidget);

                FilterWidgets();

                // The current cell is moved first, then the row one above is selected, since the
                // moved widget now sits there.
                dataGridView1.Rows[index].Cells[0].Selected = true;
                // The row itself is selected: Mono selects only the cell of a full-row grid (.NET selects its row).
                dataGridView1.Rows[index - 1].Selected = true;

                ShowWidget(_unit.Widgets[iLhsIndex].WidgetType);
                // Called directly so the move buttons are re-enabled for the new selection.
                dataGridView1_CurrentCellChanged(dataGridView1, null);
            }
            finally
            {
                while (suspendCounter > 0)
                {
                    ResumeDrawing();
                }
            }
        }

        private void btnMoveWidgetDown_Click(object sender, EventArgs e)
        {
            SuspendDrawing();

            try
            {
                EDLTWidget widget = dataGridView1.SelectedRows[0].DataBoundItem as EDLTWidget;
                int index = dataGridView1.SelectedRows[0].Index;

                //can't move the page widget or any widget 1-5; can't move beypnf last widget
                if (widget == null ||
                    widget == _unit.PageWidget ||
                    (rbMultiPage.Checked && index == 3) ||
                    (rbSinglePage.Checked && index == 4))
                {
                    return;
                }

                int iCurIndex = widget.WidgetNumber - 1;

                // The right-hand neighbour is the next list index, so widget 8 at index 7 is
                // swapped with the widget held at Widgets[8].
                int iRhsIndex = iCurIndex + 1;
                int iFirstWidget = widget.WidgetNumber;
                int iSecondWidget = _unit.Widgets[iRhsIndex].WidgetNumber;

                SwapWidgets(iFirstWidget, iSecondWidget);

                FilterWidgets();

                // As in the move-up handler, the current cell is set before the row below, the
                // moved widget's new place, is selected.
                dataGridView1.Rows[index].Cells[0].Selected = true;
                // The row itself is selected: Mono selects only the cell of a full-row grid (.NET selects its row).
                dataGridView1.Rows[index + 1].Selected = true;

                ShowWidget(_unit.Widgets[iRhsIndex].WidgetType);
                dataGridView1_CurrentCellChanged(dataGridView1, null);
            }
            finally
            {
                while (suspendCounter > 0)
                {
                    ResumeDrawing();
                }
            }
        }

        private void SwapWidgets(int widget1, int widget2)
        {
            // Any swap that involves a widget numbered below 6 is refused.
            bool bSwap1To10 = (widget1 < 6) || (widget2 < 6);
            if (bSwap1To10)
            {
                return;
            }//do nothing - can't touch widget 1-5 or the widget page;

            //store widget 1
            List<PPAttribute> lstWidget1Values = new List<PPAttribute>();

            var ppa = _unit.GetPPAttribute($"Widget{widget1}WidgetType");
            lstWidget1Values.Add(new PPAttribute()
            {
                Name = ppa.Name,
                Value = ppa.Value
            });

            // The snapshot is laid out as [0] type, [1] to [31] byte values 1 to 31, and [32]
            // restore level, so lstWidget1Values[i] matches byte value i below.
            for (int i = 1; i < 32; i++)
            {
                ppa = _unit.GetPPAttribute($"Widget{widget1}WidgetByteValue{i}");
                lstWidget1Values.Add(new PPAttribute()
                {
                    Name = ppa.Name,
                    Value = ppa.Value
                });
            }

            ppa = _unit.GetPPAttribute($"Widget{widget1}RestoreLevel");
            lstWidget1Values.Add(new PPAttribute()
            {
                Name = ppa.Name,
                Value = ppa.Value
            });

            //move widget 2 into widget 1
            var ppaWidget2 = _unit.GetPPAttribute($"Widget{widget2}WidgetType");
            ppa = _unit.GetPPAttribute($"Widget{widget1}WidgetType");
            ppa.Value = ppaWidget2.Value;

            for (int i = 1; i < 32; i++)
            {
                ppa = _unit.GetPPAttribute($"Widget{widget1}WidgetByteValue{i}");
                ppaWidget2 = _unit.GetPPAttribute($"Widget{widget2}WidgetByteValue{i}");
                ppa.Value = ppaWidget2.Value;
            }

            ppa = _unit.GetPPAttribute($"Widget{widget1}RestoreLevel");
            ppaWidget2 = _unit.GetPPAttribute($"Widget{widget2}RestoreLevel");
            ppa.Value = ppaWidget2.Value;

            //now move widget 1 into 2
            ppaWidget2 = _unit.GetPPAttribute($"Widget{widget2}WidgetType");
            ppaWidget2.Value = lstWidget1Values[0].Value;

            for (int i = 1; i < 32; i++)
            {
                ppaWidget2 = _unit.GetPPAttribute($"Widget{widget2}WidgetByteValue{i}");
                ppaWidget2.Value = lstWidget1Values[i].Value;
            }

            ppaWidget2 = _unit.GetPPAttribute($"Widget{widget2}RestoreLevel");
            // The last entry of the snapshot is the restore level.
            ppaWidget2.Value = lstWidget1Values[lstWidget1Values.Count - 1].Value;


            // The unit's widgets are reloaded only once, after all 33 attribute pairs have been
            // swapped.
            _unit.LoadWidgetsFromAttributes();
        }

        private void dataGridView1_CurrentCellChanged(object sender, EventArgs e)
        {
            // With no row selected, both move buttons are disabled.
            if (dataGridView1.SelectedRows.Count == 0)
            {
                btnMoveWidgetUp.Enabled = false;
                btnMoveWidgetDown.Enabled = false;
                return;
            }

            EDLTWidget widget = dataGridView1.SelectedRows[0].DataBoundItem as EDLTWidget;
            int index = dataGridView1.SelectedRows[0].Index;

            //can't move the page widget; can't move anything to the right;
            btnMoveWidgetUp.Enabled =
                widget != null &&
                widget != _unit.PageWidget &&
                widget.WidgetNumber >= 6 &&
                index > 0;

            //can't move the page widget or any widget 1-5; can't move beypnf last widget
            btnMoveWidgetDown.Enabled =
                widget != null &&
                widget != _unit.PageWidget &&
                widget.WidgetNumber >= 6 &&
                (!rbMultiPage.Checked || index != 3) &&
                (!rbSinglePage.Checked || index != 4);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when called with disposing true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
