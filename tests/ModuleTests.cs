/*
 * Tests the plug-in module, loaded by ModuleHost from the test directory against an in-process
 * gateway, and the logging of the Host.exe process. Before each test the constructor reloads the
 * gateway's data, closes the communicator's connection and loads the module with a fresh
 * HostObject. The first two tests work on that loaded module. The third test ignores the module:
 * it starts Host.exe under mono with a temporary log file and checks the file's last lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.Logic;
using Host;
using HydraWPFPlugins;
using SharpCGateCommunicator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The module's jobs as the host stand-in (stubs/Host) drives them: the module loads and its controller and
    /// plug-ins are found; a project-XML notice to the non-visual plug-in reloads the loaded networks from the
    /// in-process gateway; host log lines and the log shutdown reach the log file (Host.exe run under Mono).
    /// </summary>
    [Collection("Gateway")]
    public class ModuleTests
    {
        /// <summary>
        /// HydraWPFPlugins.dll and Host.exe are both looked up next to the test assembly.
        /// </summary>
        static readonly string bin = Path.GetDirectoryName(typeof(ModuleTests).Assembly.Location);
        readonly HostObject host;
        readonly ModuleHost module;

        public ModuleTests()
        {
            // xUnit makes a new instance for each Fact, so this reset runs before every test.
            Gateway.Reload();
            CGateCommunicatorFactory.CloseConnection();
            // Out is set to a StringWriter, which keeps the host's output in memory.
            host = new HostObject("gateway.test", 20023) { Out = new StringWriter() };
            module = ModuleHost.Load(Path.Combine(bin, "HydraWPFPlugins.dll"), host);
        }

        [Fact]
        public void ModuleLoadsWithItsControllerAndNonVisualPlugin()
        {
            Assert.Equal(typeof(TheModuleController), module.ControllerType);
            using (var controller = module.CreateController())
            {
                Assert.NotNull(controller.SmallImages);
                Assert.NotNull(controller.LargeImages);
            }
            // Assert.Single fails unless there is exactly one non-visual plug-in, and IsType then
            // requires that exact type, not a subclass.
            Assert.IsType<ProjectXMLChangePlugin>(Assert.Single(module.NonVisualPlugins));
        }

        [Fact]
        public void ProjectXmlNoticeReloadsTheProjectsLoadedNetworks()
        {
            // Loading the network and handling the notice once directly gives net the seed content
            // before the project is changed.
            var net = (CBusNetwork)CBusNetworkGlobalManager.GetNetwork("HOME", "254");
            CBusNetworkGlobalManager.OnProjectXMLChanged("HOME");
            // With notify false the project changes without a notice, so group 30 must still be
            // missing from the model.
            Assert.True(host.AddToProject("HOME", "254/56", "Group", "30", "Patio", notify: false));
            Assert.DoesNotContain(net.GetApplicationByAddress(56, false).Groups, g => g.Address == "30");

            module.GetPlugin<IProjectXMLChangeNotifications>().OnProjectXMLChanged("HOME");

            // The check is on the same net object, so the reload has to update the loaded network
            // in place.
            Assert.Equal("Patio", net.GetApplicationByAddress(56, false).Groups.Single(g => g.Address == "30").TagName);
        }

        static int RunHost(string logFile, params string[] args)
        {
            // Each argument is wrapped in double quotes, e.g. log, first line gives "…/Host.exe"
            // "log" "first line".
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "Host.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                // EnvironmentVariables only reach the child process when UseShellExecute is false.
                UseShellExecute = false,
            };
            start.EnvironmentVariables["SHARPLOGGER_FILE"] = logFile;
            using (Process p = Process.Start(start))
            {
                // There is no timeout, so a host that never exits blocks the test.
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void HostLogLinesAndShutdownReachTheLogFile()
        {
            string logFile = Path.Combine(Path.GetTempPath(), "ModuleTests-" + Guid.NewGuid() + ".log");
            int exitCode = RunHost(logFile, "log", "first line", "second line");
            // The file is read before it is deleted, so the asserts below run on the copy in
            // memory.
            string[] lines = File.ReadAllLines(logFile);
            File.Delete(logFile);

            Assert.Equal(0, exitCode);
            // Only the last three lines are checked, so anything the host logs earlier is allowed.
            // The two lines must come in argument order, just before the shutdown line.
            Assert.EndsWith("Log From Delphi: first line", lines[lines.Length - 3]);
            Assert.EndsWith("Log From Delphi: second line", lines[lines.Length - 2]);
            Assert.EndsWith("Log shut down", lines[lines.Length - 1]);
        }
    }
}
