// Part of the host stand-in (see Program.cs): the host object a plug-in is given as its Host. It answers
// the plug-ins' calls back into the host: the HydraCommon functions (project objects are added and edited
// in the project through the gateway, with the program's own CBusLogicModel CGateCommunicatorFactory; help, message
// boxes and prompts are plain text on the console) and IVisualCSharpToDelphi (closing the dialog).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.Logic;
using HydraCommon;
using HydraWPFPlugins;
using RemObjects.Hydra.CrossPlatform;
using SharpCGateCommunicator;

namespace Host
{
    public class HostObject : IHYCrossPlatformHost, ICBusNetworkGlobalDelphiFunctions, IVisualCSharpToDelphi
    {
        private bool useHydraWpfGuiForSenpill;

        /// <summary>Points the gateway connection at the given address (this machine, from the settings).</summary>
        public HostObject(string gatewayAddress, int gatewayPort)
        {
            GatewayAddress = gatewayAddress;
            GatewayPort = gatewayPort;
            CBusNetworkGlobalManager.SetCGateConnection(gatewayAddress, gatewayPort, true);
        }

        public string GatewayAddress { get; }
        public int GatewayPort { get; }

        /// <summary>Where messages, help and prompts go, and where answers come from.</summary>
        public TextWriter Out { get; set; } = Console.Out;
        public TextReader In { get; set; } = Console.In;

        /// <summary>The module's plug-ins the host tells about project changes.</summary>
        public List<IHYCrossPlatformInterface> Plugins { get; set; } = new List<IHYCrossPlatformInterface>();

        /// <summary>Closes the unit dialog on show; set by whoever shows it.</summary>
        public Action CloseDialog { get; set; }

        IHYCrossPlatformHost IHYCrossPlatformInterface.Host
        {
            get { return this; }
        }

        /// <summary>Tells the plug-ins that the project changed, as the host does after changing it.</summary>
        public void NotifyProjectChanged(string project)
        {
            foreach (var plugin in Plugins.OfType<IProjectXMLChangeNotifications>())
                plugin.OnProjectXMLChanged(project);
        }

        /// <summary>
        /// Adds an application, group or level ("Application", "Group", "Level") under parentPath
        /// ("network", "network/app", "network/app/group") of the project, saves the project and tells the plug-ins
        /// (unless notify is false).
        /// </summary>
        public bool AddToProject(string project, string parentPath, string objectType, string address, string tagName = null, bool notify = true)
        {
            CGateRspResult rsp = CGateCommunicatorFactory.useProject(project);
            if (rsp.Status != ResultStatus.OK)
            {
                Out.WriteLine("Could not use project " + project + ": " + rsp.GetErrorStr());
                return false;
            }
            CGateConnection connection = CGateCommunicatorFactory.GetConnection();
            rsp = connection.DBAdd("//" + project + "/" + parentPath + " " + objectType);
            if (rsp.Status != ResultStatus.OK)
            {
                Out.WriteLine("Could not add " + objectType + " " + address + " to //" + project + "/" + parentPath + ": " + rsp.GetErrorStr());
                return false;
            }
            string oid = "//" + project + "/!" + rsp.Dict["OID"];
            if (!CGateCommunicatorFactory.DBSet(oid + "/Address", address))
                return false;
            if (!string.IsNullOrEmpty(tagName))
                CGateCommunicatorFactory.DBSet(oid + "/TagName", tagName);
            return SaveAndNotify(project, notify);
        }

        private bool SaveAndNotify(string project, bool notify = true)
        {
            if (CGateCommunicatorFactory.GetConnection().ProjectSave(project).Status != ResultStatus.OK)
                return false;
            if (notify)
                NotifyProjectChanged(project);
            return true;
        }

        /// <summary>Asks on the console; the answer is "ADDRESS [TAG NAME]", empty to cancel.</summary>
        private string[] Ask(string question)
        {
            Out.Write(question + ": ");
            string answer = In.ReadLine();
            Out.WriteLine();
            return string.IsNullOrWhiteSpace(answer) ? null : answer.Trim().Split(new[] { ' ' }, 2);
        }

        private void EditTagName(int hwnd, string project, string path)
        {
            string[] answer = Ask("New tag name of //" + project + "/" + path);
            if (answer != null && CGateCommunicatorFactory.useProject(project).Status == ResultStatus.OK &&
                CGateCommunicatorFactory.DBSet("//" + project + "/" + path + "/TagName", string.Join(" ", answer)))
                SaveAndNotify(project);
        }

        #region ICBusNetworkGlobalDelphiFunctions
        public void ShowDelphiHelp(int helpId)
        {
            Out.WriteLine("Help: topic " + helpId);
        }

        public void OnCSharpProjectXMLChanged(string projectName)
        {
            Out.WriteLine("Project " + projectName + " changed");
        }

        public void BarCodeScan(out string serialNumber, out string catalogNumber)
        {
            string[] answer = Ask("Scan a barcode (SERIAL CATALOG)");
            serialNumber = answer?[0] ?? "";
            catalogNumber = answer != null && answer.Length > 1 ? answer[1] : "";
        }

        public void DelphiShowMessageBox(string message, string caption, int buttons, int icon, IntPtr ownerHwnd)
        {
            Out.WriteLine("[" + caption + "] " + message);
        }

        public void SetDelphiUseHydraWPFGUIForSENPILL(bool use)
        {
            useHydraWpfGuiForSenpill = use;
        }

        public bool CheckDelphiUseeHydraWPFGUIForSENPILL()
        {
            return useHydraWpfGuiForSenpill;
        }

        public void AddDelphiDBUnit(string project, string network, string unitType, string firmwareVersion, string serialNumber,
            string catalogNumber, string unitAddress, string tagName, string description)
        {
            var fields = new Dictionary<string, string>
            {
                { "UnitType", unitType }, { "FirmwareVersion", firmwareVersion }, { "SerialNumber", serialNumber },
                { "CatalogNumber", catalogNumber }, { "TagName", tagName }, { "Description", description },
            };
            if (!CGateCommunicatorFactory.SaveDBUnit("//" + project + "/" + network + "/" + unitAddress, fields, null))
                Out.WriteLine("Could not add unit //" + project + "/" + network + "/" + unitAddress + " to the database");
        }

        public void RefreshUnitsList(string project, string network, string unitAddress, bool isDatabaseUnit, bool savedToDatabase, bool savedToNetwork)
        {
            Out.WriteLine("Unit //" + project + "/" + network + "/" + unitAddress + " saved" + (savedToDatabase ? " to the database" : "") +
                (savedToNetwork ? " to the network" : "") + "; tag name " + CGateCommunicatorFactory.DBGet("//" + project + "/" + network + "/p/" + unitAddress, "TagName"));
        }

        public bool AddCBusAppNoGUI(string project, string network, string app)
        {
            return AddToProject(project, network, "Application", app);
        }

        public bool AddCBusGroupNoGUI(string project, string network, string app, string group)
        {
            return AddToProject(project, network + "/" + app, "Group", group);
        }

        public bool AddCBusLevelNoGUI(string project, string network, string app, string group, string level)
        {
            return AddToProject(project, network + "/" + app + "/" + group, "Level", level);
        }

        public void AddCBusApplicationWithGUI(int hwnd, string project, string network, out string newApp)
        {
            string[] answer = Ask("New application of //" + project + "/" + network + " (ADDRESS [TAG NAME])");
            newApp = answer != null && AddToProject(project, network, "Application", answer[0], answer.ElementAtOrDefault(1)) ? answer[0] : "";
        }

        public void AddCBusGroupWithGUI(int hwnd, string project, string network, string app, out string newGroup)
        {
            string[] answer = Ask("New group of //" + project + "/" + network + "/" + app + " (ADDRESS [TAG NAME])");
            newGroup = answer != null && AddToProject(project, network + "/" + app, "Group", answer[0], answer.ElementAtOrDefault(1)) ? answer[0] : "";
        }

        /// <summary>The caller selects the new level by its name: the tag name given, else the address.</summary>
        public void AddCBusLeveLWithGUI(int hwnd, string project, string network, string app, string group, out string newLevel)
        {
            string[] answer = Ask("New level of //" + project + "/" + network + "/" + app + "/" + group + " (ADDRESS [TAG NAME])");
            newLevel = answer != null && AddToProject(project, network + "/" + app + "/" + group, "Level", answer[0], answer.ElementAtOrDefault(1))
                ? answer.ElementAtOrDefault(1) ?? answer[0] : "";
        }

        public void EditCBusApplicationWithGUI(int hwnd, string project, string network, string app)
        {
            EditTagName(hwnd, project, network + "/" + app);
        }

        public void EditCBusGroupWithGUI(int hwnd, string project, string network, string app, string group)
        {
            EditTagName(hwnd, project, network + "/" + app + "/" + group);
        }

        public void EditCBusLevelWithGUI(int hwnd, string project, string network, string app, string group, string level)
        {
            EditTagName(hwnd, project, network + "/" + app + "/" + group + "/" + level);
        }
        #endregion

        #region IVisualCSharpToDelphi
        public void CloseDelphiUnitDialog()
        {
            Out.WriteLine("Unit dialog closed");
            CloseDialog?.Invoke();
        }

        public void ChangeToClassicView()
        {
            Out.WriteLine("This host has no classic view to change to");
        }
        #endregion
    }
}
