// Stand-in for the plug-in framework's WPF part (RemObjects.Hydra.WPF): the visual plug-in base
// class and the wrapper the host calls it through.
using System.Windows.Controls;
using RemObjects.Hydra.CrossPlatform;

namespace RemObjects.Hydra.WPF
{
    /// <summary>A plug-in shown inside a host window; the host sets Host after creating it.</summary>
    public class VisualPlugin : UserControl, IHYCrossPlatformInterface
    {
        public IHYCrossPlatformHost Host { get; set; }
    }
}

namespace RemObjects.Hydra.WPF.Internal
{
    /// <summary>The object the host holds for a visual plug-in: it forwards the host's interface calls to PluginInstance.</summary>
    public class VisualPluginWrapper : IHYCrossPlatformInterface
    {
        public VisualPlugin PluginInstance { get; set; }

        public IHYCrossPlatformHost Host
        {
            get { return PluginInstance?.Host; }
        }
    }
}
