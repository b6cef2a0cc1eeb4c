// Stand-in for the maker's common library (GlobalCommon): the delegates the multi-sensor wizard (MultiSensorPage) uses.
using System.Windows;

namespace GlobalCommon
{
    /// <summary>Shows a message to the user (the wizard passes SENVisualPlugin.ShowMessage).</summary>
    public delegate void ShowMsgDelegate(string title, string message, MessageBoxImage image);

    /// <summary>A potentiometer's function changed from lastSel to newSel; elementNum names the potentiometer.</summary>
    public delegate void NotifyFunctionChangeDelegate(string newSel, string lastSel, int elementNum);
}
