// Part of the host stand-in (see Program.cs): loads the plug-in module and finds its module controller and
// plug-ins by their attributes, as the host application does. Types that cannot load here (the visual
// plug-ins derive from WPF types, which Mono lacks) are skipped and counted.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;

namespace Host
{
    public class ModuleHost
    {
        public Assembly Assembly { get; private set; }
        public Type ControllerType { get; private set; }
        public List<Type> NonVisualPluginTypes { get; } = new List<Type>();
        public List<Type> VisualPluginTypes { get; } = new List<Type>();

        /// <summary>Why the types that did not load failed (one line per distinct reason).</summary>
        public List<string> LoadFailures { get; } = new List<string>();

        /// <summary>The module's non-visual plug-ins, created with their Host set.</summary>
        public List<NonVisualPlugin> NonVisualPlugins { get; } = new List<NonVisualPlugin>();

        public static ModuleHost Load(string path, HostObject host)
        {
            var module = new ModuleHost { Assembly = Assembly.LoadFrom(path) };
            Type[] types;
            try
            {
                types = module.Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
                module.LoadFailures.AddRange(e.LoaderExceptions.Where(x => x != null).Select(x => x.Message).Distinct());
                module.LoadFailures.Insert(0, (e.Types.Length - types.Length) + " type(s) could not load here");
            }

            module.ControllerType = types.FirstOrDefault(t => t.GetCustomAttribute<ModuleControllerAttribute>() != null);
            foreach (Type t in types.Where(t => t.GetCustomAttribute<PluginAttribute>() != null))
            {
                if (t.GetCustomAttribute<NonVisualPluginAttribute>() != null)
                    module.NonVisualPluginTypes.Add(t);
                else if (t.GetCustomAttribute<VisualPluginAttribute>() != null)
                    module.VisualPluginTypes.Add(t);
            }

            foreach (Type t in module.NonVisualPluginTypes)
            {
                var plugin = (NonVisualPlugin)Activator.CreateInstance(t);
                plugin.Host = host;
                module.NonVisualPlugins.Add(plugin);
            }
            host.Plugins = module.NonVisualPlugins.Cast<IHYCrossPlatformInterface>().ToList();
            return module;
        }

        public ModuleController CreateController()
        {
            return (ModuleController)Activator.CreateInstance(ControllerType);
        }

        /// <summary>The first non-visual plug-in that answers the interface, as the host matches it.</summary>
        public T GetPlugin<T>() where T : class
        {
            return NonVisualPlugins.OfType<T>().FirstOrDefault();
        }
    }
}
