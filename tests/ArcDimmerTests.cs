/*
 * Tests drive the arc-dimmer dialog's tab view models against the seeded network. Each test builds
 * a Dialog, which creates the unit and its controller, puts the host, controller and configuration
 * into a shared NotifyingDictionary, attaches thirteen mappers and loads them through FromModel. A
 * test fetches tab view models from the dictionary by name and edits them. The edits are written
 * back either through FlushData (each mapper's ToModel) or through Controller.SaveUnit. Results
 * are checked on the unit's parameters or on a second Dialog, which loads the saved unit again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.Interface;
using CBusLogicModel.Logic;
using CBusLogicModel.Units;
using CBusLogicModel.Units.ArcDimmer;
using HydraCommon;
using MellaVik.Mapping;
using MellaVik.ViewModel.ChannelsTab;
using MellaVik.ViewModel.DiagnosticTab;
using MellaVik.ViewModel.DMXTab;
using MellaVik.ViewModel.ErrorReportingTab;
using MellaVik.ViewModel.GlobalTab;
using MellaVik.ViewModel.LogicTab;
using MellaVik.ViewModel.RecoveryTab;
using MellaVik.ViewModel.ScenesTab;
using MellaVik.ViewModel.SpecialScenesTab;
using MellaVik.ViewModel.StatusTab;
using MellaVik.ViewModel.UnitIdentificationTab;
using MVVMBase;
using MVVMBase.DictionaryViewModel;
using RemObjects.Hydra.CrossPlatform;
using SharpCGateCommunicator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The arc-dimmer dialog's tabs (MellaVik) on the seed project's DIMAR12 unit (HOME/254/12), through the
    /// data mappers over one NotifyingDictionary as ArcDimVisualPlugin joins them, and the save path
    /// CBusBaseUnitController.SaveUnit -> IUserInterface.FlushData -> each mapper's ToModel.
    /// Six tabs' view models hold WPF types in fields (their dialogs, Visibility): under Mono the
    /// test-only WpfEnumsForMono supplies those types so they load.
    /// </summary>
    [Collection("Gateway")]
    public class ArcDimmerTests
    {
        /// <summary>
        /// One shared instance supplies the dictionary keys for every tab and entry, so the mappers
        /// and the tests look things up under the same names.
        /// </summary>
        static readonly PelreNexGlobalName Names = PelreNexGlobalName.GetInstance();
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets the network
        /// from its own constructor call.
        /// </summary>
        readonly CBusNetwork net;

        public ArcDimmerTests()
        {
            // This must run before any tab view model type is loaded, so it comes before anything
            // else in the constructor.
            WpfEnumsForMono.Install();
            net = Seed.Network();
        }

        /// <summary>Plays ArcDimVisualPlugin's part: controller, dictionary entries, the mappers in its order.</summary>
        class Dialog : TestUI
        {
            /// <summary>
            /// The dictionary holds one entry per mapper's tab plus the host, controller,
            /// configuration and loading flag: 13 + 4 = 17 entries, as the first test asserts.
            /// </summary>
            public readonly NotifyingDictionary Dict = new NotifyingDictionary();
            public readonly ArcDimmerUnitController Controller;
            public readonly ArcDimmerUnit Unit;
            public readonly List<DataMapper> Mappers;
            /// <summary>
            /// Records what the controller reports to the host, such as AddedUnit and Refreshed,
            /// for the save assertions.
            /// </summary>
            public readonly TestHost Host = new TestHost();

            /// <summary>
            /// databaseUnit goes straight to the ArcDimmerUnit; the reload checks open the saved
            /// unit both with and without it.
            /// </summary>
            public Dialog(CBusNetwork net, bool databaseUnit)
            {
                // Answer is preset so the save prompt raised during SaveUnit chooses to save to
                // both the database and the network; Refreshed later reads "db=True nw=True".
                Answer = new SaveUnitPromptResult { Save = true, SaveToDatabase = true, SaveToNetwork = true };
                var host = Host;
                Unit = new ArcDimmerUnit("HOME", "254", "12", string.Empty, databaseUnit, net);
                Controller = new ArcDimmerUnitController(this, Unit, net);
                // The unit is loaded through the controller before the host is attached to it and
                // before any mapper reads it.
                Controller.LoadUnit(true);
                Controller.DelphiInterface = host;
                PelreNexConf conf = PelreNex12Conf.Ins();
                // These three entries sit under the names that the tabs and mappers read from the
                // dictionary.
                Dict[Names.DelphiHost] = host;
                Dict[Names.Controller] = Controller;
                Dict[Names.PelreNexConf] = conf;
                // The list order is the order in which both FromModel (in Reload) and ToModel (in
                // FlushData) visit the tabs.
                Mappers = new List<DataMapper>
                {
                    new UnitIdentificationTabMapperLoader(Names.UnitIdentificationTab, conf),
                    new ChannelsTabMapperLoader(Names.ChannelsTab, conf),
                    new CBusDisableTabMapperLoader(Names.CBusDisableTab, conf),
                    new DMXTabMapperLoader(Names.DMXTab, conf),
                    new LogicTabMapperLoader(Names.LogicTab, conf),
                    new RecoveryTabMapperLoader(Names.RecoveryTab, conf),
                    new SpecialScenesTabMapperLoader(Names.SpecialScenesTab, conf),
                    new StatusTabMapperLoader(Names.StatusTab, conf),
                    new DiagnosticTabMapperLoader(Names.DiagnosticTab, conf),
                    new CBusFadeTimesTabMapperLoader(Names.CBusFadeTimesTab, conf),
                    new ErrorRptTabMapperLoader(Names.ErrorReportingTab, conf),
                    new ScenesTabMapperLoader(Names.ScenesTab, conf),
                    new GlobalTabMapperLoader(Names.GlobalTab, conf),
                };
                // Every mapper needs Unit, Conf and Dict set before Reload calls its FromModel.
                foreach (DataMapper mapper in Mappers)
                {
                    mapper.Unit = Unit;
                    mapper.Conf = conf;
                    mapper.Dict = Dict;
                }
                Reload();
            }

            /// <summary>
            /// LoadingData is true only while the mappers' FromModel calls run and is false
            /// afterwards, so edits made by a test happen with the flag cleared.
            /// </summary>
            public void Reload()
            {
                Dict[Names.LoadingData] = true;
                foreach (DataMapper mapper in Mappers) mapper.FromModel();
                Dict[Names.LoadingData] = false;
            }

            /// <summary>
            /// A plain cast: asking for the wrong view model type under a key throws
            /// InvalidCastException.
            /// </summary>
            public T Tab<T>(string key) { return (T)Dict[key]; }

            /// <summary>
            /// SaveUnit reaches this through IUserInterface.FlushData; it writes every tab back in
            /// the mappers' list order.
            /// </summary>
            public override void FlushData() { foreach (DataMapper mapper in Mappers) mapper.ToModel(); }
        }

        /// <summary>Every parameter as numbers where it holds hex tokens, else as text, to compare values not spellings.</summary>
        static Dictionary<string, string> Values(CBusBaseModel unit)
        {
            // Each parameter's values are joined with spaces, and any token starting with "0x"
            // becomes its decimal value. For example, ["0x1", "0x0A"] gives "1 10", so "0xA" and
            // "0x0a" compare equal. Null tokens stay null and string.Join writes them as empty.
            // ToDictionary throws if two parameters share a name.
            return unit.PPAttributes.ToDictionary(a => a.Name, a => string.Join(" ", a.Values.Select(v =>
                v != null && v.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? PPListHelpUtility.PPStr2Int(v).ToString() : v)));
        }

        [Fact]
        public void TabsLoadFromTheUnitAndWriteBackTheSameValues()
        {
            var dialog = new Dialog(net, false);
            // 13 mapped tabs plus the host, controller, configuration and LoadingData entries.
            Assert.Equal(13 + 4, dialog.Dict.Count);
            Assert.Equal("DIMMER1", dialog.Tab<UnitIdentificationTabVM>(Names.UnitIdentificationTab).PartName);
            // The primary application selected on load is the one at address 56.
            Assert.Equal(56, dialog.Tab<UnitIdentificationTabVM>(Names.UnitIdentificationTab).PrimaryAppColl.GetSelected().AddressAsInt);
            Assert.Equal("245 volts", dialog.Tab<DiagnosticTabVM>(Names.DiagnosticTab).L1MaxVoltage);
            Assert.Equal("2", dialog.Tab<DiagnosticTabVM>(Names.DiagnosticTab).MainsFailureCount);
            StatusTabVM status = dialog.Tab<StatusTabVM>(Names.StatusTab);
            Assert.True(status.LineMainsPresent);
            Assert.Equal(12, status.ChannelErrorStates.Count);
            Assert.Equal("Kitchen", dialog.Tab<ChannelsTabVM>(Names.ChannelsTab).ChannelColl[0].ChannelName);
            // Help reads the selected tab's IHelpId: the 12-channel global tab's topic
            Assert.Equal(7923, ((IHelpId)dialog.Dict[Names.GlobalTab]).HelpId);
            // Snapshot of every parameter before any write-back.
            Dictionary<string, string> before = Values(dialog.Unit);

            // saved, read back by the tabs and saved again: what a reloaded unit shows
            dialog.FlushData();
            dialog.Reload();
            dialog.FlushData();

            Dictionary<string, string> after = Values(dialog.Unit);
            // empty channel and logic names are given their default names (the group's, or "Channel N")
            Assert.Empty(before.Where(kv => kv.Value != "" && after[kv.Key] != kv.Value).Select(kv => kv.Key + ": " + kv.Value + " -> " + after[kv.Key]));
        }

        [Fact]
        public void ChannelGroupChangeReachesSpecialScenesAndRecovery()
        {
            var dialog = new Dialog(net, false);
            // channel 3 (Lounge) takes part in halogen clean; the user gives it Porch (10)
            dialog.Tab<ChannelsTabVM>(Names.ChannelsTab).ChannelColl[2].CBusGroupColl.Select(10, false);

            // Single() also asserts that halogen clean holds exactly one row, the one for channel
            // 3.
            Assert.Equal("Porch", dialog.Tab<SpecialScenesTabVM>(Names.SpecialScenesTab).SSGridVMMap[SpecialScene.HalogenClean].CGTTVRowColl.Single().ChannelGroup);
            RecoveryTabVM recovery = dialog.Tab<RecoveryTabVM>(Names.RecoveryTab);
            // Recovery's Channels list is zero-based as well; index 2 follows the same channel.
            Assert.Equal("Porch", recovery.Channels[2].GroupName);
            Assert.Equal(10, recovery.Channels[2].GroupAddrInt);
            dialog.FlushData();
            // The first three tokens of ChannelOutputGroups belong to channels 1 to 3; channel 3
            // now holds 0xA, which is 10 (Porch).
            Assert.Equal("0x1 0x2 0xA", string.Join(" ", dialog.Unit.PPAttributes.GetSingleStrValue("ChannelOutputGroups").Split(' ').Take(3)));

            // a special scene emptied and saved has no rows when the unit is opened again: Remove does nothing
            SpecialScenesTabVM special = dialog.Tab<SpecialScenesTabVM>(Names.SpecialScenesTab);
            // Selecting Aux2 in the catalog makes its grid the CurrentGridVM used by the remove
            // command.
            special.SpecialSceneCatalog.Select(SpecialScene.Aux2);
            // Every row is selected so the remove command empties the scene.
            foreach (var row in special.CurrentGridVM.CGTTVRowColl) row.IsSelected = true;
            special.RemoveChannelScene.Execute(null);
            Assert.True(dialog.Controller.SaveUnit());
            // A fresh Dialog loads the unit as just saved, so the empty Aux2 is seen as a reloaded
            // unit shows it.
            special = new Dialog(net, false).Tab<SpecialScenesTabVM>(Names.SpecialScenesTab);
            special.SpecialSceneCatalog.Select(SpecialScene.Aux2);
            special.RemoveChannelScene.Execute(null);
            // After reload the emptied scene's grid has no row collection at all, not an empty
            // one.
            Assert.Null(special.CurrentGridVM.CGTTVRowColl);
        }

        [Fact]
        public void ScenesAreAddedAndRemovedWithTheirComponents()
        {
            // This test opens the unit with databaseUnit set, and reloads it the same way.
            var dialog = new Dialog(net, true);
            ScenesTabVM scenes = dialog.Tab<ScenesTabVM>(Names.ScenesTab);
            // Single() asserts the seed unit has exactly one scene before any edit.
            DimarScene evening = scenes.SceneColl.Single();
            // AddScene makes the new scene CurrentScene, which the following lines edit.
            scenes.AddScene.Execute(null);
            DimarScene added = scenes.CurrentScene;
            added.TriggerGroup.Select(1, false);
            added.ActionSelector.Select(2, false);
            // Two components are added; the second is then selected and removed, so only the
            // first, with group 2 at level 200, survives.
            scenes.AddSceneComponent.Execute(null);
            scenes.AddSceneComponent.Execute(null);
            added.SceneCPColl[0].GroupColl.Select(2, false);
            added.SceneCPColl[0].TargetLevel = 200;
            added.SceneCPColl[1].IsSelected = true;
            scenes.RemoveSceneComponent.Execute(null);
            evening.IsSelected = true;
            // Removing the selected original scene leaves only the added one; Assert.Same checks
            // that it is the same object, not a copy.
            scenes.RemoveScene.Execute(null);
            Assert.Same(added, scenes.SceneColl.Single());

            Assert.True(dialog.Controller.SaveUnit());

            // Read back through a new Dialog, so everything below comes from the saved unit.
            DimarScene back = new Dialog(net, true).Tab<ScenesTabVM>(Names.ScenesTab).SceneColl.Single();
            Assert.Equal("New Scene 2", back.SceneName);
            Assert.Equal(2, back.ActionSelector.GetSelected().AddressAsInt);
            SceneComponent component = back.SceneCPColl.Single();
            Assert.Equal(2, component.GroupColl.GetSelected().AddressAsInt);
            Assert.Equal(200, component.TargetLevel);
        }

        [Fact]
        public void ASceneThatUsesEveryGroupAllowsNoMoreGroup()
        {
            ScenesTabVM scenes = new Dialog(net, false).Tab<ScenesTabVM>(Names.ScenesTab);
            scenes.AddScene.Execute(null);
            DimarScene scene = scenes.CurrentScene;
            // One component is added per available group. For example, with five groups there are
            // five adds, and CanAddMoreGroup is true before each add and false only after the
            // last.
            for (int i = 0; i < scenes.AvailableGroups.Count; i++)
            {
                Assert.True(scene.CanAddMoreGroup);
                scenes.AddSceneComponent.Execute(null);
            }
            Assert.False(scene.CanAddMoreGroup);
        }

        [Fact]
        public void DmxSetsAndLogicChannelsEditedByIndexAreSavedAndShowAfterReload()
        {
            var dialog = new Dialog(net, false);
            DMXTabVM dmx = dialog.Tab<DMXTabVM>(Names.DMXTab);
            // DMXSetColl[5].Sets holds four flags; flag 2 starts cleared.
            Assert.False(dmx.DMXSetColl[5].Sets[2]);
            dmx.DMXSetColl[5].Sets[2] = true;
            LogicTabVM logic = dialog.Tab<LogicTabVM>(Names.LogicTab);
            Assert.False(logic.MinMaxEnabled[4]);
            // Enabling channel 4 in logic group row 1 is what turns on that channel's min/max
            // choice.
            logic.GroupRow[1].ChannelsEnabled[4] = true;
            // the channel's min/max choice is offered once a logic group uses it
            Assert.True(logic.MinMaxEnabled[4]);
            logic.ChannelMins[4] = false;
            logic.ChannelMaxs[4] = true;
            Assert.True(dialog.Controller.SaveUnit());

            var back = new Dialog(net, false);
            // Of the four set flags only flag 2 comes back set.
            Assert.Equal(new[] { false, false, true, false }, back.Tab<DMXTabVM>(Names.DMXTab).DMXSetColl[5].Sets);
            LogicTabVM logic2 = back.Tab<LogicTabVM>(Names.LogicTab);
            Assert.True(logic2.GroupRow[1].ChannelsEnabled[4]);
            // The channel was enabled only in row 1, so row 0 stays untouched.
            Assert.False(logic2.GroupRow[0].ChannelsEnabled[4]);
            Assert.True(logic2.ChannelMaxs[4]);
            Assert.False(logic2.ChannelMins[4]);
        }

        [Fact]
        public void ChannelsAndScenesWithNoGroupSelectedAreSkipped()
        {
            var dialog = new Dialog(net, false);
            ChannelsTabVM channels = dialog.Tab<ChannelsTabVM>(Names.ChannelsTab);
            channels.ChannelColl[0].CBusGroupColl.Select(77, true);     // the host does not create it: no group
            Assert.Null(channels.ChannelColl[0].CBusGroupColl.GetSelected());
            // the primary application's change as the unit identification tab's loader hands it on
            channels.AcceptPropertyChange(null, new PropertyChangedEventArgsWithValue<PrimAppInfo>(Names.CBusPrimaryApplication,
                null, new PrimAppInfo { App = net.GetApplicationByAddress(202, false) }));
            // The change reaches channel index 1 too, not only the channel whose group was
            // cleared.
            Assert.Equal(202, channels.ChannelColl[1].CBusGroupColl.CurrentCBusApplication.AddressAsInt);

            // Scenes are checked on a separate Dialog so the channel edits above do not affect
            // them.
            ScenesTabVM scenes = new Dialog(net, false).Tab<ScenesTabVM>(Names.ScenesTab);
            scenes.AddScene.Execute(null);
            scenes.CurrentScene.TriggerGroup.Select(77, true);
            // The trigger of a scene asking for an uncreated group is left with nothing selected.
            Assert.Null(scenes.CurrentScene.TriggerGroup.ItemSelected);
            // A second added scene still takes a real trigger group and action selector after the
            // first was left empty.
            scenes.AddScene.Execute(null);
            DimarScene other = scenes.CurrentScene;
            other.TriggerGroup.Select(1, false);
            other.ActionSelector.Select(2, false);
            Assert.Equal(2, other.ActionSelector.GetSelected().AddressAsInt);
        }

        [Fact]
        public void DmxSetsWithNoSetGroupAndUnassignedRecoveryDelaysAreSaved()
        {
            var dialog = new Dialog(net, false);
            // Turning DMX set allocation on without choosing a set group must not stop the save.
            dialog.Tab<DMXTabVM>(Names.DMXTab).IsDMXSetAlloc = true;    // no set group picked
            Assert.True(dialog.Controller.SaveUnit());
            // groups the host does not create leave none selected, which the tabs accept: saved as unused
            ErrorReportingTabVM errors = dialog.Tab<ErrorReportingTabVM>(Names.ErrorReportingTab);
            errors.NetworkVarErrRpt.Select(77, true);
            errors.TriggerGPRpt.Select(77, true);
            dialog.Tab<DMXTabVM>(Names.DMXTab).NetworkVarVM.Select(77, true);
            Assert.Null(errors.TriggerGPRpt.GetSelected());
            Assert.True(dialog.Controller.SaveUnit());
            // The trigger error group with nothing selected is saved as 0xff, compared in lower
            // case.
            Assert.Equal("0xff", dialog.Unit.PPAttributes.GetSingleStrValue("TriggerErrorGroup").ToLower());
            var channels = dialog.Tab<ChannelsTabVM>(Names.ChannelsTab).ChannelColl;
            // Channels 11 and 12 (indexes 10 and 11) get group 255; only the first is given a
            // recovery delay.
            channels[10].CBusGroupColl.Select(255, false);
            channels[11].CBusGroupColl.Select(255, false);
            RecoveryTabVM recovery = dialog.Tab<RecoveryTabVM>(Names.RecoveryTab);
            recovery.Channels[10].Delay = 40;
            // The unassigned channel's delay starts at 0 and is saved unchanged.
            Assert.Equal(0, recovery.Channels[11].Delay);
            Assert.True(dialog.Controller.SaveUnit());

            var back = new Dialog(net, false);
            // The 40 written for channel index 10 and the 0 of index 11 both survive a reload.
            Assert.Equal(40, back.Tab<RecoveryTabVM>(Names.RecoveryTab).Channels[10].Delay);
            Assert.Equal(0, back.Tab<RecoveryTabVM>(Names.RecoveryTab).Channels[11].Delay);
        }

        [Fact]
        public void EditsSavedThroughTheControllerShowAgainAfterReload()
        {
            var dialog = new Dialog(net, false);
            UnitIdentificationTabVM id = dialog.Tab<UnitIdentificationTabVM>(Names.UnitIdentificationTab);
            id.SerialNumber = "555";
            id.TagName = "HALL DIMMER";
            id.Notes = "Hall";
            CBusGlobalTabVM global = dialog.Tab<CBusGlobalTabVM>(Names.GlobalTab);
            // Both flags are toggled rather than set, so the check holds whatever the seed holds.
            global.EnableBurden = !global.EnableBurden;
            global.AllowLearnMode = !global.AllowLearnMode;
            ErrorReportingTabVM errors = dialog.Tab<ErrorReportingTabVM>(Names.ErrorReportingTab);
            errors.TriggerGPRpt.Select(1, false);
            errors.ActionSelectorFullRpt.Select(1, false);
            errors.ActionSelectorClearRpt.Select(2, false);

            Assert.True(dialog.Controller.SaveUnit());
            // The controller reports the unit to the host by path, part name and address.
            Assert.Equal("HOME/254/DIMAR12/12", dialog.Host.AddedUnit);
            Assert.Equal("HOME/254/12 db=False saved db=True nw=True", dialog.Host.Refreshed);

            // Global and error-reporting settings must reload the same way for both database and
            // non-database units.
            foreach (bool databaseUnit in new[] { true, false })
            {
                var back = new Dialog(net, databaseUnit);
                CBusGlobalTabVM global2 = back.Tab<CBusGlobalTabVM>(Names.GlobalTab);
                Assert.Equal(global.EnableBurden, global2.EnableBurden);
                Assert.Equal(global.AllowLearnMode, global2.AllowLearnMode);
                ErrorReportingTabVM errors2 = back.Tab<ErrorReportingTabVM>(Names.ErrorReportingTab);
                Assert.Equal(1, errors2.TriggerGPRpt.GetSelected().AddressAsInt);
                Assert.Equal("Evening", errors2.ActionSelectorFullRpt.GetSelected().TagName);
                Assert.Equal(2, errors2.ActionSelectorClearRpt.GetSelected().AddressAsInt);
            }
            // The identification fields are checked on a database load only; the serial number
            // "555" returns padded to twelve digits.
            var fromDb = new Dialog(net, true).Tab<UnitIdentificationTabVM>(Names.UnitIdentificationTab);
            Assert.Equal("000000000555", fromDb.SerialNumber);
            Assert.Equal("HALL DIMMER", fromDb.TagName);
            Assert.Equal("Hall", fromDb.Notes);
        }

        [Fact]
        public void ErrorReportingRefusesATriggerGroupWithoutBothActionSelectors()
        {
            var dialog = new Dialog(net, false);
            ErrorReportingTabVM errors = dialog.Tab<ErrorReportingTabVM>(Names.ErrorReportingTab);
            errors.TriggerGPRpt.Select(1, false);
            errors.ActionSelectorFullRpt.Select(1, false);
            // Clearing the clear-report selector leaves a trigger group with only one of its two
            // action selectors.
            errors.ActionSelectorClearRpt.ItemSelected = null;
            int id;
            string text;
            // Validation fails with message id 2066; the text is not checked.
            Assert.False(((ViewModelBase)errors).Validate(out id, out text));
            Assert.Equal(2066, id);

            errors.ActionSelectorClearRpt.Select(2, false);
            // With both selectors set, every view model in the dictionary validates. OfType skips
            // the host, controller, configuration and flag entries, and id and text are simply
            // overwritten for each one.
            Assert.True(dialog.Dict.Values.OfType<ViewModelBase>().All(vm => vm.Validate(out id, out text)));
        }
    }
}
