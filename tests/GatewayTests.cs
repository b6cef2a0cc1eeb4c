/*
 * Tests that load, reset and save units through CBusBaseUnitController against the connection from
 * CGateCommunicatorFactory, using a freshly seeded network plus a TestUI and TestHost per test
 * instance. After loads, resets and saves, including failed ones, AssertReleased checks that no
 * lock or unit is left registered on the shared connection. Locks held by another connection must
 * block a network load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.Interface;
using CBusLogicModel.Logic;
using CBusLogicModel.Units;
using CBusLogicModel.Units.ArcDimmer;
using CBusLogicModel.Units.MultiSensor;
using HydraCommon;
using RemObjects.Hydra.CrossPlatform;
using SharpCGateCommunicator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The network and unit jobs of CBusLogicModel run through the real model and factory against the in-process gateway
    /// stand-in, seeded from stubs/SharpCGateCommunicator/Seed/HOME.xml (reloaded before each test).
    /// </summary>
    [Collection("Gateway")]
    public class GatewayTests
    {
        readonly CBusNetwork net;
        /// <summary>
        /// Tests preset Answer to choose how the save prompt is answered.
        /// </summary>
        readonly TestUI ui = new TestUI();
        readonly TestHost host = new TestHost();

        public GatewayTests()
        {
            net = Seed.Network();
        }

        /// <summary>
        /// The host is attached before LoadUnit, and the same unit is returned so calls can be
        /// chained.
        /// </summary>
        T Load<T>(T unit, bool fromDb, out CBusBaseUnitController controller) where T : CBusBaseGOC2
        {
            controller = new CBusBaseUnitController(ui, unit, net) { DelphiInterface = host };
            controller.LoadUnit(fromDb);
            return unit;
        }

        ArcDimmerUnit Dimmer(bool fromDb, out CBusBaseUnitController controller)
        {
            return Load(new ArcDimmerUnit("HOME", "254", "12", "1001", fromDb, net), fromDb, out controller);
        }

        static void AssertReleased()
        {
            // Both the lock list and the unit list of the shared connection must be empty after a
            // job.
            CGateConnection connection = CGateCommunicatorFactory.GetConnection();
            Assert.Empty(connection.PPLockList().Dict);
            Assert.Empty(connection.PPUnits().Dict);
        }

        [Fact]
        public void NetworkIsBuiltFromTheGateway()
        {
            Assert.True(net.IsNetworkOpen);
            CBusLogicModel.CBusObjects.CBusGroup kitchen = net.GetApplicationByAddress(56, false).GetGroupByAddress(1, false);
            Assert.Equal("Kitchen", kitchen.TagName);
            Assert.Equal("Kitchen", kitchen.TagsDLT[0].TagValue);
            // Application 202, group 1, level 1 carries the Evening label, the same name the
            // dimmer's scene 1 loads.
            Assert.Equal("Evening", net.GetApplicationByAddress(202, false).GetGroupByAddress(1, false).GetLevelByAddress(1, false).TagsDLT[0].TagValue);
        }

        [Fact]
        public void ArcDimmerLoadsFromDatabaseAndNetwork()
        {
            CBusBaseUnitController controller;
            ArcDimmerUnit db = Dimmer(true, out controller);
            Assert.True(db.LoadSucceeded);
            Assert.Equal("DIMAR12", db.UnitType);
            Assert.Equal("Kitchen dimmer", db.Description);
            Assert.Equal("Kitchen", db.PPAttributes.GetSingleStrValue("Channel1Name"));
            Assert.Equal("Evening", db.PPAttributes.GetSingleStrValue("Scene001Name"));
            AssertReleased();

            ArcDimmerUnit nw = Dimmer(false, out controller);
            Assert.True(nw.LoadSucceeded);
            Assert.Equal("1234.5678", nw.SerialNumber);
            Assert.Equal("5508DIMAR12", nw.CatalogNumber);       // database-only field merged in
            Assert.Equal(12, nw.Channels.Count);
            Assert.Equal("128", nw.Channels[2].Level);
            int volts = 0;
            // The value comes back through ref, and the bool result reports whether it parsed.
            Assert.True(nw.PPAttributes.GetSingleHexIntValue("LogPhaseAMaxVoltage", ref volts));
            Assert.Equal(0xf5, volts);
            AssertReleased();
        }

        [Fact]
        public void ResetGivesSpecDefaultsMarkedChangedUntilSaved()
        {
            CBusBaseUnitController controller;
            ArcDimmerUnit unit = Dimmer(true, out controller);
            // All 12 channels are set to 0x80, so the reset's 0xff defaults show up as a change.
            unit.PPAttributes.SetIntHexValue("MaxDimmingLevel", Enumerable.Repeat(0x80, 12));

            Assert.True(controller.ResetUnit());
            PPAttribute name = unit.GetPPAttribute("Channel1Name");
            Assert.Equal("", name.Value);
            Assert.True(name.HasBeenChanged);
            Assert.Equal(string.Join(" ", Enumerable.Repeat("0xff", 12)), unit.PPAttributes.GetSingleStrValue("MaxDimmingLevel"));
            Assert.Equal("DIMAR12", unit.PPAttributes.GetSingleStrValue("UnitName"));
            AssertReleased();

            // the reset is the unit's until saved: the database copy still holds the old name
            Assert.Equal("Kitchen", Dimmer(true, out controller).PPAttributes.GetSingleStrValue("Channel1Name"));
        }

        [Fact]
        public void UnitNotInDatabaseFailsToLoadThenSavingCreatesIt()
        {
            CBusBaseUnitController controller;
            // Unit 21 is absent from the database, so the database load fails and must still
            // release everything.
            MultiSensorUnit db = Load(new MultiSensorUnit("HOME", "254", "21", "", true, net), true, out controller);
            Assert.False(db.LoadSucceeded);
            AssertReleased();

            MultiSensorUnit nw = Load(new MultiSensorUnit("HOME", "254", "21", "", false, net), false, out controller);
            nw.TagName = "CORRIDOR";
            // The preset answer makes SaveUnit write only to the database.
            ui.Answer = new SaveUnitPromptResult { Save = true, SaveToDatabase = true, SaveToNetwork = false };
            Assert.True(controller.SaveUnit());

            // DBGet reads the stored TagName straight from the database, without loading the unit.
            Assert.Equal("CORRIDOR", CGateCommunicatorFactory.DBGet("//HOME/254/p/21", "TagName"));
            MultiSensorUnit back = Load(new MultiSensorUnit("HOME", "254", "21", "", true, net), true, out controller);
            Assert.True(back.LoadSucceeded);
            Assert.Equal("SENPILL", back.UnitType);
            Assert.Equal("0xa2 0xb6 0xca 0xde 0xff 0xff 0xff 0xff", back.PPAttributes.GetSingleStrValue("SceneTablePointer"));
            AssertReleased();
        }

        [Fact]
        public void ProjectIsLoadedOnDemandAndAnUnknownProjectFails()
        {
            // The STORE project is loaded when first asked for.
            ICBusNetwork stored = CBusNetworkGlobalManager.GetNetwork("STORE", "1", false);
            Assert.Equal("Lobby", ((CBusNetwork)stored).GetApplicationByAddress(56, false).GetGroupByAddress(1, false).TagName);

            CBusBaseUnitController controller;
            // An unknown project makes the load fail, and the failed load releases everything too.
            ArcDimmerUnit unit = Load(new ArcDimmerUnit("NOPE", "254", "12", "", true, net), true, out controller);
            Assert.False(unit.LoadSucceeded);
            AssertReleased();
        }

        [Fact]
        public void NetworkLockedByAnotherClientRefusesTheLoadAndReleasesEverything()
        {
            CGateConnection other = new CGateConnection();
            // A second connection holds a lock on the network, so this test's network load is
            // refused.
            Assert.Equal(ResultStatus.OK, other.PPLock("HostLock", "//HOME/254").Status);

            CBusBaseUnitController controller;
            Assert.False(Dimmer(false, out controller).LoadSucceeded);
            // Only the other client's lock remains, and an empty CreatedLocks shows the failed
            // load left no lock of its own.
            Assert.Equal(new[] { "HostLock" }, CGateCommunicatorFactory.GetConnection().PPLockList().Dict.Keys.ToArray());
            Assert.Empty(CGateCommunicatorFactory.CreatedLocks);

            Assert.Equal(ResultStatus.OK, other.PPUnlock("HostLock").Status);
            // After the other client unlocks, the same load succeeds and releases everything.
            Assert.True(Dimmer(false, out controller).LoadSucceeded);
            AssertReleased();
        }
    }
}
