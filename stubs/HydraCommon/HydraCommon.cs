// Stand-in for the host's callback contract (HydraCommon): the interfaces the native host application
// answers, written from the plug-ins' calls. The host stand-in (stubs/Host) implements them.
using System;
using System.Collections.Generic;

namespace HydraCommon
{
    public interface ICBusNetworkGlobalDelphiFunctions
    {
        void ShowDelphiHelp(int helpId);
        void OnCSharpProjectXMLChanged(string projectName);
        void BarCodeScan(out string serialNumber, out string catalogNumber);
        void DelphiShowMessageBox(string message, string caption, int buttons, int icon, IntPtr ownerHwnd);
        void SetDelphiUseHydraWPFGUIForSENPILL(bool use);
        bool CheckDelphiUseeHydraWPFGUIForSENPILL();
        void AddDelphiDBUnit(string project, string network, string unitType, string firmwareVersion, string serialNumber,
            string catalogNumber, string unitAddress, string tagName, string description);
        void RefreshUnitsList(string project, string network, string unitAddress, bool isDatabaseUnit, bool savedToDatabase, bool savedToNetwork);
        bool AddCBusAppNoGUI(string project, string network, string app);
        bool AddCBusGroupNoGUI(string project, string network, string app, string group);
        bool AddCBusLevelNoGUI(string project, string network, string app, string group, string level);
        void AddCBusApplicationWithGUI(int hwnd, string project, string network, out string newApp);
        void AddCBusGroupWithGUI(int hwnd, string project, string network, string app, out string newGroup);
        void AddCBusLeveLWithGUI(int hwnd, string project, string network, string app, string group, out string newLevel);
        void EditCBusApplicationWithGUI(int hwnd, string project, string network, string app);
        void EditCBusGroupWithGUI(int hwnd, string project, string network, string app, string group);
        void EditCBusLevelWithGUI(int hwnd, string project, string network, string app, string group, string level);
    }

    public interface IHelpId
    {
        int HelpId { get; }
    }

    /// <summary>Icon of a host message box.</summary>
    public enum MsgBoxImgType
    {
        Error = 1,
        Information = 2,
        Question = 4,
        Warning = 8,
    }

    public static class ExtensionMethods
    {
        /// <summary>Parses "KEY=VALUE;KEY=VALUE" into a dictionary; a pair without a value separator is skipped.</summary>
        public static Dictionary<string, string> KeyValue2Dict(string text, char pairSeparator, char keyValueSeparator)
        {
            var dict = new Dictionary<string, string>();
            foreach (string pair in (text ?? "").Split(new[] { pairSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                int at = pair.IndexOf(keyValueSeparator);
                if (at > 0)
                    dict[pair.Substring(0, at).Trim()] = pair.Substring(at + 1).Trim();
            }
            return dict;
        }
    }
}
