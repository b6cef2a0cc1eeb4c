// Part of the host stand-in (see Program.cs): opens a visual plug-in's unit dialog the way the host does:
// the plug-in in a window, its wrapper called through IVisualControl. It needs WPF (Windows); where WPF
// is missing (Mono) it stops with a message.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using HydraWPFPlugins;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using RemObjects.Hydra.WPF;
using RemObjects.Hydra.WPF.Internal;

namespace Host
{
    public static partial class Program
    {
        [Command("open", "PLUGIN PROJECT NETWORK UNIT [--db] [--readonly] [PARAMETERS]: opens the unit dialog of a visual plug-in " +
            "(e.g. ArcDimVisualPlugin HOME 254 12 --db CHANNELNUM=12); needs WPF")]
        private static int Open(string[] args)
        {
            if (!Need(args, 4, "open"))
                return 1;
            Type type = Module.VisualPluginTypes.FirstOrDefault(t => t.Name == args[0] ||
                ((PluginAttribute)t.GetCustomAttributes(typeof(PluginAttribute), false).First()).Name == args[0]);
            if (type == null)
            {
                Console.Error.WriteLine("No visual plug-in " + args[0] + " loaded" + (Module.LoadFailures.Count > 0
                    ? ": the visual plug-ins need WPF, which this runtime lacks (" + string.Join("; ", Module.LoadFailures) + ")" : ""));
                return 2;
            }
            try
            {
                return OpenDialog(type, args);
            }
            catch (Exception e) when (e is TypeLoadException || e is FileNotFoundException || e is MissingMethodException)
            {
                Console.Error.WriteLine("The unit dialog needs WPF, which this runtime lacks: " + e.Message);
                return 2;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int OpenDialog(Type pluginType, string[] args)
        {
            string project = args[1], network = args[2], unit = args[3];
            bool databaseUnit = args.Contains("--db"), readOnly = args.Contains("--readonly");
            string parameters = args.Skip(4).FirstOrDefault(a => !a.StartsWith("--")) ?? "";
            string caption = "Unit " + unit + " of //" + project + "/" + network;

            var plugin = (VisualPlugin)Activator.CreateInstance(pluginType);
            plugin.Host = Host;
            var wrapperType = ((NeedsManagedWrapperAttribute)pluginType.GetCustomAttributes(typeof(NeedsManagedWrapperAttribute), false).First()).WrapperType;
            var wrapper = (VisualPluginWrapper)Activator.CreateInstance(wrapperType);
            wrapper.PluginInstance = plugin;
            var control = (IVisualControl)wrapper;

            var window = new Window { Title = caption, Content = plugin, SizeToContent = SizeToContent.WidthAndHeight };
            int hwnd = new WindowInteropHelper(window).EnsureHandle().ToInt32();
            bool closing = false;
            Host.CloseDialog = () => { if (!closing) { closing = true; window.Close(); } };
            window.Closed += (s, e) =>
            {
                control.OnCloseUnitDialog();
                Dispatcher.CurrentDispatcher.InvokeShutdown();
            };

            if (!control.OnCreateUnitDialog(project, network, unit, databaseUnit, Host.GatewayAddress, Host.GatewayPort.ToString(),
                    caption, hwnd, readOnly, parameters))
            {
                Console.Error.WriteLine("The plug-in could not open unit " + unit + " of //" + project + "/" + network);
                return 1;
            }
            if (!control.AbleOpenInCSharpWizard(true))
            {
                Console.Error.WriteLine("The unit must be opened in the classic view, which this host does not have");
                return 1;
            }
            if (control.HideDelphiTitleBar())
                window.WindowStyle = WindowStyle.None;
            control.SetOkBtnEnable(!readOnly);
            control.SetApplyBtnEnable(!readOnly);
            control.SetResetBtnEnable(!readOnly);
            control.SetTemplateBtnEnable(!readOnly);
            window.Show();
            Dispatcher.Run();
            return 0;
        }
    }
}
