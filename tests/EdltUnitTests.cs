/*
 * Tests that load eDLT unit 30 from either the database or the network through the Load helper,
 * check its widgets, static labels and scenes, then change them and check what saving and
 * validation report. Each test gets a freshly seeded network from Seed.Network in the constructor.
 * Membership of the Gateway collection keeps these tests from running in parallel with the other
 * tests in that collection that share the same gateway.
 */
using System.Collections.Generic;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.EDLT.WidgetData;
using CBusLogicModel.Logic;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.WidgetData;
using SharpCGateCommunicator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The eDLT unit model (CBusLogicModel EDLT) through CBusBaseUnit.LoadUnit/SaveUnit and the in-process gateway, on the seed
    /// project's eDLT unit 30 (stubs/SharpCGateCommunicator/Seed/HOME.xml, spec keygl5.xml).
    /// </summary>
    [Collection("Gateway")]
    public class EdltUnitTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from its own seeded
        /// network.
        /// </summary>
        readonly CBusNetwork net;

        public EdltUnitTests()
        {
            net = Seed.Network();
        }

        /// <summary>
        /// fromDb picks the database or the network as the source. Asserting LoadUnit's result
        /// makes a failed load stop the test here rather than at a later, less clear assertion.
        /// </summary>
        EDLTUnit Load(bool fromDb)
        {
            var unit = new EDLTUnit("HOME", "254", "30", "1003", fromDb, net);
            Assert.True(unit.LoadUnit());
            return unit;
        }

        [Fact]
        public void LoadsWidgetsScenesAndStaticTextFromDatabaseAndNetwork()
        {
            // The same assertions run for both sources, so the database path and the network path
            // must yield identical content.
            foreach (bool fromDb in new[] { true, false })
            {
                EDLTUnit unit = Load(fromDb);
                Assert.Equal(21, unit.Widgets.Count);
                var kitchen = Assert.IsType<LightingData>(unit.Widgets[0].WidgetData);
                Assert.Equal("Kitchen", kitchen.GetGroup().TagName);
                Assert.Equal("Kitchen", kitchen.LabelValueText);
                Assert.True(Assert.IsType<LightingData>(unit.Widgets[1].WidgetData).DynamicLabelSelected);
                Assert.IsType<TimeAndDateData>(unit.Widgets[2].WidgetData);
                Assert.Equal(0, unit.Widgets[5].WidgetType); // the 255 end marker reads as blank
                Assert.Equal(128, unit.Widgets[0].RestoreLevel);

                Assert.Equal(64, unit.StaticLabels.Count);
                // Static label 1 is the name scene 0 shows; SavesToDatabaseAndNetworkWithLabels
                // depends on that link when it renames the label.
                Assert.Equal("Evening", unit.StaticLabels[1].Name);
                Assert.Equal(8, unit.Scenes.Count);
                EDLTScene scene = unit.Scenes[0];
                Assert.Equal("Evening", scene.SceneName);
                Assert.Equal(new[] { "Kitchen", "Lounge" }, scene.Items.Select(i => i.Group.TagName));
                // Levels pair with the groups in order: Kitchen at 255, Lounge at 128.
                Assert.Equal(new[] { 255, 128 }, scene.Items.Select(i => i.Level));
                Assert.Equal(1, scene.TriggerGroup);
                // Scene 1 starts empty, and ScenesTakeGroupsUntilTheStorageIsFull fills it.
                Assert.Empty(unit.Scenes[1].Items);
                Assert.Equal("1.7", unit.ConfigVersion);
            }
        }

        [Fact]
        public void TwoSlotDateWidgetClearsTheNextSlot()
        {
            EDLTUnit unit = Load(true);
            // The two-slot Date widget clears the next slot; the last widget has none.
            unit.Widgets[20].WidgetType = (int)WidgetType_Values.Time;
            unit.Widgets[19].WidgetType = (int)WidgetType_Values.Date;
            Assert.Equal(0, unit.Widgets[20].WidgetType);
            // The last widget can still become a Date widget even though it has no next slot to
            // clear.
            unit.Widgets[20].WidgetType = (int)WidgetType_Values.Date;
            Assert.IsType<TimeAndDateData>(unit.Widgets[20].WidgetData);
        }

        [Fact]
        public void ScenesTakeGroupsUntilTheStorageIsFull()
        {
            EDLTUnit unit = Load(true);
            var lounge = net.GetApplicationByAddress(56, false).GetGroupByAddress(3, false);
            EDLTScene scene = unit.Scenes[1];
            for (int i = 0; i < 61; i++)
                scene.AddGroup(lounge); // 2 + 61 = 63 items of 3 bytes: 189 of the 191 bytes
            // One more item would need 192 bytes, over the 191. Copying scene 0's two items into
            // scene 2 fails for the same reason, which shows the byte limit covers all scenes
            // together.
            Assert.Throws<SceneStorageFullException>(() => scene.AddGroup(lounge));
            Assert.Throws<SceneStorageFullException>(() => unit.Scenes[2].CopyFrom(unit.Scenes[0]));

            unit.SaveScenes(false);
            Assert.Equal(232, unit.GetPPAttribute("SceneBucket").Values.Count);
        }

        [Fact]
        public void SavesToDatabaseAndNetworkWithLabels()
        {
            EDLTUnit unit = Load(true);
            unit.Widgets[3].WidgetType = (int)WidgetType_Values.Enable;
            unit.StaticLabels[1].Name = "Night";

            // With these flags the save reaches only the network copy: a network load sees the
            // Enable widget while a database load still sees the blank one.
            Assert.True(unit.SaveUnit(false, true, false, false, null));
            Assert.IsType<EnableData>(Load(false).Widgets[3].WidgetData);
            Assert.IsType<BlankData>(Load(true).Widgets[3].WidgetData);

            // These flags write the database copy, and the reload shows both the widget change and
            // the renamed label as scene 0's name.
            Assert.True(unit.SaveUnit(true, false, false, false, null));
            EDLTUnit reloaded = Load(true);
            Assert.IsType<EnableData>(reloaded.Widgets[3].WidgetData);
            Assert.Equal("Night", reloaded.Scenes[0].SceneName);

            // The dynamic label of widget 2 (group Dining, variant 0) goes to the gateway's labels.
            var dining = ((LightingData)unit.Widgets[1].WidgetData).GetGroup();
            dining.TagsDLT[0].TagValue = "Dinner";
            Assert.True(unit.SaveDlt(false));
            CBusNetworkGlobalManager.OnProjectXMLChanged("HOME");
            // The new value is read back through net after the change notification for the HOME
            // project.
            Assert.Equal("Dinner", net.GetApplicationByAddress(56, false).GetGroupByAddress(2, false).TagsDLT[0].TagValue);
        }

        [Fact]
        public void ASceneWidgetsDynamicStatusIconsAreFoundBeforeItsSceneCycleIsRead()
        {
            EDLTUnit unit = Load(true);
            unit.Widgets[5].WidgetType = (int)WidgetType_Values.Scene;
            var scene = (SceneData)unit.Widgets[5].WidgetData;
            // Scene0 = 0 points the widget at scene 0, whose name is Evening, so that name appears
            // among the dynamic icons.
            scene.Scene0 = 0;
            scene.StatusDisplayType = 6;
            Assert.Contains(scene.GetDynamicIcons(), tag => tag.TagValue == "Evening");
        }

        [Fact]
        public void IsValidReportsABrokenConfiguration()
        {
            EDLTUnit unit = Load(true);
            var errors = new List<string>();
            // errors is passed by ref; the seed configuration yields no entries.
            Assert.True(unit.IsValid(ref errors));
            Assert.Empty(errors);

            unit.GetPPAttribute("CorridorLinkingLinkGroup").ValueAsInt = 1; // Kitchen, also widget 1's group
            unit.Scenes[1].CopyFrom(unit.Scenes[0]);                        // same name and trigger twice
            Assert.False(unit.IsValid(ref errors));
            // Each of the two faults adds one error, and the group clash is reported first.
            Assert.Equal(2, errors.Count);
            Assert.Contains("Kitchen", errors[0]);
        }
    }
}
