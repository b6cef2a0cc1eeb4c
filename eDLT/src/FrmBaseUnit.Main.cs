/*
 * Builds the unit screen from one EDLTUnit. The constructor registers the screen with
 * EDLTPanelManager, binds the unit settings, builds the restore-level rows and lists the first
 * page. Paging and the single/multi-page choice run the same chain. UpdateNavigationControl clamps
 * WidgetPage, FilterWidgets rebinds the grid to that page's widgets, and ShowSelectedWidget swaps
 * the panel in pnlWidget for the selected widget's type. Paging also restarts the one-shot
 * RedrawTimer. Destroying the handle stops the timer and unregisters the unit.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CBusLogicModel;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Utilities;
using eDLT.Controls;
using eDLT.Controls.SceneManagerControls;
using eDLT.WidgetPanels;
using eDLT.WidgetPanels.baseWidgePanels;

namespace eDLT
{
    /// <summary>
    /// The eDLT unit screen: unit settings, the key widgets page by page with the panel of the selected widget,
    /// restore levels and a preview of the unit's LCD. Place it in a Form; the host answers the unit network's
    /// add/edit requests.
    /// </summary>
    public partial class FrmBaseUnit
    {
        internal EDLTUnit _unit;
        private bool bDoNotDoSelectionChange;
        private bool SuspendEvents;
        private EDLTWidget _widgetToCopy;
        private int WidgetPage;
        private bool bFirstTime = true;
        private int iRowToSelect = -1;
        private bool unitIsOnNetwork;
        private bool checkedNetworkStatus;
        private int suspendCounter;
        private BaseWidget currentPanel;

        public FrmBaseUnit(EDLTUnit unit)
        {
            _unit = unit;
            InitializeComponent();
            EDLTPanelManager.Register(_unit, this);

            foreach (PPAttribute p in _unit.PPAttributes)
                p.PropertyChanged += p_PropertyChanged;
            // SuspendEvents is true from the start of a custom property change until the unit
            // reports it finished.
            _unit.CustomPropertyChangingEvent += finished => SuspendEvents = !finished;

            // One restore-level row per key widget (Widgets[5..20]); tpKeyFunctions_SelectedIndexChanged fills them.
            for (int i = 5; i < _unit.Widgets.Count; i++)
            {
                // The for variable is shared by all iterations, so each handler needs its own
                // copy; without it every handler would write to Widgets[Count].
                int index = i;
                var control = new PowerRestoreLevelControl { Width = 480 };
                control.ValueChanged += (s, e) => _unit.Widgets[index].RestoreLevel = e.Value;
                flpWidgetPresetLevels.Controls.Add(control);
            }

            tbPartName.DataBindings.Add("Text", _unit, "UnitName", true, DataSourceUpdateMode.OnPropertyChanged);
            // Checked is set from the unit before rbPage_CheckedChanged is attached, so these
            // assignments trigger no page refresh; the calls at the end of the constructor do
            // that.
            rbMultiPage.Checked = _unit.MultiPage == 1;
            rbSinglePage.Checked = _unit.SinglePage == 1;
            rbMultiPage.DataBindings.Add("Checked", _unit, "MultiPage", true, DataSourceUpdateMode.OnPropertyChanged);
            rbMultiPage.CheckedChanged += rbPage_CheckedChanged;
            // With ValueMember ValueAsInt, SelectedValue is an int comparable to
            // EDLTWidget.WidgetType, which ShowWidget and the commit handler rely on.
            cmbWidgetType.DataSource = new CommonConstants().WidgetTypes;
            cmbWidgetType.DisplayMember = "Name";
            cmbWidgetType.ValueMember = "ValueAsInt";
            cmbWidgetType.SelectionChangeCommitted += cmbWidgetType_SelectionChangeCommitted;
            cmbAddEditBackGroundBirghtness.DataBindingPropertyName = "BacklightActiveBrightnessControlGroup";
            cmbAddEditBackGroundBirghtness.DataType = "Group";
            cmbAddEditBackGroundBirghtness.DataBindingObject = _unit;

            // WidgetPage is still 0 here, so the first page is listed and its first row selected
            // before the page label is set.
            FilterWidgets();
            UpdateNavigationControl();
            eDLTScreenGraphicsPanel1.CBusEdltUnit = _unit;
        }

        /// <summary>Opens the scene manager for the unit's scenes, then stores the scenes in the unit.</summary>
        public void EditScenes()
        {
            var manager = new SceneManager { FormBaseUnit = this };
            using (var form = new Form { Text = "Scene Manager", ClientSize = manager.Size, StartPosition = FormStartPosition.CenterParent })
            {
                manager.Dock = DockStyle.Fill;
                manager.cBusEDLTUnitBindingSource.DataSource = _unit;
                form.Controls.Add(manager);
                // The dialog is modal, so the lines below run only after it closes.
                form.ShowDialog(FindForm());
                // Mono's BindingSource keeps its list handlers when disposed; binding the type, as the designer does, lets go of the network's lists.
                manager.cBusEDLTUnitBindingSource.DataSource = typeof(EDLTUnit);
            }
            _unit.SaveScenes();
        }

        /// <summary>The widget of the selected row, or null.</summary>
        internal EDLTWidget SelectedWidget =>
            dataGridView1.SelectedRows.Count > 0 ? dataGridView1.SelectedRows[0].DataBoundItem as EDLTWidget : null;

        private int PageCount => rbMultiPage.Checked ? 4 : 1;

        /// <summary>
        /// Both arguments are ignored; the panel follows the grid's current selection.
        /// </summary>
        private void ChangeSelectedRow(int row, bool unused)
        {
            ShowSelectedWidget();
        }

        private void RestartTimer()
        {
            // AutoReset is false, so each Start gives one Elapsed on the UI thread. Stopping first
            // restarts the 200 ms countdown, so clicks closer together than that give a single
            // Elapsed 200 ms after the last one.
            RedrawTimer.Stop();
            RedrawTimer.Start();
        }

        private void FrmBaseUnit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                // Marks Tab as handled so later handlers of this key ignore it.
                e.Handled = true;
            }
        }

        /// <summary>Page label and previous/next buttons for the key widget pages (WidgetPage counts from 0).</summary>
        private void UpdateNavigationControl()
        {
            // This clamps after a page or mode change. Example: page index 3 in multi-page mode,
            // then single page gives PageCount 1 and Min(0, 3) = 0, so the label reads "Page 1 of
            // 1" and both buttons are disabled. It must run before FilterWidgets, which indexes
            // the widgets by WidgetPage.
            WidgetPage = Math.Max(0, Math.Min(PageCount - 1, WidgetPage));
            lblPage.Text = $"Page {WidgetPage + 1} of {PageCount}";
            btnPreviousPage.Enabled = WidgetPage > 0;
            btnNextPage.Enabled = WidgetPage < PageCount - 1;
        }

        private void ShowSelectedWidget()
        {
            EDLTWidget widget = SelectedWidget;
            ShowWidget(widget == null ? -1 : widget.WidgetType);
        }

        /// <summary>
        /// Lists the key widgets of the current page: widgets 6-10 in single-page mode; 4 widgets a page and the
        /// page widget in multi-page mode. Reselects iRowToSelect and hooks the widgets' changes.
        /// </summary>
        private void FilterWidgets()
        {
            // Example: multi-page, page index 2 gives first 13 and count 4, so the rows are
            // Widgets[13..16] plus PageWidget. Single page always gives Widgets[5..9].
            int first = rbMultiPage.Checked ? 5 + 4 * WidgetPage : 5;
            int count = rbMultiPage.Checked ? 4 : 5;
            var rows = new BindingList<EDLTWidget>(_unit.Widgets.Skip(first).Take(count).ToList());
            if (rbMultiPage.Checked) rows.Add(_unit.PageWidget);
            foreach (EDLTWidget widget in _unit.Widgets.Concat(new[] { _unit.PageWidget }))
            {
                // Removing before adding keeps exactly one handler per widget, however often the
                // list is rebuilt.
                widget.PropertyChanged -= widget_PropertyChanged;
                widget.PropertyChanged += widget_PropertyChanged;
            }

            // The flag is true only while the grid takes its new rows.
            bDoNotDoSelectionChange = true;
            dataGridView1.DataSource = rows;
            bDoNotDoSelectionChange = false;
            // A value of -1 or one out of range falls back to the first row. For example,
            // iRowToSelect 4 with 5 rows keeps row 4, while 5 gives row 0.
            int row = iRowToSelect >= 0 && iRowToSelect < rows.Count ? iRowToSelect : 0;
            dataGridView1.ClearSelection();
            // With no rows nothing is selected and SelectedWidget returns null.
            if (dataGridView1.Rows.Count > row)
            {
                dataGridView1.CurrentCell = dataGridView1.Rows[row].Cells[0];
                dataGridView1.Rows[row].Selected = true;
            }
        }

        private void SuspendDrawing()
        {
            // Only the outermost call suspends layout. For example, two SuspendDrawing calls
            // followed by two ResumeDrawing calls resume layout on the second resume.
            if (suspendCounter++ == 0) SuspendLayout();
        }

        private void ResumeDrawing()
        {
            // A resume with no matching suspend finds the counter at 0 and does nothing.
            if (suspendCounter > 0 && --suspendCounter == 0) ResumeLayout(true);
        }

        /// <summary>Shows the panel for <paramref name="widgetType"/> bound to the selected widget; types without a panel show none.</summary>
        private void ShowWidget(int widgetType)
        {
            EDLTWidget widget = SelectedWidget;
            BaseWidget panel = null;
            // No selection, PageWidget, and any type missing from the switch all leave panel null,
            // so no panel is shown.
            if (widget != null && widget != _unit.PageWidget)
            {
                switch (widgetType)
                {
                    case WidgetTypes.Lighting: panel = new LightingWidget(_unit); break;
                    case WidgetTypes.Shutter: panel = new ShutterRelayWidget(_unit); break;
                    case WidgetTypes.FanController: panel = new FanControlWidget(_unit); break;
                    case WidgetTypes.Timer: panel = new TimerWidget(_unit); break;
                    case WidgetTypes.Scene: panel = new SceneWidget(_unit); break;
                    case WidgetTypes.MRAZoneControl: panel = new MRAZoneWidget(_unit); break;
                    case WidgetTypes.MRASourceSelect: panel = new MRASourceSelectWidget(_unit); break;
                    case WidgetTypes.MRASourceControl: panel = new MRASourceControlWidget(_unit); break;
                    case WidgetTypes.TimeDate: panel = new TimeDateWidget2(_unit); break;
                    case WidgetTypes.TimeDate2Slice: panel = new TimeDate2Slice(_unit); break;
                    case WidgetTypes.HVACTempDisplay: panel = new HVACTempWidget(_unit); break;
                    case WidgetTypes.RoomCourtesy: panel = new RCAWidget(_unit); break;
                    case WidgetTypes.MultiLevel: panel = new MultiLevelWidget2(_unit); break;
                }
            }

            pnlWidget.SuspendLayout();
            // The old panel is removed and disposed before its replacement arrives, so pnlWidget
            // holds at most one panel and its bindings.
            if (currentPanel != null)
            {
                pnlWidget.Controls.Remove(currentPanel);
                currentPanel.Dispose();
            }
            currentPanel = panel;
            if (panel != null)
            {
                // The widget is set before SetUpDataSource, as BaseWidget requires. The panel is
                // added and formatting is enabled before the binding runs, so BindQuietly finds
                // the bindings with their flag already restored.
                panel.EDLTWidget = widget;
                pnlWidget.Controls.Add(panel);
                BaseWidget.EnableFormatting(panel);
                BaseWidget.BindQuietly(panel, panel.SetUpDataSource);
            }
            pnlWidget.ResumeLayout(true);
            currentWidgetType = widgetType;
            cmbWidgetType.Enabled = widget != null && widget != _unit.PageWidget;
            // Setting SelectedValue from code does not raise SelectionChangeCommitted, so showing
            // a widget never rewrites its type.
            if (widget != null) cmbWidgetType.SelectedValue = widget.WidgetType;
        }

        /// <summary>The user picked another type for the selected widget: it gets that type's defaults.</summary>
        private void cmbWidgetType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            EDLTWidget widget = SelectedWidget;
            if (widget == null || widget == _unit.PageWidget || cmbWidgetType.SelectedValue == null) return;
            // SelectedValue holds the boxed ValueAsInt of the chosen entry.
            widget.WidgetType = (int)cmbWidgetType.SelectedValue;
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Only a reference is kept, so Paste uses the source widget's values as they are when
            // Paste is clicked. Copying PageWidget is allowed; pasting onto it is not.
            _widgetToCopy = SelectedWidget;
            btnPaste.Enabled = _widgetToCopy != null;
        }

        /// <summary>Writes the copied widget's type and byte values into the selected widget.</summary>
        private void btnPaste_Click(object sender, EventArgs e)
        {
            EDLTWidget target = SelectedWidget;
            // Nothing happens with nothing copied, no selection, PageWidget as target, or a widget
            // pasted onto itself.
            if (_widgetToCopy == null || target == null || target == _unit.PageWidget || target == _widgetToCopy) return;
            target.CreateData(_widgetToCopy);
            // The type may have changed, so the panel is rebuilt.
            ShowSelectedWidget();
        }

        private void btnPreviousPage_Click(object sender, EventArgs e)
        {
            // The button is disabled on the first page, and UpdateNavigationControl clamps the
            // page anyway.
            WidgetPage--;
            UpdateNavigationControl();
            FilterWidgets();
            ShowSelectedWidget();
            // The preview is redrawn once, after the last of several quick page clicks.
            RestartTimer();
        }

        private void btnNextPage_Click(object sender, EventArgs e)
        {
            WidgetPage++;
            UpdateNavigationControl();
            FilterWidgets();
            ShowSelectedWidget();
            RestartTimer();
        }

        private void rbPage_CheckedChanged(object sender, EventArgs e)
        {
            // This fires on rbMultiPage changes in both directions. Checking rbSinglePage, which
            // shares tpMain with it, unchecks rbMultiPage and so fires this too.
            UpdateNavigationControl();
            FilterWidgets();
            ShowSelectedWidget();
        }

        private void rbRestorePreset_CheckedChanged(object sender, EventArgs e)
        {
            flpWidgetPresetLevels.Visible = rbRestorePreset.Checked;
        }

        private void FrmBaseUnit_HandleDestroyed(object sender, EventArgs e)
        {
            // Stopping the timer prevents an Elapsed after the handle is gone. Remove matches the
            // Register in the constructor.
            RedrawTimer.Stop();
            EDLTPanelManager.Remove(_unit);
        }
    }
}
