/*
 * Test doubles for the host callbacks and the load/save dialog, plus a helper that loads the seed
 * network. TestHost keeps the last unit add and the last refresh as strings and answers every
 * other callback with a fixed value. Its create methods are virtual, so MvvmTests' Host can make
 * them change the model. TestUI returns the preset save answer and runs the progress work inline.
 * Seed.Network resets the gateway and connection and then loads network 254 of HOME the same way
 * the module's reload test does.
 */
using System;
using CBusLogicModel;
using CBusLogicModel.Interface;
using CBusLogicModel.Logic;
using SharpCGateCommunicator;
using HydraCommon;
using RemObjects.Hydra.CrossPlatform;

namespace Tests
{
    /// <summary>The host's callbacks, recording what the program asked of it.</summary>
    class TestHost : IHYCrossPlatformHost, ICBusNetworkGlobalDelphiFunctions
    {
        /// <summary>
        /// Each field holds only the latest call and is overwritten by the next one.
        /// </summary>
        public string AddedUnit, Refreshed;

        public void AddDelphiDBUnit(string project, string network, string unitType, string firmwareVersion, string serialNumber,
            string catalogNumber, string unitAddress, string tagName, string description)
        {
            // Keeps project, network, unit type and unit address joined by "/", so a unit at
            // address 5 on HOME/254 ends in "/5".
            AddedUnit = project + "/" + network + "/" + unitType + "/" + unitAddress;
        }

        public void RefreshUnitsList(string project, string network, string unitAddress, bool isDatabaseUnit, bool savedToDatabase, bool savedToNetwork)
        {
            Refreshed = $"{project}/{network}/{unitAddress} db={isDatabaseUnit} saved db={savedToDatabase} nw={savedToNetwork}";
        }

        public void ShowDelphiHelp(int helpId) { }
        public void OnCSharpProjectXMLChanged(string projectName) { }
        /// <summary>
        /// The barcode scan returns empty strings for both serial and catalogue numbers.
        /// </summary>
        public void BarCodeScan(out string serialNumber, out string catalogNumber) { serialNumber = catalogNumber = ""; }
        public void DelphiShowMessageBox(string message, string caption, int buttons, int icon, IntPtr ownerHwnd) { }
        public void SetDelphiUseHydraWPFGUIForSENPILL(bool use) { }
        public bool CheckDelphiUseeHydraWPFGUIForSENPILL() { return true; }
        /// <summary>
        /// Returning false tells the caller that the host created nothing.
        /// </summary>
        public virtual bool AddCBusAppNoGUI(string project, string network, string app) { return false; }
        public virtual bool AddCBusGroupNoGUI(string project, string network, string app, string group) { return false; }
        public virtual bool AddCBusLevelNoGUI(string project, string network, string app, string group, string level) { return false; }
        public void AddCBusApplicationWithGUI(int hwnd, string project, string network, out string newApp) { newApp = null; }
        public virtual void AddCBusGroupWithGUI(int hwnd, string project, string network, string app, out string newGroup) { newGroup = null; }
        public void AddCBusLeveLWithGUI(int hwnd, string project, string network, string app, string group, out string newLevel) { newLevel = null; }
        public void EditCBusApplicationWithGUI(int hwnd, string project, string network, string app) { }
        public void EditCBusGroupWithGUI(int hwnd, string project, string network, string app, string group) { }
        public void EditCBusLevelWithGUI(int hwnd, string project, string network, string app, string group, string level) { }
    }

    /// <summary>The dialog's part in a load or save: the save prompt's answer, the flush, the progress work.</summary>
    class TestUI : IUserInterface
    {
        /// <summary>
        /// By default the save prompt answers with Save false.
        /// </summary>
        public ISaveUnitPromptResult Answer = new SaveUnitPromptResult { Save = false };
        public bool SavingEnabled { get; set; } = true;
        public ISaveUnitPromptResult SaveUnitPrompt() { return Answer; }
        public virtual void FlushData() { }

        /// <summary>
        /// The task runs at once on the caller's thread and its result is returned; the caption is
        /// not used. progressUpdate is set to a no-op, so the caller can report progress without
        /// checking it.
        /// </summary>
        public bool StartTimeConsumingWork(string caption, Func<bool> task, ref Action<int> progressUpdate)
        {
            progressUpdate = p => { };
            return task();
        }
    }

    static class Seed
    {
        /// <summary>The seed project afresh in the gateway stand-in, and its network 254 as the program loads it.</summary>
        public static CBusNetwork Network()
        {
            Gateway.Reload();
            CGateCommunicatorFactory.CloseConnection();
            // The connection is set after the reset so that the network loaded next uses the
            // reloaded data.
            CBusNetworkGlobalManager.SetCGateConnection("gateway.test", 20023, false);
            var net = (CBusNetwork)CBusNetworkGlobalManager.GetNetwork("HOME", "254");
            CBusNetworkGlobalManager.OnProjectXMLChanged("HOME");
            return net;
        }
    }
}
