// Part of the host stand-in (see Program.cs): the commands that load the module and drive its non-visual
// plug-in (project-XML notices, log lines, log shutdown).
using System;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.Logic;
using HydraWPFPlugins;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;

namespace Host
{
    public static partial class Program
    {
        [Command("module", "(no arguments): lists the module controller and the plug-ins the module holds")]
        private static int ListModule(string[] args)
        {
            Console.WriteLine("Module " + Module.Assembly.GetName().Name);
            if (Module.ControllerType == null)
            {
                Console.WriteLine("No module controller found");
                return 1;
            }
            var attribute = Module.ControllerType.GetCustomAttributes(typeof(ModuleControllerAttribute), false).Cast<ModuleControllerAttribute>().First();
            using (ModuleController controller = Module.CreateController())
                Console.WriteLine("Module controller " + Module.ControllerType.Name + " \"" + attribute.Name + "\" (" + attribute.Description + "), images " +
                    controller.SmallImages.ImageSize.Width + "x" + controller.SmallImages.ImageSize.Height + " / " +
                    controller.LargeImages.ImageSize.Width + "x" + controller.LargeImages.ImageSize.Height);
            foreach (NonVisualPlugin plugin in Module.NonVisualPlugins)
                Console.WriteLine("Non-visual plug-in " + Describe(plugin.GetType()) + ", answers " +
                    string.Join(", ", plugin.GetType().GetInterfaces().Where(i => i != typeof(IHYCrossPlatformInterface) && typeof(IHYCrossPlatformInterface).IsAssignableFrom(i)).Select(i => i.Name)));
            foreach (Type type in Module.VisualPluginTypes)
                Console.WriteLine("Visual plug-in " + Describe(type) + ", wrapper " +
                    ((NeedsManagedWrapperAttribute)type.GetCustomAttributes(typeof(NeedsManagedWrapperAttribute), false).FirstOrDefault())?.WrapperType.Name);
            foreach (string failure in Module.LoadFailures)
                Console.WriteLine("Not loaded: " + failure);
            return 0;
        }

        private static string Describe(Type type)
        {
            var plugin = (PluginAttribute)type.GetCustomAttributes(typeof(PluginAttribute), false).First();
            return type.Name + (plugin.Name != null ? " \"" + plugin.Name + "\" (" + plugin.Description + ")" : "");
        }

        [Command("xmlchanged", "PROJECT [NETWORK [APP GROUP [TAGNAME]]]: loads the network as a dialog does, adds the group " +
            "to the project through the gateway, then sends the non-visual plug-in the project-XML notice")]
        private static int XmlChanged(string[] args)
        {
            if (!Need(args, 1, "xmlchanged"))
                return 1;
            string project = args[0], app = args.ElementAtOrDefault(2), group = args.ElementAtOrDefault(3);
            CBusNetwork network = args.Length > 1 ? CBusNetworkGlobalManager.GetNetwork(project, args[1]) as CBusNetwork : null;
            PrintGroups(network, app, "Loaded");
            if (group != null)
            {
                if (!Host.AddToProject(project, args[1] + "/" + app, "Group", group, args.ElementAtOrDefault(4), false))
                    return 1;
                Console.WriteLine("Group " + group + " added to the project");
                PrintGroups(network, app, "Not yet reloaded");
            }
            Module.GetPlugin<IProjectXMLChangeNotifications>().OnProjectXMLChanged(project);
            Console.WriteLine("Sent OnProjectXMLChanged(" + project + ")");
            PrintGroups(network, app, "Reloaded");
            return 0;
        }

        private static void PrintGroups(CBusNetwork network, string app, string state)
        {
            CBusApplication application = network?.Applications.FirstOrDefault(a => a.Address == app);
            if (application != null)
                Console.WriteLine(state + " " + network.FullPath + "/" + app + ": " + application.Groups.Count + " groups: " +
                    string.Join(", ", application.Groups.Select(g => g.Address + " " + g.Name)));
            else if (network != null)
                Console.WriteLine(state + " " + network.FullPath + ": " + network.Applications.Count + " applications");
        }

        [Command("log", "TEXT...: sends each TEXT to the non-visual plug-in as a log line, then shuts the log down as the host does on exit")]
        private static int LogLines(string[] args)
        {
            var plugin = Module.GetPlugin<IProjectXMLChangeNotifications>();
            foreach (string text in args)
                plugin.SharpLog("INFO", text);
            plugin.ShutDownLog();
            Console.WriteLine("Logged " + args.Length + " line(s) and shut the log down: " + SharpLogger.Log.FilePath);
            return 0;
        }
    }
}
