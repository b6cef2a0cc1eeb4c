/*
 * Tests that drive the firmware updater window through reflection on its private controls and
 * fields, with each test given its own temporary folder, an optional device process on a serial
 * port, and zip archives whose entries hold short text. WithWindow runs the form on its own STA
 * thread, where a Windows Forms timer closes message boxes and fills file dialogs, recording each
 * one as a string. A test script waits for those strings with PumpUntil. PumpUntil pumps window
 * messages and runs the posts queued in the shared Posts context, so the background worker's
 * events complete on the window's thread. Afterwards the device's state file and the updater's log
 * files show what the run changed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EDLTCommon;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Updater = FirmwareUpdater.FirmwareUpdater;

namespace Tests
{
    /// <summary>
    /// The eDLT firmware updater (FirmwareUpdater with EDLTCommon) as a window under Mono and Xvfb, driven through its own buttons,
    /// against the device stand-in (stubs/EdltDevice, a serial device on a pseudo-terminal) and the dfuprog
    /// stand-in (stubs/dfuprog). Message boxes and the file dialog are answered by a timer on the window's thread.
    /// </summary>
    [Collection("FirmwareUpdater")]
    public class FirmwareUpdaterTests : IDisposable
    {
        /// <summary>
        /// Four folders up from the test assembly's folder; the built device and dfuprog
        /// executables are found from here.
        /// </summary>
        static readonly string Repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(FirmwareUpdaterTests).Assembly.Location), "../../../.."));
        /// <summary>
        /// A new Guid per test instance keeps each test's files apart; Dispose deletes the folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "fwtest-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Both paths are published through environment variables in the constructor, so the device
        /// process started later inherits them.
        /// </summary>
        readonly string byId, state;
        Process device;

        // Mono 6.8 fails SerialPort.Open on a pseudo-terminal under Linux 5.13+ (the modem-line ioctl answers
        // ENOTTY where older kernels said EINVAL, which Mono takes as "no modem lines"; later Mono takes both):
        // a pseudo-terminal has no modem lines, so setting DTR/RTS is made a no-op, as later Mono does.
        [DllImport("__Internal")]
        static extern void mono_dllmap_insert(IntPtr image, string dll, string func, string tdll, string tfunc);

        static FirmwareUpdaterTests()
        {
            // Registered in the static constructor, so the mapping exists before any test opens a
            // serial port.
            mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "libMonoPosixHelper.so", "sched_yield");
        }

        public FirmwareUpdaterTests()
        {
            byId = Path.Combine(dir, "by-id");
            state = Path.Combine(dir, "state.txt");
            // The folder is created before the environment variables point at it.
            Directory.CreateDirectory(byId);
            Environment.SetEnvironmentVariable("EDLT_SERIAL_BY_ID", byId);
            Environment.SetEnvironmentVariable("EDLT_DEVICE_STATE", state);
            // Copied into the folder that WithWindow later sets as the form's default directory.
            File.Copy(Path.Combine(Repo, "stubs/dfuprog/bin/Release/net48/dfuprog.exe"), Path.Combine(dir, "dfuprog.exe"));
        }

        public void Dispose()
        {
            // Only some tests start a device, and it is killed only if it is still running; the
            // whole folder is then removed recursively.
            if (device != null && !device.HasExited)
                device.Kill();
            Directory.Delete(dir, true);
        }

        void StartDevice(string hardware)
        {
            // Written before the process starts. The versions here (firmware 1.6.0, NCC 1.0.0) are
            // older than the 1.7.0 and NCC 1.1.0 that Archive writes into every entry, and tests
            // read this file afterwards to see what changed.
            File.WriteAllLines(state, new[] { "Product: eDLT Virtual Module", "Serial Number: 00001234", "HW Version: " + hardware,
                "FW Version: 1.6.0", "NCC current version: 1.0.0", "NCC embedded version: 1.0.0" });
            device = Process.Start(new ProcessStartInfo(Path.Combine(Repo, "stubs/EdltDevice/bin/Release/net48/EdltDevice.exe"))
                { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until the device prints its first line, which must be a path under
            // byId, so the port exists before the test goes on.
            Assert.StartsWith(byId, device.StandardOutput.ReadLine());
        }

        string Archive(string name, params string[] entries)
        {
            string path = Path.Combine(dir, name);
            // Disposing the stream finishes the archive and closes the file before the path is
            // returned.
            using (var zip = new ZipOutputStream(File.Create(path)))
                foreach (string entry in entries)
                {
                    zip.PutNextEntry(new ZipEntry(entry));
                    // Each entry holds ASCII text such as "eDLT edlt_font.bin 1.7.0 NCC 1.1.0",
                    // which the tests compare after unpacking.
                    byte[] data = Encoding.ASCII.GetBytes("eDLT " + entry + " 1.7.0 NCC 1.1.0");
                    zip.Write(data, 0, data.Length);
                }
            return path;
        }

        /// <summary>
        /// The background worker's events, run by PumpUntil. (Mono's WindowsFormsSynchronizationContext sends every
        /// post to the thread that first used it, which may be another test's, long ended.)
        /// </summary>
        class Posts : SynchronizationContext
        {
            /// <summary>
            /// Post can be called from the worker's thread while Run drains on the window's thread,
            /// hence a concurrent queue.
            /// </summary>
            readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> queue = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            /// <summary>
            /// Post only queues the callback; nothing runs until Run. Send is not overridden, so it
            /// still runs the callback at once on the caller's thread.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
                queue.Enqueue(Tuple.Create(callback, state));
            }

            public void Run()
            {
                Tuple<SendOrPostCallback, object> post;
                // The queue is drained until empty, including posts added while draining.
                while (queue.TryDequeue(out post))
                    post.Item1(post.Item2);
            }
        }

        /// <summary>
        /// One instance is shared by every test in the class and installed on each window thread.
        /// </summary>
        static readonly Posts context = new Posts();

        /// <summary>Runs the window on a thread of its own; the script gets the window and the dialogs seen so far.</summary>
        void WithWindow(Action<Updater, List<string>> script, string pick = null)
        {
            // Exceptions on the window thread, failed assertions included, are kept here and
            // rethrown on the test thread together with the log.
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // constructed with its firmware folder (else beside the test runner) set to the test's
                    var form = (Updater)FormatterServices.GetUninitializedObject(typeof(Updater));
                    Field("_logger").SetValue(form, new GlobalCommon.Logger(dir));
                    typeof(Updater).GetConstructor(Type.EmptyTypes).Invoke(form, null);
                    // Set after the constructor, so it replaces whatever folder the constructor
                    // chose.
                    Field("_defaultDirectory").SetValue(form, dir + "/");
                    var dialogs = new List<string>();
                    // The timer fires only while this thread pumps messages, which happens in
                    // PumpUntil and inside the modal loop of an open message box.
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) => Answer(form, dialogs, pick);
                    timer.Start();
                    form.Show();
                    // Installed after Show so it is the current context when the script clicks
                    // buttons, and posts from the worker land in the queue that PumpUntil drains.
                    SynchronizationContext.SetSynchronizationContext(context);
                    script(form, dialogs);
                    timer.Dispose();
                    if (!form.IsDisposed)
                    {
                        // CanClose is set so that Close is not refused when the script left the
                        // form open.
                        form.CanClose = true;
                        form.Close();
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            // Windows Forms dialogs expect a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join blocks the test until the script and the close have finished.
            thread.Join();
            if (error != null)
                throw new Exception("on the window's thread; log:\n" + Log(), error);
        }

        /// <summary>Notes and closes each message box ("caption: text"); picks the given file in a file dialog.</summary>
        static void Answer(Updater form, List<string> dialogs, string pick)
        {
            // ToList takes a snapshot because closing a form changes OpenForms during the loop;
            // the updater window and hidden forms are skipped.
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList())
            {
                // A form with a private msgbox_text field counts as a message box and is recorded
                // as caption and text, such as "Firmware Update: Firmware update successful.", the
                // form Update waits for.
                FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    dialogs.Add(open.Text + ": " + text.GetValue(open));
                    open.Close();
                    continue;
                }
                FieldInfo owner = open.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
                // Otherwise a form whose owner field holds a FileDialog is that dialog's window:
                // pick is typed in and Open is clicked.
                if (owner != null && owner.GetValue(open) is FileDialog fileDialog)
                {
                    dialogs.Add("file dialog");
                    Private<ComboBox>(fileDialog, "fileNameComboBox").Text = pick;
                    Private<Button>(fileDialog, "openSaveButton").PerformClick();
                }
            }
        }

        static FieldInfo Field(string name)
        {
            return typeof(Updater).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        static T Private<T>(object owner, string name)
        {
            // The walk goes up through base types because GetField with NonPublic does not return
            // private fields declared in a base class.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            // Throwing names the missing field, so a renamed field fails with a clear message.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        static void PumpUntil(Func<bool> done, int seconds)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                // A timeout fails the assertion on the window thread, and WithWindow rethrows it
                // on the test thread.
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                context.Run();
                Thread.Sleep(20);
            }
        }

        /// <summary>Clicks Start Update and waits for the result box.</summary>
        static string Update(Updater form, List<string> dialogs, string archive, int seconds)
        {
            // The archive path is typed straight into the text box, so no file dialog opens.
            Private<TextBox>(form, "tbFirmwareZip").Text = archive;
            Private<Button>(form, "btnStartUpdate").PerformClick();
            PumpUntil(() => dialogs.Any(d => d.StartsWith("Firmware Update:")), seconds);
            // The last matching dialog is returned, in case earlier result boxes were recorded.
            return dialogs.Last(d => d.StartsWith("Firmware Update:"));
        }

        string Log()
        {
            // Joins every Log_*.txt file in the folder handed to the logger before construction.
            return string.Concat(Directory.GetFiles(dir, "Log_*.txt").Select(File.ReadAllText));
        }

        [Fact]
        public void WindowOpensAndCloses()
        {
            WithWindow((form, dialogs) =>
            {
                PumpUntil(() => form.Visible, 10);
                Assert.Contains("Start Update", Private<Label>(form, "label4").Text);
                Assert.EndsWith("eDLTFirmware_1.7.0.zip", Private<TextBox>(form, "tbFirmwareZip").Text);
                Assert.False(Private<Label>(form, "lblLoggingDisabled").Visible);

                Private<Button>(form, "btnClose").PerformClick();
                // With no update running, the Close button disposes the form without asking
                // anything.
                Assert.True(form.IsDisposed);
                Assert.Empty(dialogs);
            });
            Assert.Contains("Start up complete.", Log());
            Assert.Contains("Shutdown complete.", Log());
        }

        [Fact]
        public void ArchiveIsPickedAndUnpacked()
        {
            string archive = Archive("eDLTFirmware_1.7.0.zip", "edlt_main_hwv3.bin", "edlt_font.bin");
            WithWindow((form, dialogs) =>
            {
                // The timer answers the file dialog with the archive path passed to WithWindow.
                Private<Button>(form, "btnZip").PerformClick();
                Assert.Equal(new[] { "file dialog" }, dialogs);
                Assert.Equal(archive, Private<TextBox>(form, "tbFirmwareZip").Text);

                // The private method is called by reflection so that unpacking can be checked
                // without a device.
                var unzip = typeof(Updater).GetMethod("UnzipFirmwarePackage", BindingFlags.Instance | BindingFlags.NonPublic);
                var package = (EdltFirmwarePackage)unzip.Invoke(form, new object[] { archive });
                Assert.Equal("1.7.0", package.PackageVersion);
                // The hardware version 3 image becomes the Tiva NCC file. With no PCI entry in the
                // archive, that path stays empty.
                Assert.Equal("eDLT edlt_main_hwv3.bin 1.7.0 NCC 1.1.0", File.ReadAllText(package.TivaNCCFirmwareFile));
                Assert.Equal(Path.Combine(Path.GetTempPath(), "edlt_font.bin"), package.FontDataFile);
                Assert.True(string.IsNullOrEmpty(package.TivaPCIFirmwareFile));
                // The extracted files are deleted so that later tests, which check these temp
                // paths, start clean.
                File.Delete(package.TivaNCCFirmwareFile);
                File.Delete(package.FontDataFile);

                // an entry that would land outside the temp folder rejects the whole package
                package = (EdltFirmwarePackage)unzip.Invoke(form, new object[] { Archive("eDLTFirmware_1.7.1.zip", "edlt_font.bin", "../edlt_main_hwv3.bin") });
                Assert.Equal("", package.FontDataFile);
                Assert.Equal("", package.TivaNCCFirmwareFile);
                // The font entry comes first and is extracted before the bad entry is reached, so
                // its file is removed here. The next check shows the bad entry was never written.
                File.Delete(Path.Combine(Path.GetTempPath(), "edlt_font.bin"));
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "../edlt_main_hwv3.bin")));
            }, archive);
        }

        [Fact]
        public void UpdateFlashesTheUnitAndItReportsTheNewVersion()
        {
            // Hardware 3.0 selects the hwv3 image, while the archive also carries hwv2;
            // ArchiveWithoutTheUnitsImageIsRefused drops hwv3 and expects a refusal.
            StartDevice("3.0");
            string archive = Archive("eDLTFirmware_1.7.0.zip", "edlt_main_hwv3.bin", "edlt_main_hwv2.bin", "edlt_font.bin");
            WithWindow((form, dialogs) =>
            {
                // Forcing the font upgrade makes the device record the font bytes checked below.
                Private<CheckBox>(form, "ForceFontUpgradeCheckBox").Checked = true;
                Assert.Equal("Firmware Update: Firmware update successful.", Update(form, dialogs, archive, 120));
            });

            string hardware, firmware, current, embedded, message;
            var unit = new EdltSerialInterface();
            // Single asserts that the device created exactly one link in the folder.
            string port = Directory.GetFiles(byId).Single();
            Assert.True(unit.SendIdentifyCommand(port, out hardware, out firmware, out message), message);
            Assert.Equal("1.7.0", firmware);
            Assert.True(unit.SendIdentifyNccCommand(port, out current, out embedded, out message), message);
            Assert.Equal("1.1.0", current);
            Assert.Contains("DFU font bytes:", File.ReadAllText(state));
            // The extracted image is gone after a successful flash.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "edlt_main_hwv3.bin")));
        }

        [Fact]
        public void UnitReportingNoCurrentNccVersionGetsTheNccUpdate()
        {
            StartDevice("3.0");
            // The current NCC version is blanked before the window opens. After the update the
            // state file shows the archive's NCC version.
            File.WriteAllText(state, File.ReadAllText(state).Replace("NCC current version: 1.0.0", "NCC current version: "));
            string archive = Archive("eDLTFirmware_1.7.0.zip", "edlt_main_hwv3.bin", "edlt_font.bin");
            WithWindow((form, dialogs) =>
                Assert.Equal("Firmware Update: Firmware update successful.", Update(form, dialogs, archive, 120)));
            Assert.Contains("NCC current version: 1.1.0", File.ReadAllText(state));
        }

        [Fact]
        public void ArchiveWithoutTheUnitsImageIsRefused()
        {
            StartDevice("3.0");
            string archive = Archive("eDLTFirmware_1.7.0.zip", "edlt_main_hwv2.bin", "edlt_font.bin");
            WithWindow((form, dialogs) =>
            {
                Assert.Contains("The selected firmware archive is not compatible with the connected eDLT unit.", Update(form, dialogs, archive, 30));
            });
            // The firmware version is unchanged and no extracted image remains.
            Assert.Contains("FW Version: 1.6.0", File.ReadAllText(state));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "edlt_main_hwv2.bin")));
        }

        [Fact]
        public void MissingUnitIsRefused()
        {
            WithWindow((form, dialogs) =>
            {
                // No device is started here, and the archive has no entries.
                Assert.Contains("Failed to detect an eDLT unit connected to the computer.", Update(form, dialogs, Archive("eDLTFirmware_1.7.0.zip"), 30));
            });
        }

        [Fact]
        public void ClosingWhileAnUpdateRunsIsRefused()
        {
            WithWindow((form, dialogs) =>
            {
                // The click starts an update with no device, and Close during that run is refused
                // with a message box instead of disposing the form.
                Private<Button>(form, "btnStartUpdate").PerformClick();
                form.Close();
                Assert.False(form.IsDisposed);
                Assert.Contains("Update In Progress: There is currently a firmware update in progress.", dialogs.First());

                PumpUntil(() => dialogs.Any(d => d.StartsWith("Firmware Update:")), 30);
                // Once the result box appears the update has ended, and Close disposes the form.
                form.Close();
                Assert.True(form.IsDisposed);
            });
            Assert.Contains("Shutdown cancelled.", Log());
        }
    }
}
