/*
 * Hydra cross-platform interface, keyed by the GUID below, to report a changed project XML by
 * project name, log a level with text, and end logging.
 */
using RemObjects.Hydra;
using System.Runtime.InteropServices;

namespace HydraWPFPlugins
{
    [GuidAttribute("5F6AC9AA-2A64-47AB-9BE1-F4E766FA1917")]
    public interface IProjectXMLChangeNotifications : RemObjects.Hydra.CrossPlatform.IHYCrossPlatformInterface
    {
        void OnProjectXMLChanged(string ProjectName);
        void SharpLog(string level, string info);
        void ShutDownLog();
    }
}
