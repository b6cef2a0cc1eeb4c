// Stand-in for the native host application that loads the plug-in module (HydraWPFPlugins) through the
// plug-in framework. It does the host's part and no more: loads the module, creates its controller and
// plug-ins, answers the plug-ins' calls back (HostObject) and drives them from the command line.
// A command is a static method of this partial class marked [Command]; another file can add one.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Host
{
    public static partial class Program
    {
        [AttributeUsage(AttributeTargets.Method)]
        public class CommandAttribute : Attribute
        {
            public CommandAttribute(string name, string usage)
            {
                Name = name;
                Usage = usage;
            }

            public string Name { get; }
            public string Usage { get; }
        }

        /// <summary>The host object the plug-ins call back; commands share it.</summary>
        public static HostObject Host { get; private set; }

        /// <summary>The loaded module; its non-visual plug-in is the one the host sends notices to.</summary>
        public static ModuleHost Module { get; private set; }

        [STAThread]
        public static int Main(string[] args)
        {
            var commands = typeof(Program).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.GetCustomAttribute<CommandAttribute>() != null)
                .ToDictionary(m => m.GetCustomAttribute<CommandAttribute>().Name, StringComparer.OrdinalIgnoreCase);

            // Settings: Host.exe.config (GatewayAddress, GatewayPort, ModulePath).
            string gateway = ConfigurationManager.AppSettings["GatewayAddress"] ?? "localhost";
            string port = ConfigurationManager.AppSettings["GatewayPort"] ?? "20123";

            MethodInfo command;
            if (args.Length == 0 || !commands.TryGetValue(args[0], out command))
            {
                Console.WriteLine("Usage: Host COMMAND ARGS");
                foreach (var c in commands.Values.Select(m => m.GetCustomAttribute<CommandAttribute>()).OrderBy(c => c.Name))
                    Console.WriteLine("  " + c.Name + " " + c.Usage);
                return 1;
            }

            Host = new HostObject(gateway, int.Parse(port));
            string modulePath = ConfigurationManager.AppSettings["ModulePath"] ?? "HydraWPFPlugins.dll";
            Module = ModuleHost.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, modulePath), Host);
            try
            {
                return (int)command.Invoke(null, new object[] { args.Skip(1).ToArray() });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(args[0] + " failed: " + e.InnerException);
                return 1;
            }
        }

        /// <summary>Checks the argument count of a command; prints its usage when it is short.</summary>
        private static bool Need(string[] args, int count, string name)
        {
            if (args.Length >= count)
                return true;
            Console.Error.WriteLine("Usage: Host " + name + " " + typeof(Program).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Select(m => m.GetCustomAttribute<CommandAttribute>()).First(c => c != null && c.Name == name).Usage);
            return false;
        }
    }
}
