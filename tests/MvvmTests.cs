/*
 * Drives the MVVM base classes and the dimming-point types directly, with no window.
 * NotifyingDictionary is checked for routing by registration and for wide broadcast. The group and
 * level combos run over a freshly seeded network with a Host double that records each create
 * request and adds the item to the model. The level combo is wired to the group combo's
 * SelectItemHandler, so the level list follows the chosen group. The remaining tests cover the
 * rules for dimming-curve points, List SetAll and the round trip of RMS voltage levels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Logic;
using HydraCommon;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.DictionaryViewModel;
using MVVMBase.Mapping;
using MVVMBase.SharedControl;
using SharpCGateCommunicator;
using WPFCommonControls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The MVVM base (MVVMBase) and WPFCommonControls's dimming points, run through the real code (no WPF type is touched): the tab
    /// broadcast of the arc-dimmer dialog, the group/level combos over the seed project with a host double, and
    /// the dimming-curve point rules.
    /// </summary>
    [Collection("Gateway")]
    public class MvvmTests
    {
        /// <summary>
        /// Records each int-typed change it accepts as "Name=value". It derives ViewModelBase so
        /// that it can be stored as a dictionary entry.
        /// </summary>
        class Listener : ViewModelBase, IListenPropertyChange<int>
        {
            public readonly List<string> Got = new List<string>();
            public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<int> e)
            {
                Got.Add(e.PropertyName + "=" + e.NewValue);
            }
        }

        [Fact]
        public void NotifyingDictionaryDeliversToRegisteredListenersAndWideToEveryOtherEntry()
        {
            var dict = new NotifyingDictionary();
            Listener a = new Listener(), b = new Listener(), c = new Listener();
            // The bool entry "flag" is not a listener, so the wide broadcasts below must pass over
            // it.
            dict["a"] = a; dict["b"] = b; dict["c"] = c; dict["flag"] = true;
            dict.Register("Level", a);
            dict.Register("Other", b);

            // Arguments are name, old value 0 and new value 7. Only a is registered for Level, so
            // b, registered for Other, gets nothing.
            dict.BroadcastPropertyChange(this, new PropertyChangedEventArgsWithValue<int>("Level", 0, 7));
            Assert.Equal(new[] { "Level=7" }, a.Got);
            Assert.Empty(b.Got);

            // With the wide flag the change goes to every other int listener: a and c get it, and
            // b is left out because it is the sender.
            dict.BroadcastPropertyChange(b, new PropertyChangedEventArgsWithValue<int>("Wide", 1), true);
            Assert.Equal(new[] { "Level=7", "Wide=1" }, a.Got);
            Assert.Empty(b.Got);            // the sender is skipped
            Assert.Equal(new[] { "Wide=1" }, c.Got);
            // a change of another type reaches nobody listening for int
            dict.BroadcastPropertyChange(this, new PropertyChangedEventArgsWithValue<string>("Level", "x"), true);
            // a's count stays at 2, so the string-typed change did not reach it.
            Assert.Equal(2, a.Got.Count);
        }

        /// <summary>The host's part: creating a group or level in the project adds it to the model.</summary>
        class Host : TestHost
        {
            /// <summary>
            /// Each create request adds the item to this model, so the combo can find it by address
            /// after the call.
            /// </summary>
            readonly CBusNetwork net;
            public readonly List<string> Calls = new List<string>();
            public string GuiResult;
            public Host(CBusNetwork net) { this.net = net; }

            public override bool AddCBusGroupNoGUI(string project, string network, string app, string group)
            {
                Calls.Add($"group {project}/{network}/{app}/{group}");
                var application = net.GetApplicationByAddress(int.Parse(app), false);
                // The new group's tag is "New " plus the address, e.g. group "40" gives "New 40".
                application.Groups.Add(new CBusGroup(application, "New " + group, int.Parse(group)));
                return true;
            }
            public override bool AddCBusLevelNoGUI(string project, string network, string app, string group, string level)
            {
                Calls.Add($"level {project}/{network}/{app}/{group}/{level}");
                var g = net.GetApplicationByAddress(int.Parse(app), false).GetGroupByAddress(int.Parse(group), false);
                g.Levels.Add(new CBusLevel(g, "New " + level, int.Parse(level)));
                return true;
            }
            public override void AddCBusGroupWithGUI(int hwnd, string project, string network, string app, out string newGroup)
            {
                Calls.Add($"group gui {app}");
                // The test sets GuiResult to choose what the add dialog returns.
                newGroup = GuiResult;
            }
        }

        [Fact]
        public void GroupComboSelectsFiltersAndHasTheHostCreateAMissingGroup()
        {
            var net = Seed.Network();
            var host = new Host(net);
            var lighting = net.GetApplicationByAddress(56, false);
            var combo = new CBusGroupVM(lighting, host, GlobalName.GetInstance(), new UnitConst());
            var changes = new List<string>();
            // Each selection change is logged as "old>new", with "-" for no previous item, so the
            // first selection logs "->Lounge".
            combo.SelectItemHandler += (s, e) => { Assert.Same(combo, s); changes.Add((e.OldValue?.Name ?? "-") + ">" + e.NewValue?.Name); };

            var names = new List<string>();
            // The edit commands run before PropertyChanged is subscribed, so anything they raise
            // does not reach names.
            combo.EditDataCmd.Execute(null);                            // nothing selected yet: nothing to edit
            new CBusApplicationVM(net, host).EditDataCmd.Execute(null);
            combo.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            // One successful Select raises exactly one PropertyChanged, for ItemSelected.
            Assert.True(combo.Select(3));
            Assert.Equal(new[] { "ItemSelected" }, names);
            Assert.Equal("Lounge", combo.GetSelected().TagName);
            Assert.Empty(host.Calls);

            // Address 40 is not in the seed. The host is asked to create it, and "New 40" then
            // becomes the selection.
            combo.Select(40);               // not in the project: the host creates it, then it is selected
            Assert.Equal(new[] { "group HOME/254/56/40" }, host.Calls);
            Assert.Equal(40, combo.GetSelected().AddressAsInt);
            Assert.Equal(new[] { "->Lounge", "Lounge>New 40" }, changes);

            host.GuiResult = "cancelled";   // the add dialog gave no address: nothing selected
            combo.AddDataCmd.Execute(null);
            // "cancelled" gives no usable address, so the selection stays on group 40.
            Assert.Equal(40, combo.GetSelected().AddressAsInt);

            // The filter has one bit per address 0 to 255. Only addresses 1 and 2 are allowed.
            var filter = new System.Collections.BitArray(256);
            filter[1] = filter[2] = true;
            combo.AddressFilter = filter;
            Assert.Equal(new[] { "Dining", "Kitchen" }, combo.DataList.Select(i => i.Name));   // the model's order
            Assert.Equal("Dining", combo.GetSelected().TagName);    // the choice was filtered out: the first
        }

        [Fact]
        public void LevelComboFollowsTheGroupComboAndNeverCreatesUnderTheUnusedGroup()
        {
            var net = Seed.Network();
            var host = new Host(net);
            var trigger = net.GetApplicationByAddress(202, false);
            var groups = new CBusGroupVM(trigger, host, GlobalName.GetInstance(), new UnitConst());
            // The level combo gets the host and the application directly because it has no group
            // of its own until the group combo raises a selection.
            var levels = new CBusLevelVM(GlobalName.GetInstance(), new UnitConst()) { DelphiInterface = host, CurrentCBusApplication = trigger };
            groups.SelectItemHandler += levels.RefreshActionSelectorList;

            groups.Select(1);
            Assert.True(levels.IsEnabled);
            // Selecting group 1 enables the level combo and loads that group's levels from the
            // seed.
            Assert.Equal(new[] { "All Off", "Evening" }, levels.DataList.Select(i => i.Name));
            levels.Select(9);
            // Level 9 is missing, so it is created under application 202 and group 1.
            Assert.Equal(new[] { "level HOME/254/202/1/9" }, host.Calls);
            Assert.Equal("New 9", levels.GetSelected().TagName);

            groups.Select(255);
            Assert.False(levels.IsEnabled);
            levels.Select(5);
            // With group 255 selected the combo is disabled, Select(5) makes no host call and
            // nothing is selected.
            Assert.Single(host.Calls);
            Assert.Null(levels.GetSelected());
        }

        static MonotonousUpDimmingPoint P(int x, int y) { return new MonotonousUpDimmingPoint(x, y); }

        [Fact]
        public void DimmingPointsStayOrderedAndRisingAndTheEndPointsStay()
        {
            var curve = new MonotonousDimmingPointCollection();
            IDimmingPoint first = P(0, 0), last = P(255, 255);
            curve.AddPoint(first);
            curve.AddPoint(last);
            curve.AddPoint(P(100, 90));
            // Y 120 would rise above its right neighbour's Y of 90, so it is set one below, to 89.
            // Points added out of order end up sorted by X.
            curve.AddPoint(P(50, 120));     // rises past its neighbour on the right: pulled below it
            Assert.Equal(new[] { 0, 50, 100, 255 }, curve.Select(p => p.X));
            Assert.Equal(new[] { 0, 89, 90, 255 }, curve.Select(p => p.Y));
            // Each point's Pre is the point on its left.
            for (int i = 1; i < curve.Count; i++) Assert.Same(curve[i - 1], curve[i].Pre);

            curve[1].X = 150;               // cannot pass its right neighbour
            // X 150 is held at 99, one below the right neighbour's X of 100.
            Assert.Equal(99, curve[1].X);
            first.X = 10;                   // the end points do not move
            Assert.Equal(0, first.X);

            curve.RemovePoint(first);
            curve.RemovePoint(last);
            // Removing either end point does nothing, so all four points remain.
            Assert.Equal(4, curve.Count);
            var middle = curve[1];
            curve.RemovePoint(middle);
            Assert.Equal(new[] { 0, 100, 255 }, curve.Select(p => p.X));
            // Once the point at X 50 is gone, the point at X 100 links back to the first point.
            Assert.Same(first, curve[1].Pre);
        }

        [Fact]
        public void SetAllWithResizeRefillsToTheCountAndWithoutKeepsTheSize()
        {
            var list = new List<int> { 1, 2, 3, 4, 5 };
            // With resize the list becomes exactly count copies of the value: 5 items become 3
            // zeros, and the next call grows it to 5 items of 255.
            list.SetAll(3, 0, true);
            Assert.Equal(new[] { 0, 0, 0 }, list);
            list.SetAll(5, 255, true);
            Assert.Equal(5, list.Count);
            list.SetAll(2, 7, false);
            // Without resize only the first count items are set, here 2, and the list keeps all 5.
            Assert.Equal(new[] { 7, 7, 255, 255, 255 }, list);
        }

        [Fact]
        public void RmsVoltageLevelsRoundTripOnTheChannelVoltageList()
        {
            // For each line voltage, every RMS value from 50 to the line in steps of 5 must come
            // back unchanged after conversion to a level and back.
            foreach (int line in new[] { 230, 240, 120 })
                for (int rms = 50; rms <= line; rms += 5)
                    Assert.Equal(rms, ConversionHelper.LevelToRMSVoltage(line, ConversionHelper.RMSVoltageToLevel(line, rms)));
            // At full line voltage the level is 255.
            Assert.Equal(255, ConversionHelper.RMSVoltageToLevel(240, 240));
        }
    }
}
