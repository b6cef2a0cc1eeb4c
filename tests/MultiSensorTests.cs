/*
 * Drives the multi-sensor wizard's view models against a seeded network, repeating the plug-in's
 * open and flush steps by hand. Open wires the unit, its controller and the scenario, occupancy
 * and bank-switching view models, then stores the result in SenUI, whose FlushData hands it to a
 * plug-in built without a constructor. Tests change view model values, save through the controller
 * with a scripted prompt answer, then reopen from network or database and compare raw parameter
 * text, so each save is checked as stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.Interface;
using CBusLogicModel.Logic;
using CBusLogicModel.Units;
using CBusLogicModel.Units.MultiSensor;
using HydraCommon;
using MultiSensorPage.ViewModel;
using RemObjects.Hydra.CrossPlatform;
using SharpCGateCommunicator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The multi-sensor wizard's view models on the seed project's SENPILL unit (HOME/254/20), opened, flushed and
    /// saved as SENVisualPlugin does it (the plug-in itself is a WPF control and does not load under Mono).
    /// </summary>
    [Collection("Gateway")]
    public class MultiSensorTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own network, UI object
        /// and host.
        /// </summary>
        readonly CBusNetwork net;
        readonly SenUI ui = new SenUI();
        readonly TestHost host = new TestHost();

        public MultiSensorTests()
        {
            // Runs before anything that loads the view models, whose types refer to WPF
            // assemblies; repeated calls and non-Mono runtimes return at once.
            WpfEnumsForMono.Install();
            net = Seed.Network();
        }

        /// <summary>SENVisualPlugin.OnCreateUnitDialog's steps after the base connect.</summary>
        MultiSensorVM Open(bool databaseUnit)
        {
            // databaseUnit picks whether the unit loads from the project database or from the
            // network, and the view model's network flags are set to its opposite.
            var unit = new MultiSensorUnit("HOME", "254", "20", string.Empty, databaseUnit, net, "Office sensor");
            var controller = new CBusBaseUnitController(ui, unit, net) { DelphiInterface = host };
            controller.LoadUnit(databaseUnit);
            Assert.True(unit.LoadSucceeded);
            var vm = new MultiSensorVM { DelphiHost = host, UnitController = controller, Unit = unit };
            vm.IsNetworkUnit = !databaseUnit;
            vm.EnableSaveToNetwork = !databaseUnit;
            // The chained assignment gives every sub view model the same unit object.
            vm.ScenarioVm.Unit = vm.OccupancyDetectionVm.Unit = vm.BankSwitchingVm.Unit = unit;
            vm.NotReadOnly = true;
            vm.UnitTypeDelphi = vm.OccupancyDetectionVm.UnitTypeDelphi = "SENPILL";
            var od = vm.OccupancyDetectionVm;
            // ODVM.PotFunctionChanged also holds a WPF notice box, so Mono cannot compile it: its mediation
            // without the box.
            od.PotA.FunctionChangeDelegate = od.PotB.FunctionChangeDelegate = (newSel, lastSel, element) =>
            {
                od.PotA.FunctionChangeNotification(newSel, lastSel, element);
                od.PotB.FunctionChangeNotification(newSel, lastSel, element);
            };
            od.LightLevelTargetVm.Unit = od.PotA.Unit = od.PotB.Unit = unit;
            od.UnitController = vm.UnitController;
            // The scenario is read before IsNightMove is set and before the occupancy and bank
            // view models read, in the plug-in's order.
            vm.ScenarioVm.ReadModel();
            vm.ScenarioVm.IsNightMove = true;
            od.ReadModel();
            vm.BankSwitchingVm.ReadModel();
            // SenUI flushes whichever view model was opened last, so every reopen replaces it; the
            // bank test reads the reloaded view model back through ui.Vm.
            ui.Vm = vm;
            return vm;
        }

        /// <summary>
        /// Returns a parameter's raw text, or empty text when the unit has no such name.
        /// </summary>
        static string PP(CBusBaseModel unit, string name)
        {
            return unit.PPAttributes.GetSingleStrValue(name);
        }

        [Fact]
        public void WizardReadsScenarioAndOccupancyFromTheUnit()
        {
            OccupancyDetectionVM od = Open(false).OccupancyDetectionVm;
            Assert.Equal("SENSOR1", od.ParName);
            Assert.Equal("SENSOR1", od.TagName);
            Assert.Equal(56, od.VirtualKeyApp.GetSelected().AddressAsInt);
            Assert.Equal("Office Occupancy", od.VirtualKeyGroup.GetSelected().TagName);
            Assert.Equal(60, od.Timer.TotalSeconds);
            Assert.Equal(500, od.LightLevelTargetVm.TargetLux);
            Assert.Equal(100, od.LightLevelTargetVm.MarginLux);
            Assert.Equal(255, od.Override.OverrideGroup.GetSelected().AddressAsInt);
            Assert.False(od.ScenarioVm.IsLightLevelHarvest);
        }

        [Fact]
        public void WizardChangesAreSavedToTheUnit()
        {
            MultiSensorVM vm = Open(false);
            OccupancyDetectionVM od = vm.OccupancyDetectionVm;
            vm.ScenarioVm.IsLightLevelHarvest = true;
            od.Timer.SetHMS(300);
            od.PotA.SelectedFunction = od.PotA.FunctionList.First(f => f.FuncIdx == 3);
            od.VirtualKeyGroup.Select(3);
            od.LightLevelTargetVm.TargetLux = 350;
            od.LightLevelTargetVm.MarginLux = 50;
            od.LightLevelHarvestVm.EnableGroup.Select(4);
            od.TagName = "OFFICE";
            // The scripted answer saves to both database and network, which is why the loop below
            // checks both reloads.
            ui.Answer = new SaveUnitPromptResult { Save = true, SaveToDatabase = true, SaveToNetwork = true };
            Assert.True(vm.UnitController.SaveUnit());

            foreach (bool fromDb in new[] { false, true })
            {
                CBusBaseModel unit = Open(fromDb).Unit;
                Assert.Equal("1", PP(unit, "PECFunctionActive"));
                // 300 seconds is 0x12C, split as high byte 0x1 and low byte 0x2C; only the first
                // token of each is checked.
                Assert.StartsWith("0x1 ", PP(unit, "TimerHighByte"));
                Assert.StartsWith("0x2c ", PP(unit, "TimerLowByte").ToLower());
                Assert.Equal("0x3", PP(unit, "PotentiometerAFunction"));
                Assert.StartsWith("0x3 ", PP(unit, "GroupAddress"));
                // 350 and 50 lux come back as 0x23 and 0x5, that is 35 and 5, so these values are
                // stored in tens of lux.
                Assert.Equal("0x23", PP(unit, "PECTargetLux"));
                Assert.Equal("0x5", PP(unit, "PECMarginLux"));
                Assert.Equal("0x4", PP(unit, "PECEnablerGroup"));
            }
            Assert.Equal("OFFICE", Open(true).OccupancyDetectionVm.TagName);

            // a group the host does not create leaves none selected: saved, the block keeps the default group
            vm = Open(false);
            vm.OccupancyDetectionVm.VirtualKeyGroup.Select(77, true);
            Assert.Null(vm.OccupancyDetectionVm.VirtualKeyGroup.GetSelected());
            Assert.True(vm.UnitController.SaveUnit());
            Assert.StartsWith("0xff ", PP(Open(false).Unit, "GroupAddress").ToLower());
        }

        [Fact]
        public void BankSwitchingReadsAndWritesItsEightBanks()
        {
            MultiSensorVM vm = Open(false);
            BankSwitchingVM banks = vm.BankSwitchingVm;
            // The seed unit starts with no banks in use, the first bank on group 20 and every
            // bank's function on.
            Assert.Equal(0, banks.NumberOfBanks);
            Assert.Equal(20, banks.BankGroups[0].BankGroup.GetSelected().AddressAsInt);
            Assert.All(banks.BankGroups, b => Assert.True(b.FunctionOn));

            vm.ScenarioVm.IsBankSwitch = true;
            banks.NumberOfBanks = 3;
            banks.BankGroups[1].BankGroup.Select(2);
            banks.BankGroups[2].FunctionOn = false;
            banks.BankGroups[2].LowLux = 10;
            banks.BankGroups[2].HighLux = 200;
            // This save goes to the network only, so the reload below opens from the network.
            ui.Answer = new SaveUnitPromptResult { Save = true, SaveToDatabase = false, SaveToNetwork = true };
            Assert.True(vm.UnitController.SaveUnit());

            CBusBaseModel unit = Open(false).Unit;
            Assert.Equal("SENSOR1", PP(unit, "UnitName"));
            Assert.Equal(56, ui.Vm.OccupancyDetectionVm.VirtualKeyApp.GetSelected().AddressAsInt);
            Assert.Equal("0x1 0x1 0x1 0x0 0x0 0x0 0x0 0x0", PP(unit, "BlockBankSwitchActive"));
            // The first bank keeps group 20 (0x14), the second takes group 2, and the six unused
            // banks read 0xff.
            Assert.Equal("0x14 0x2 0xff 0xff 0xff 0xff 0xff 0xff", PP(unit, "GroupAddress").ToLower());
            // Switching the third bank's function off sets its flag here, and its 200 and 10 lux
            // thresholds appear as 0xC8 and 0xA in the third slot of the two stores.
            Assert.Equal("0x0 0x0 0x1 0x0 0x0 0x0 0x0 0x0", PP(unit, "BlockGroupLogic"));
            Assert.StartsWith("0xff 0xff 0xc8 ", PP(unit, "LightLevelStore1").ToLower());
            Assert.StartsWith("0x0 0x0 0xa ", PP(unit, "LightLevelStore2").ToLower());
            BankSwitchingVM back = ui.Vm.BankSwitchingVm;
            Assert.Equal(3, back.NumberOfBanks);
            Assert.False(back.BankGroups[2].FunctionOn);
            Assert.Equal(200, back.BankGroups[2].HighLux);
        }

        [Fact]
        public void ValidationRefusesTheVirtualKeyGroupAsOverrideGroup()
        {
            OccupancyDetectionVM od = Open(false).OccupancyDetectionVm;
            int errId;
            string msg;
            // The seeded unit validates; selecting group 20 as override group fails with the id
            // checked below, and selecting 5 passes again, so the failure comes from that group
            // alone.
            Assert.True(od.Validate(out errId, out msg));
            od.Override.OverrideGroup.Select(20);
            Assert.False(od.Validate(out errId, out msg));
            Assert.Equal(20093, errId);
            od.Override.OverrideGroup.Select(5);
            Assert.True(od.Validate(out errId, out msg));
        }

        [Fact]
        public void WizardOpensOnlyUnitsWithinItsSupportedParameters()
        {
            var unit = new MultiSensorUnit("HOME", "254", "20", string.Empty, false, net, "Office sensor");
            var controller = new CBusBaseUnitController(ui, unit, net) { DelphiInterface = host };
            controller.LoadUnit(false);
            // the plug-in's own check; its WPF parts are not made under Mono
            var plugin = (HydraWPFPlugins.SENVisualPlugin)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(HydraWPFPlugins.SENVisualPlugin));
            typeof(HydraWPFPlugins.HydraWPFVisualPluginBase).GetField("_unitController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(plugin, controller);
            Assert.True(plugin.AbleOpenInCSharpWizard(false));

            // Changing DebounceTime alone to 0x20 makes the same check refuse the unit.
            unit.PPAttributes.SetSingleHexValue("DebounceTime", 0x20);
            Assert.False(plugin.AbleOpenInCSharpWizard(false));
        }

        /// <summary>The dialog's part: the save prompt's answer and the plug-in's own FlushData (its WPF parts are not made under Mono).</summary>
        class SenUI : TestUI
        {
            public MultiSensorVM Vm;

            public override void FlushData()
            {
                // As in the test above, the plug-in is made without a constructor and given only
                // the view model before its own FlushData runs.
                var plugin = (HydraWPFPlugins.SENVisualPlugin)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(HydraWPFPlugins.SENVisualPlugin));
                plugin.SenPillVm = Vm;
                plugin.FlushData();
            }
        }
    }
}
