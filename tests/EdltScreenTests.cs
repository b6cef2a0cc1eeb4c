/*
 * Tests open the eDLT unit screen through Host.Program.CreateEdltWindow against the test gateway
 * and reach the screen's private controls by reflection (Field, Call). They drive those controls
 * as a user would and pump the message loop with Application.DoEvents so bindings and events run.
 * Modal dialogs (the scene manager, label editor and message boxes) block the caller, so
 * CloseNextDialog polls on a WinForms timer and acts on the newest modal form. Results are checked
 * on the EDLTUnit model, the grid and the shown panel, the host's captured output, or a unit
 * loaded again from the gateway. Each test disposes its form.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData;
using CBusLogicModel.Logic;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using eDLT;
using eDLT.Controls;
using eDLT.Controls.SceneManagerControls;
using eDLT.WidgetPanels;
using SharpCGateCommunicator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The eDLT unit screen (eDLT FrmBaseUnit) as the host opens it (Host edlt) for the seed project's eDLT unit 30,
    /// driven in-process under Mono and Xvfb.
    /// </summary>
    [Collection("Gateway")]
    public class EdltScreenTests : IDisposable
    {
        readonly Host.HostObject host;
        readonly Form form;
        readonly EDLTUnit unit;
        readonly FrmBaseUnit screen;
        /// <summary>
        /// Collects everything the host writes, for the "saved to the database" and "New group of"
        /// checks.
        /// </summary>
        readonly StringWriter hostOut = new StringWriter();

        public EdltScreenTests()
        {
            // The gateway is reloaded and the communicator connection closed before a new
            // HostObject connects, so each test opens the screen on its own connection.
            Gateway.Reload();
            CGateCommunicatorFactory.CloseConnection();
            // Port 20023 of gateway.test; the host's Out goes to hostOut.
            host = new Host.HostObject("gateway.test", 20023) { Out = hostOut };
            // Project XML for HOME is announced as changed before the window is built.
            CBusNetworkGlobalManager.OnProjectXMLChanged("HOME");
            form = Host.Program.CreateEdltWindow(host, "HOME", "254", "30", true, out unit);
            // Single() asserts the window holds exactly one FrmBaseUnit.
            screen = form.Controls.OfType<FrmBaseUnit>().Single();
            // Showing the form and pumping events lets load handlers and data bindings run before
            // any test touches the screen.
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Finds public or private instance fields. A wrong name makes GetField return null, and
        /// the call then throws NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Only non-public instance methods are found; a public handler name would not resolve.
        /// </summary>
        static void Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        DataGridView Grid => Field<DataGridView>(screen, "dataGridView1");

        /// <summary>
        /// The widget panel's single child, or null when none is shown; more than one child throws.
        /// </summary>
        Control Panel => Field<Panel>(screen, "pnlWidget").Controls.Cast<Control>().SingleOrDefault();

        /// <summary>
        /// Switches to tab 1, where the key-widget grid lives, then makes the row both current and
        /// selected so the screen shows that widget's panel.
        /// </summary>
        void Select(int row)
        {
            Field<TabControl>(screen, "tabControl").SelectedIndex = 1;
            Grid.CurrentCell = Grid.Rows[row].Cells[0];
            Grid.Rows[row].Selected = true;
            Application.DoEvents();
        }

        [Fact]
        public void OpensListingTheKeyWidgetsAndShowsTheSelectedWidgetsPanel()
        {
            // The grid lists widgets 5 to 9 only, so grid row r shows unit.Widgets[r + 5]; row 1
            // is widget 6.
            Assert.Equal(5, Grid.Rows.Count);
            Assert.Equal(new[] { "WidgetTypeName" }, Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
            Assert.Equal(unit.Widgets.Skip(5).Take(5), Grid.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem));

            // The type is changed on the model before the row is selected, and the panel shown
            // must follow it.
            unit.Widgets[6].WidgetType = WidgetTypes.Lighting;
            Select(1);
            Assert.IsType<LightingWidget>(Panel);
            Assert.True(Field<Button>(screen, "btnMoveWidgetUp").Enabled);
            Assert.True(Field<Button>(screen, "btnCopy").Enabled);
            Assert.Equal("Lighting", Grid.Rows[1].Cells[0].FormattedValue);
        }

        [Fact]
        public void MoveDownSwapsTheTwoWidgetsParameters()
        {
            // Widget 5 (row 0) is a scene with restore level 77 and widget 6 a timer, so a swap is
            // visible in both types and levels.
            unit.Widgets[5].WidgetType = WidgetTypes.Scene;
            unit.Widgets[5].RestoreLevel = 77;
            unit.Widgets[6].WidgetType = WidgetTypes.Timer;
            Select(0);
            Field<Button>(screen, "btnMoveWidgetDown").PerformClick();
            Application.DoEvents();

            Assert.Equal(WidgetTypes.Timer, unit.Widgets[5].WidgetType);
            Assert.Equal(WidgetTypes.Scene, unit.Widgets[6].WidgetType);
            // Parameter names count widgets from 1, so the level now on widget index 6 is stored
            // as Widget7RestoreLevel.
            Assert.Equal(77, unit.GetPPAttribute("Widget7RestoreLevel").ValueAsInt);
            // The selection follows the moved widget down to row 1.
            Assert.Equal(1, Grid.SelectedRows[0].Index);
            Assert.IsType<SceneWidget>(Panel);
            // The widgets were rebuilt by the swap: a type change still reaches the screen.
            unit.Widgets[6].WidgetType = WidgetTypes.Lighting;
            Assert.IsType<LightingWidget>(Panel);
        }

        [Fact]
        public void CopyPasteCopiesAWidget()
        {
            // The timer value is set on the widget data so the paste can be checked on a value
            // other than the type.
            unit.Widgets[5].WidgetType = WidgetTypes.Timer;
            ((TimerData)unit.Widgets[5].WidgetData).TimerValue = 90;
            Select(0);
            Field<Button>(screen, "btnCopy").PerformClick();
            // Row 3 is widget 8, where the copy is pasted.
            Select(3);
            Assert.True(Field<Button>(screen, "btnPaste").Enabled);
            Field<Button>(screen, "btnPaste").PerformClick();

            Assert.Equal(90, Assert.IsType<TimerData>(unit.Widgets[8].WidgetData).TimerValue);
            Assert.IsType<TimerWidget>(Panel);
            // Row 4 (widget 9) keeps Paste disabled even with a widget copied.
            Select(4);
            Assert.False(Field<Button>(screen, "btnPaste").Enabled);
        }

        [Fact]
        public void ChangingTheTypeGivesTheWidgetThatTypesDefaults()
        {
            // Row 2 is widget 7.
            Select(2);
            var types = Field<ComboBox>(screen, "cmbWidgetType");
            types.SelectedValue = WidgetTypes.FanController;
            // SelectionChangeCommitted is raised only by a user's choice, not by setting
            // SelectedValue, so the handler is invoked directly.
            Call(screen, "cmbWidgetType_SelectionChangeCommitted", types, EventArgs.Empty);

            var fan = Assert.IsType<FanControllerData>(unit.Widgets[7].WidgetData);
            // The default label text is also stored in the unit's StaticLabels at the index the
            // data points to.
            Assert.Equal("Fan", fan.LabelValueText);
            Assert.Equal("Fan", unit.StaticLabels[fan.LabelValueIndex].Name);
            Assert.IsType<FanControlWidget>(Panel);
            Assert.Equal("Fan Control", Grid.Rows[2].Cells[0].FormattedValue);
        }

        [Fact]
        public void PartNameKeepsOnlyAllowedCharacters()
        {
            var name = Field<TextBox>(screen, "tbPartName");
            // "Hall #1" becomes "H#1": the lowercase letters and the space are dropped, while 'H',
            // '#' and '1' are kept.
            name.Text = "Hall #1";
            Assert.Equal("H#1", name.Text);
            Assert.Equal(name.Text, unit.UnitName);
        }

        [Fact]
        public void RestoreLevelTabListsTheWidgetGroups()
        {
            unit.Widgets[5].WidgetType = WidgetTypes.Lighting;
            // Preset restore is chosen before tab 4 is shown so the level rows are built.
            Field<RadioButton>(screen, "rbRestorePreset").Checked = true;
            Field<TabControl>(screen, "tabControl").SelectedIndex = 4;
            Application.DoEvents();

            var rows = Field<FlowLayoutPanel>(screen, "flpWidgetPresetLevels").Controls.Cast<PowerRestoreLevelControl>().ToList();
            // Sixteen level rows are built; row 0 belongs to widget 5 and shows its group's text.
            Assert.Equal(16, rows.Count);
            Assert.Equal(unit.Widgets[5].WidgetData.GetRestoreLevelText(), rows[0].GroupName);
            // Editing the level control writes straight through to the widget's RestoreLevel.
            rows[0].Level.Value = 200;
            Assert.Equal(200, unit.Widgets[5].RestoreLevel);
        }

        [Fact]
        public void OkSavesTheUnitToTheGateway()
        {
            unit.Widgets[5].WidgetType = WidgetTypes.Timer;
            // btnOk sits on the outer form, so Find searches nested controls.
            form.Controls.Find("btnOk", true).OfType<Button>().Single().PerformClick();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            // A second unit read from the gateway shows what the save actually stored.
            var reloaded = new EDLTUnit("HOME", "254", "30", string.Empty, true, unit.Network);
            Assert.True(reloaded.LoadUnit());
            Assert.IsType<TimerData>(reloaded.Widgets[5].WidgetData);
            Assert.Contains("saved to the database", hostOut.ToString());
        }

        /// <summary>
        /// Each panel on the shown key tab: the widget of row 0 switched to the panel's type, one bound control shows
        /// its widget's value and a change to it reaches the widget data (combos move to their next entry).
        /// </summary>
        [Theory]
        [InlineData(WidgetTypes.Lighting, typeof(LightingWidget), "levelControl2", "TargetLevel1", 150)]
        [InlineData(WidgetTypes.Shutter, typeof(ShutterRelayWidget), "levelControl1", "TargetLevel1", 90)]
        [InlineData(WidgetTypes.FanController, typeof(FanControlWidget), "levelControl2", "MedHighThreshold", 200)]
        [InlineData(WidgetTypes.Timer, typeof(TimerWidget), "timerSelector1", "TimerValue", 120)]
        [InlineData(WidgetTypes.Scene, typeof(SceneWidget), "comboBox1", "RampRate", null)]
        [InlineData(WidgetTypes.MRAZoneControl, typeof(MRAZoneWidget), "cmbRampRate", "RampRate", null)]
        [InlineData(WidgetTypes.MRASourceSelect, typeof(MRASourceSelectWidget), "cbSource1", "AbsoluteSource1", null)]
        [InlineData(WidgetTypes.MRASourceControl, typeof(MRASourceControlWidget), "cmbKeyFunction", "FunctionVariant", null)]
        [InlineData(WidgetTypes.TimeDate, typeof(TimeDateWidget2), "cmbFunctionStatusType", "DisplayType", null)]
        [InlineData(WidgetTypes.TimeDate2Slice, typeof(TimeDate2Slice), "cmbFunctionStatusType", "DisplayType", null)]
        [InlineData(WidgetTypes.HVACTempDisplay, typeof(HVACTempWidget), "nudDecimalPlaces", "Precision", 2)]
        [InlineData(WidgetTypes.RoomCourtesy, typeof(RCAWidget), "cmbQSColour2", "OnColour", null)]
        [InlineData(WidgetTypes.MultiLevel, typeof(MultiLevelWidget2), "rb2Speed", "IsTwoSpeed", true)]
        public void PanelShowsItsWidgetsDataAndWritesAnEditBack(int type, Type panelType, string control, string member, object value)
        {
            // Row 0 is widget 5, whose type each case switches.
            Select(0);
            unit.Widgets[5].WidgetType = type;
            Application.DoEvents();
            Assert.IsType(panelType, Panel);
            var panel = Panel;
            var data = unit.Widgets[5].WidgetData;
            PropertyInfo prop = data.GetType().GetProperty(member);
            Control c = panel.Controls.Find(control, true).Single();
            // Exactly one of the control's bindings must target the member under test;
            // PropertyName is the control property it feeds.
            Binding binding = c.DataBindings.Cast<Binding>().Single(b => b.BindingMemberInfo.BindingField == member);
            PropertyInfo shown = c.GetType().GetProperty(binding.PropertyName);
            // Both sides are compared as integers, so a bool, enum or decimal shown value matches
            // the model; true compares as 1.
            Assert.Equal(Convert.ToInt32(prop.GetValue(data)), Convert.ToInt32(shown.GetValue(c)));

            if (c is ComboBox combo)
            {
                // The selection moves to the next entry and wraps, so with 3 items index 2 goes to
                // 0; the expected value becomes whatever that entry carries.
                combo.SelectedIndex = (combo.SelectedIndex + 1) % combo.Items.Count;
                value = combo.SelectedValue;
            }
            else if (c is DateTimePicker picker)
                picker.Value = picker.Value.Date.AddSeconds((int)value); // the user's edit of the picker
            else
                shown.SetValue(c, Convert.ChangeType(value, shown.PropertyType));
            if (binding.DataSourceUpdateMode == DataSourceUpdateMode.OnValidation)
                binding.WriteValue(); // what leaving the control does
            Assert.Equal(Convert.ToInt32(value), Convert.ToInt32(prop.GetValue(unit.Widgets[5].WidgetData)));
        }

        [Fact]
        public void AddGroupGoesToTheHostAndSelectsTheNewGroup()
        {
            // As the host does: the module's project-XML plug-in reloads the network after the host adds the group.
            Host.ModuleHost.Load(Path.Combine(Path.GetDirectoryName(typeof(Host.HostObject).Assembly.Location), "HydraWPFPlugins.dll"), host);
            Select(0);
            unit.Widgets[5].WidgetType = WidgetTypes.Lighting;
            // The host reads its answer from In: group address 30 with name Sconce, which lands
            // under application 56.
            host.In = new StringReader("30 Sconce\n");
            Click("btnAddGroup");

            Assert.Contains("New group of //HOME/254/56", hostOut.ToString());
            Assert.NotNull(unit.Network.GetApplicationByAddress(56).GetGroupByAddress(30, false, false));
            var data = (StatusLabelAppGroupData)unit.Widgets[5].WidgetData;
            // The new group is also selected on the widget data.
            Assert.Equal(30, data.GroupAddress);

            // Mono leaves the button's Enabled binding stale until the panel is bound again (left in the report).
            Select(1);
            Select(0);
            // The next prompt's answer is the new tag name for group 30.
            host.In = new StringReader("Wall Light\n");
            Click("btnEditGroup");
            Assert.Contains("New tag name of //HOME/254/56/30", hostOut.ToString());
        }

        [Fact]
        public void EditDynamicLabelOpensTheLabelEditor()
        {
            Select(0);
            unit.Widgets[5].WidgetType = WidgetTypes.Lighting;
            var data = (StatusLabelAppGroupData)unit.Widgets[5].WidgetData;
            // Group 1 and label display type 10 are set on the data first; reselecting the row
            // rebinds the panel to them.
            data.GroupAddress = 1;
            data.LabelDisplayType = 10;
            Select(1);
            Select(0);
            Form editor = null;
            // The label editor is modal, so its text is filled and its accept button clicked from
            // the timer.
            CloseNextDialog(f => { editor = f; f.Controls.Find("tbLabel", true)[0].Text = "Cooking"; ((Button)f.AcceptButton).PerformClick(); });
            Click("btnEditDynamicLabel");

            Assert.IsType<LabelEditor.LabelsMain>(editor);
            // The edited label is stored as a tag on group 1 of application 56.
            Assert.Contains(unit.Network.GetApplicationByAddress(56).GetGroupByAddress(1).TagsDLT, t => t.TagValue == "Cooking");
        }

        /// <summary>
        /// Opens the scene manager as the scene widget does (FrmBaseUnit.EditScenes, modal), runs <paramref name="act"/> on it
        /// from a timer, then closes it; EditScenes then saves the scenes.
        /// </summary>
        void WithSceneManager(Action<SceneManager> act)
        {
            // An exception thrown inside the timer callback is caught here and rethrown after the
            // dialog closes, so it fails the test on the test's own thread.
            Exception failure = null;
            // ran tells apart an action that ran from a dialog that closed before the timer found
            // it.
            bool ran = false;
            CloseNextDialog(f =>
            {
                ran = true;
                try { act(f.Controls.OfType<SceneManager>().Single()); }
                catch (Exception e) { failure = e; }
                f.Close();
            });
            // EditScenes blocks until the dialog closes.
            screen.EditScenes();
            if (failure != null) throw new Exception("in the scene manager", failure);
            Assert.True(ran, "the scene manager closed before it was used");
        }

        /// <summary>
        /// Setting CurrentCell on a hidden cell throws, hence the first visible one; current is
        /// false for grids where only the row selection should change.
        /// </summary>
        static void Pick(DataGridView grid, int row, bool current = true)
        {
            grid.ClearSelection();
            if (current) grid.CurrentCell = grid.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            grid.Rows[row].Selected = true;
            Application.DoEvents();
        }

        /// <summary>Clicks as the mouse does: the scene manager's buttons are not selectable, so PerformClick does nothing.</summary>
        static void Press(SceneManager m, string button)
        {
            // OnClick is protected on Control, so it is invoked by reflection to raise Click
            // directly.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Button>(m, button), new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        [Fact]
        public void SceneManagerOpensListingTheUnitsScenes()
        {
            WithSceneManager(m =>
            {
                var scenes = Field<DataGridView>(m, "ScenesDataGrid");
                Assert.Equal(unit.Scenes.Count, scenes.Rows.Count);
                Assert.Equal("(P) Lighting", scenes.Rows[0].Cells["applicationNameDataGridViewTextBoxColumn"].Value);
            });
        }

        /// <summary>
        /// Index of the first scene with no items; First throws if every scene has items.
        /// </summary>
        int EmptyScene => unit.Scenes.IndexOf(unit.Scenes.First(s => s.Items.Count == 0));

        [Fact]
        public void SceneManagerAddsTheSelectedGroupAndTheSceneIsSaved()
        {
            int scene = EmptyScene;
            CBusGroup added = null;
            WithSceneManager(m =>
            {
                Pick(Field<DataGridView>(m, "ScenesDataGrid"), scene);
                var candidates = Field<DataGridView>(m, "CandidateGroupsDataGrid");
                Pick(candidates, 0, false);
                added = (CBusGroup)candidates.Rows[0].DataBoundItem;
                Press(m, "btnAddSceneItems");
                // The picked candidate group appears as the scene's single item row.
                Assert.Equal(1, Field<DataGridView>(m, "SceneItemsDataGrid").Rows.Count);
            });

            // The scene item holds the very CBusGroup object bound to the candidate row.
            Assert.Same(added, unit.Scenes[scene].Items.Single().Group);
            ((Button)form.Controls.Find("btnOk", true).Single()).PerformClick();
            var reloaded = new EDLTUnit("HOME", "254", "30", string.Empty, true, unit.Network);
            Assert.True(reloaded.LoadUnit());
            // Compared by address, since the reloaded unit has its own group objects.
            Assert.Equal(added.AddressAsInt, reloaded.Scenes[scene].Items.Single().Group.AddressAsInt);
        }

        [Fact]
        public void SceneManagerRemovesTheSelectedItem()
        {
            // The item at index 1 survives; the assertion expects this scene to end with that one
            // item only.
            var scene = unit.Scenes.First(s => s.Items.Count > 1);
            var kept = scene.Items[1];
            WithSceneManager(m =>
            {
                Pick(Field<DataGridView>(m, "ScenesDataGrid"), unit.Scenes.IndexOf(scene));
                Pick(Field<DataGridView>(m, "SceneItemsDataGrid"), 0);
                Press(m, "btnDeleteSceneItems");
            });
            Assert.Equal(new[] { kept }, scene.Items);
        }

        [Fact]
        public void SceneManagerClearsTheScenesItems()
        {
            var scene = unit.Scenes.First(s => s.Items.Count > 0);
            WithSceneManager(m =>
            {
                Pick(Field<DataGridView>(m, "ScenesDataGrid"), unit.Scenes.IndexOf(scene));
                // Only the scene is picked; clearing needs no item selection.
                Press(m, "btnClearItems");
            });
            Assert.Empty(scene.Items);
        }

        [Fact]
        public void SceneManagerCopiesAScenesItemsIntoAnother()
        {
            var source = unit.Scenes.First(s => s.Items.Count > 0);
            int target = EmptyScene;
            WithSceneManager(m =>
            {
                var scenes = Field<DataGridView>(m, "ScenesDataGrid");
                Pick(scenes, unit.Scenes.IndexOf(source));
                Press(m, "btnCopy");
                Pick(scenes, target);
                // The copy is compared by group addresses, in order.
                Press(m, "btnPaste");
            });
            Assert.Equal(source.Items.Select(i => i.Group.AddressAsInt), unit.Scenes[target].Items.Select(i => i.Group.AddressAsInt));
        }

        [Fact]
        public void SceneManagerRefusesAnItemWhenStorageIsFull()
        {
            int scene = EmptyScene;
            var filler = unit.Scenes.First(s => s.Items.Count > 0);
            // Each item takes 3 bytes, and items are added while one more still fits in 191. For
            // example, at 62 items (186 bytes) 189 ≤ 191, so one more is added; at 63 items (189
            // bytes) 192 > 191, so the loop stops.
            while (unit.Scenes.Sum(s => 3 * s.Items.Count) + 3 <= 191) // the unit's 191 bytes of 3-byte items
                filler.AddGroup(filler.Items[0].Group);
            int items = unit.Scenes.Sum(s => s.Items.Count);
            Form box = null;
            WithSceneManager(m =>
            {
                Pick(Field<DataGridView>(m, "ScenesDataGrid"), scene);
                Pick(Field<DataGridView>(m, "CandidateGroupsDataGrid"), 0, false);
                // Registered only now because the refusal message box opens during the press
                // below; its OK button is clicked to close it.
                CloseNextDialog(f => { box = f; ((Button)f.Controls.Find("OK", true).Single()).PerformClick(); });
                Press(m, "btnAddSceneItems");
            });
            Assert.IsType<CustomControls.CustomMessageBox>(box);
            // The refused add leaves the total item count unchanged.
            Assert.Equal(items, unit.Scenes.Sum(s => s.Items.Count));
        }

        /// <summary>
        /// For example, group 1 of application 56 gives "//HOME/254/56/1".
        /// </summary>
        static string LevelPath(CBusGroup g) => "//HOME/254/" + g.Application.AddressAsInt + "/" + g.AddressAsInt;

        [Fact]
        public void SceneManagerCapturesTheLiveLevels()
        {
            var scene = unit.Scenes.First(s => s.Items.Count > 0);
            var item = scene.Items[0];
            // The group is ramped to 123 on the gateway before the manager opens, so the capture
            // has a live level to read.
            CGateCommunicatorFactory.RampAsync(LevelPath(item.Group), "123", "0", true);
            WithSceneManager(m =>
            {
                Pick(Field<DataGridView>(m, "ScenesDataGrid"), unit.Scenes.IndexOf(scene));
                Press(m, "btnCaptureLevels");
            });
            Assert.Equal(123, item.Level);
        }

        [Fact]
        public void SceneManagerBroadcastsTheCurrentItemsLevel()
        {
            var scene = unit.Scenes.First(s => s.Items.Count > 0);
            var item = scene.Items[0];
            item.Level = 77;
            WithSceneManager(m =>
            {
                Pick(Field<DataGridView>(m, "ScenesDataGrid"), unit.Scenes.IndexOf(scene));
                Pick(Field<DataGridView>(m, "SceneItemsDataGrid"), 0);
                // Turning on live levels with item 0 current sends that item's 77 to the network,
                // which the gateway then reports.
                Field<CheckBox>(m, "cbLiveLevels").Checked = true;
            });
            Assert.Equal("77", CGateCommunicatorFactory.Get(LevelPath(item.Group), "Level"));
        }

        void Click(string name) => ((Button)Panel.Controls.Find(name, true).Single()).PerformClick();

        /// <summary>Acts on the next modal dialog that opens (from a timer, as the dialog blocks the caller).</summary>
        static void CloseNextDialog(Action<Form> act)
        {
            // A WinForms timer ticks on the UI thread, so it still fires while the modal dialog
            // runs its own message loop; it polls every 100 ms.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The most recently opened modal form is taken as the dialog just shown.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null) return;
                // The timer is disposed before act runs, so it cannot tick again while act drives
                // the dialog or opens others.
                timer.Dispose();
                act(dialog);
            };
            timer.Start();
        }
    }
}
