/*
 * Non-visual Hydra plugin that receives host notifications: it passes a project XML change on to
 * the network manager, sends host log text to SharpLogger, and stops that logger on ShutDownLog.
 */
using System.ComponentModel;
using System.Diagnostics;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;

namespace HydraWPFPlugins
{
    [Plugin(Name = "NonVisualHydraWPFPlugins", Description = "Non-visual test plugin")]
    [NonVisualPlugin]
    public partial class ProjectXMLChangePlugin : NonVisualPlugin, IProjectXMLChangeNotifications
    {
        public ProjectXMLChangePlugin()
        {
            InitializeComponent();
        }

        public ProjectXMLChangePlugin(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public void OnProjectXMLChanged(string ProjectName)
        {
            CBusLogicModel.Logic.CBusNetworkGlobalManager.OnProjectXMLChanged(ProjectName);
        }

        public void SharpLog(string level, string info)
        {
            // Every message is logged at Debug, whatever level is passed.
            SharpLogger.Log.Debug("Log From Delphi: " + info);
        }

        public void ShutDownLog()
        {
            SharpLogger.Log.ShutdownLog();
        }
    }
}
