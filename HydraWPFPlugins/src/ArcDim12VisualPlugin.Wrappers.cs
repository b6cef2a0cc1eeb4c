/*
 * Exposes the ArcDim12VisualPlugin WPF control to the plugin host through an interface identified
 * by a GUID. The wrapper class implements that interface by forwarding each call to the wrapped
 * plugin instance, so the host opens and closes the unit dialog through these two methods.
 */
namespace HydraWPFPlugins
{
  using System;
  using System.Runtime.InteropServices;
  using RemObjects.Hydra;

  [Guid("82C6F286-BE1C-419A-A0A2-29EC5AB208A0")]
  public class WrappersArcDimmer12 : global::RemObjects.Hydra.WPF.Internal.VisualPluginWrapper, IVisualControlArcDimmer12
  {
    /// <summary>
    /// Hides the base property with a typed view. The cast yields null if the base instance is
    /// another type, and the forwarding calls below would then throw.
    /// </summary>
    private new ArcDim12VisualPlugin PluginInstance
    {
      get
      {
        return base.PluginInstance as ArcDim12VisualPlugin;
      }
    }

    public bool OnCreateUnitDialog(string projectName, string networkAddress, string unitAddress, bool databaseUnit, string connectionAddress, string portNumber, string unitCaption, int hwnd)
    {
      IntPtr hwnd1 = new IntPtr(hwnd);
      // The int handle is passed on unchanged, and the plugin converts it to IntPtr itself.
      return this.PluginInstance.OnCreateUnitDialog(projectName, networkAddress, unitAddress, databaseUnit, connectionAddress, portNumber, unitCaption, hwnd);
    }

    public bool OnCloseUnitDialog()
    {
      return this.PluginInstance.OnCloseUnitDialog();
    }

  }

  [Guid("1E40745F-ABBA-4B23-A264-F59CE2362774")]
  public interface IVisualControlArcDimmer12 : global::RemObjects.Hydra.CrossPlatform.IHYCrossPlatformInterface
  {
    bool OnCreateUnitDialog(string projectName, string networkAddress, string unitAddress, bool databaseUnit, string connectionAddress, string portNumber, string unitCaption, int hwnd);
    bool OnCloseUnitDialog();
  }
}
