/*
 * Windows Forms dialog that updates the firmware on a single connected unit, using its serial port
 * and an external dfuprog.exe tool. Start Update disables the inputs, clears CanClose and hands
 * the selected zip path to a BackgroundWorker. DoWork finds exactly one unit, identifies it,
 * extracts the package to the temp folder and calls UpgradeFirmware, which runs dfuprog several
 * times and, for the TivaNCC variant, also checks versions and may update the NCC over the serial
 * interface. Progress and log messages travel through ReportProgress to ProgressChanged on the UI
 * thread. RunWorkerCompleted restores the controls, deletes the extracted files and shows the
 * outcome, while all logging goes through one lazily created Logger.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using EDLTCommon;
using GlobalCommon;

namespace FirmwareUpdater
{
	public class FirmwareUpdater : Form
	{
		#region declarations

		/// <summary>
		/// Folder of the running executable plus a fixed subfolder. It ends in a backslash so file
		/// names such as dfuprog.exe and the default zip name can be appended by plain
		/// concatenation; the Logger is also created with this folder.
		/// </summary>
		readonly string _defaultDirectory = Path.GetDirectoryName(Application.ExecutablePath) + @"\Firmware\eDLTFirmware\";

		/// <summary>
		/// Backing field for the Logger property; stays null until the first log call creates it.
		/// </summary>
		Logger _logger;

		/// <summary>
		/// Win32 device-change message number and event codes that WndProc compares against the
		/// message and its wParam.
		/// </summary>
		const int WM_DEVICECHANGE = 537;
		const int DBT_DEVICEARRIVAL = 32768;
		const int DBT_DEVICEREMOVECOMPLETE = 32772;
		const int DBT_DEVTYP_DEVICEINTERFACE = 5;
		const int DBT_DEVTYP_HANDLE = 6;
		const int DBT_DEVTYP_OEM = 0;
		/// <summary>
		/// Of the device types, only the port type is acted on in WndProc.
		/// </summary>
		const int DBT_DEVTYP_PORT = 3;
		const int DBT_DEVTYP_VOLUME = 2;
		/// <summary>
		/// Managed mirror of the Win32 broadcast header. WndProc reads it from lParam first to
		/// learn the device type, and only then reinterprets the same pointer as a port structure.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct DEV_BROADCAST_HDR
		{
			public int dbch_size;
			public int dbch_devicetype;
			public int dbch_reserved;
		}
		/// <summary>
		/// Port form of the broadcast structure; the port name is marshalled from an inline
		/// fixed-size buffer of up to 512 characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct DEV_BROADCAST_PORT
		{
			public uint dbcp_size;
			public uint dbcp_devicetype;
			public uint dbcp_reserved;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public string dbcp_name;
		}

		#endregion

		#region constructors

		/// <summary>
		/// Builds the form, logs the startup versions, fills in the default archive path and warns
		/// once if logging is off. The first log call comes before InitializeComponent. This works
		/// because the Logger property creates its Logger on demand, and _defaultDirectory is set
		/// by its field initializer before the constructor body runs.
		/// </summary>
		public FirmwareUpdater ()
		{
			this.WriteInformationToLog( "Starting up..." );

			// this must be first, initialises internal controls etc
			InitializeComponent();

			this.lblApplicationTitle.Text = string.Format("eDLT Firmware Updater {0}", Application.ProductVersion);

			this.WriteInformationToLog(string.Format("Application version = {0}", Application.ProductVersion));
			this.WriteInformationToLog("Toolkit firmware version (Stellaris + PCI) = 1.7.0");
			this.WriteInformationToLog("Toolkit firmware version (Tiva + PCI) = 1.7.0");
			this.WriteInformationToLog("Toolkit firmware version (Tiva + NCC) = 1.7.0");
			// Default archive path: the firmware folder plus a file name carrying
			// EdltFirmware.PackageVersion. The user may replace it through btnZip.
			this.tbFirmwareZip.Text = _defaultDirectory + string.Format("eDLTFirmware_{0}.zip", EdltFirmware.PackageVersion);
			this.WriteInformationToLog(string.Format("Toolkit firmware location = {0}", tbFirmwareZip.Text));

			// The label mirrors the logger's disabled state; the message box below adds the
			// logger's own explanation text.
			this.lblLoggingDisabled.Visible = Logger.IsLoggingDisabled;

			if (Logger.IsLoggingDisabled)
			{
				this.lblLoggingDisabled.Visible = true;

				const string message = "Logging has been disabled due to an unexpected error condition. The message below may help in diagnosing this issue.\r\n\r\n"
					+ "{0}";

				MessageBox.Show(string.Format(message, Logger.LoggingDisabledMessage), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			this.CanClose = true;
			// Binds the Close button's Enabled to CanClose. CanClose raises no change
			// notification, so the start and completion handlers also set btnClose.Enabled
			// directly.
			this.btnClose.DataBindings.Add("Enabled", this, "CanClose");
 
			this.WriteInformationToLog("Start up complete.");
		}

		#endregion

		#region properties

		/// <summary>
		/// True while no update is running. It is cleared in btnStartUpdate_Click, set again in
		/// FirmwareUpgrader_RunWorkerCompleted, and checked by both the Close button and the
		/// FormClosing handler.
		/// </summary>
		public bool CanClose { get; set; }

		/// <summary>
		/// Creates the Logger for _defaultDirectory on first access and reuses it afterwards, so
		/// every Write*ToLog helper shares one instance.
		/// </summary>
		public Logger Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = new Logger(_defaultDirectory);
				}

				return _logger;
			}
		}

		#endregion

		#region form event handlers

		/// <summary>
		/// Runs for every close request, including btnClose_Click's Close call and the window's own
		/// close box. While an update runs it cancels the close instead of ending the session.
		/// </summary>
		private void FirmwareUpdaterFormClosing(object sender, FormClosingEventArgs e)
		{
			this.WriteInformationToLog ("Shutting down...");

			// only allow the user to close the app if no upgrade is underway
			if (CanClose)
			{
				this.WriteInformationToLog( "Shutdown complete." );

				// The logging session is closed only when the form is really going to close, so a
				// refused close leaves the log open for the rest of the update.
				Logger.FinaliseSession();
			}
			else
			{
				this.WriteWarningToLog("A firmware update is in progress. Shutdown is not allowed at this time.");
				this.WriteInformationToLog( "Shutdown cancelled." );

				// avoid display corruption
				WinUtil.FindAndMoveMsgBox("Update In Progress");

				MessageBox.Show("There is currently a firmware update in progress. You cannot close the application at this time. Please wait until the update has completed before trying again."
					, "Update In Progress", MessageBoxButtons.OK, MessageBoxIcon.Stop);

				// Setting Cancel keeps the form open; the worker carries on, and
				// RunWorkerCompleted later sets CanClose back to true.
				e.Cancel = true;
			}
		}
		#endregion

		#region control event handlers

		/// <summary>
		/// Lets the user pick a zip archive, starting in the default firmware folder.
		/// </summary>
		private void btnZip_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog
			{
				InitialDirectory = _defaultDirectory,
				Filter = "Zip files (*.zip)|*.zip",
			};
			openFileDialog1.ShowDialog(this);
			// FileName stays empty when the dialog is cancelled, so the textbox keeps its previous
			// path.
			if (openFileDialog1.FileName.Length > 0)
				tbFirmwareZip.Text = openFileDialog1.FileName;
		}

		/// <summary>
		/// Locks every input and blocks closing for the duration of the run, then starts the worker
		/// with the archive path as e.Argument. FirmwareUpgrader_RunWorkerCompleted undoes each of
		/// these changes.
		/// </summary>
		private void btnStartUpdate_Click(object sender, EventArgs e)
		{
			this.btnStartUpdate.Enabled = false;
			this.btnClose.Enabled = false;
			this.btnZip.Enabled = false;
			this.ForceFontUpgradeCheckBox.Enabled = false;
			this.tbFirmwareZip.Enabled = false;
			this.CanClose = false;

			this.ResetStatus();

			Application.UseWaitCursor = true;
			// DoEvents lets the wait cursor and the cleared status appear before the worker
			// starts.
			Application.DoEvents();

			// reset the progress bar
			this.UpgradeProgress.Maximum = this.CalculateTotalSteps();
			this.UpgradeProgress.Step = 1;
			this.UpgradeProgress.Value = 0;

			// start the asynchronous upgrader
			this.FirmwareUpgrader.RunWorkerAsync(this.tbFirmwareZip.Text);
		}

		/// <summary>
		/// Close raises FormClosing, which checks CanClose again.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			if (CanClose)
			{
				this.Close();
			}
		}
		#endregion

		#region core functionality

		/// <summary>
		/// Runs on the worker thread. It picks the image and start address for the unit variant,
		/// checks that the files exist, then drives dfuprog.exe through these steps: prepare,
		/// optional font clear and write, prepare again, firmware write. Any positive exit code
		/// throws. StellarisPCI and TivaPCI stop after the write, while TivaNCC also confirms the
		/// firmware version and may update the NCC and restart the unit. Exceptions are caught by
		/// FirmwareUpgrader_DoWork.
		/// </summary>
		private void UpgradeFirmware(BackgroundWorker worker, EdltFirmwareUpgradeArgs args)
		{
			if (args == null)
				throw new ArgumentNullException("args");

			string firmwareImage;
			string firmwareStartAddress;

			// Font data is skipped only when the package version appears in
			// EdltFirmware.FontData1Versions and the force checkbox is unticked. For example, a
			// listed version with the box unticked skips it, while the same version with the box
			// ticked installs it.
			bool fontDataNotRequired = Array.IndexOf(EdltFirmware.FontData1Versions, args.UpgradeFirmwareVersion) > -1 && ! ForceFontUpgradeCheckBox.Checked;

			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Verifying upgrade parameters..."));

			// Each known variant takes its image path from args and the address passed to
			// dfuprog's -a option: 0x2000 for StellarisPCI, 0x4000 for both Tiva variants. Unknown
			// or any other value throws before any tool runs.
			switch (args.Variant)
			{
				case EdltVariant.Unknown:
					throw new Exception("Unit variant is unknown.");
				case EdltVariant.StellarisPCI:
					firmwareImage = args.StellarisPCIFirmwareImage;
					firmwareStartAddress = "0x2000";
					break;
				case EdltVariant.TivaPCI:
					firmwareImage = args.TivaPCIFirmwareImage;
					firmwareStartAddress = "0x4000";
					break;
				case EdltVariant.TivaNCC:
					firmwareImage = args.TivaNCCFirmwareImage;
					firmwareStartAddress = "0x4000";
					break;
				default:
					throw new Exception("Unit variant is undefined.");
			}

			// validate upgrade parameters
			if (! File.Exists(firmwareImage))
				throw new FileNotFoundException("Firmware image file not found." , firmwareImage);
			// The font data file must exist even when font installation will be skipped, since
			// this check ignores fontDataNotRequired.
			if (! File.Exists(args.FontData))
				throw new FileNotFoundException("Font data file not found.", args.FontData);

			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Unit variant = {0}", args.Variant), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Firmware image = {0}", firmwareImage), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Firmware address (-a parameter) = {0}", firmwareStartAddress), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Font data = {0}", args.FontData), Severity.Information, true));

			// dfuprog.exe is expected in the same firmware folder as the default archive.
			string toolPath = _defaultDirectory + @"dfuprog.exe";
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("DFU application = {0}", toolPath), Severity.Information, true));

			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Preparing DFU process object...", Severity.Information, true));

			// create process object
			Process p = new Process
			{
				StartInfo =
				{
					CreateNoWindow = true,
					WindowStyle = ProcessWindowStyle.Hidden,

					UseShellExecute = false,
					RedirectStandardOutput = true,
					RedirectStandardError = true,

					FileName = toolPath
				}
			};

			// register event handlers
			p.OutputDataReceived += OutputDataReceived;

			// increment progress
			worker.ReportProgress(1);

			// PREPARE DEVICE FOR FIRMWARE UPGRADE
			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Preparing unit for firmware upgrade..."));

			// One Process object is reused for every dfuprog run, and only Arguments changes
			// between runs. Each run is started, read asynchronously, waited on and then has its
			// output reading cancelled, because asynchronous reading cannot be begun again on a
			// Process while it is still active.
			p.StartInfo.Arguments = "-m";

			p.Start();
			// Output lines are delivered to OutputDataReceived while WaitForExit blocks the worker
			// thread, and are written to the log.
			p.BeginOutputReadLine();
			p.WaitForExit();
			p.CancelOutputRead();

			// Only positive exit codes count as failure here and in the later steps; the message
			// becomes the user-facing failure text.
			if (p.ExitCode > 0)
			{
				throw new Exception(string.Format("Unable to prepare unit for firmware upgrade (exit code {0}).", p.ExitCode));
			}

			// increment progress
			worker.ReportProgress(1);

			// UPGRADE/INSTALL FONT DATA
			if (fontDataNotRequired)
			{
				// Reports two steps at once, matching the two increments of the clear-and-install
				// branch, so the bar reaches the same point either way.
				worker.ReportProgress(2, new EdltUpgradeProgressArgs("Skipping font data installation (not required)."));
			}
			else
			{
				worker.ReportProgress(0, new EdltUpgradeProgressArgs("Performing font data installation" + (ForceFontUpgradeCheckBox.Checked ? " (forced)." : "."), Severity.Information, true));

				worker.ReportProgress(0, new EdltUpgradeProgressArgs("Clearing flash memory on unit for font data installation..."));

				// Fixed pause on the worker thread; the UI stays responsive because this runs
				// inside the BackgroundWorker.
				Thread.Sleep(8000);

				// compute flash memory size (rounded up to nearest 64K block)
				FileInfo fi = new FileInfo(args.FontData);
				// The -l value comes from the font file length. For a 100000-byte file, 100000 /
				// 65537 is 1, plus 1 gives 2, and times 65536 gives 131072; an empty file gives
				// 65536.
				p.StartInfo.Arguments = "-z -c -l " + (((fi.Length / 65537 + 1) * 65536));

				p.Start();
				p.BeginOutputReadLine();
				p.WaitForExit();
				p.CancelOutputRead();

				if (p.ExitCode > 0)
				{
					throw new Exception(string.Format("Unable to clear flash memory for font data installation (exit code {0}).", p.ExitCode));
				}

				// increment progress
				worker.ReportProgress(1);

				worker.ReportProgress(0, new EdltUpgradeProgressArgs("Installing font data on unit..."));

				// -a 0 specifies load fontdata at offset 0 in flash memory
				p.StartInfo.Arguments = "-z -b " + (firmwareImage.Length > 0 ? "" : "-r") + " -a 0 -f \"" + args.FontData + "\"";

				p.Start();
				p.BeginOutputReadLine();
				p.WaitForExit();
				p.CancelOutputRead();

				if (p.ExitCode > 0)
				{
					throw new Exception(string.Format("Unable to write font data to unit (exit code {0}).", p.ExitCode));
				}

				worker.ReportProgress(1, new EdltUpgradeProgressArgs("Successfully installed font data on the unit."));
			}

			// PREPARE DEVICE FOR FIRMWARE UPGRADE (required after font update)
			if (! fontDataNotRequired)
			{
				// The unit is prepared a second time only when font data was written; when it was
				// skipped, the preparation before the font step is the only one.
				worker.ReportProgress(0, new EdltUpgradeProgressArgs("Preparing unit for firmware upgrade..."));

				p.StartInfo.Arguments = "-m";
				
				p.Start();
				p.BeginOutputReadLine();
				p.WaitForExit();
				p.CancelOutputRead();

				if (p.ExitCode > 0)
				{
					throw new Exception(string.Format("Unable to prepare unit for firmware upgrade (exit code {0}).", p.ExitCode));
				}
			}

			// increment progress
			worker.ReportProgress(1);

			// UPGRADE FIRMWARE
			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Upgrading firmware on unit..."));

			// Ten-second pause on the worker thread before the firmware write.
			Thread.Sleep(10000);

			// For TivaNCC this gives -b -a 0x4000 -r -f followed by the quoted image path.
			p.StartInfo.Arguments = String.Format("-b -a {0} -r -f \"{1}\"", firmwareStartAddress, firmwareImage);

			p.Start();
			p.BeginOutputReadLine();
			p.WaitForExit();

			if (p.ExitCode > 0)
			{
				throw new Exception(string.Format("Unable to write firmware to unit (exit code {0}).", p.ExitCode));
			}

			worker.ReportProgress(1, new EdltUpgradeProgressArgs("Successfully upgraded firmware on the unit."));

			// only need to check firmware version for NCC units
			if (args.Variant == EdltVariant.StellarisPCI || args.Variant == EdltVariant.TivaPCI)
			{
				worker.ReportProgress(1, new EdltUpgradeProgressArgs("Successfully upgraded firmware on unit."));
				return;
			}

			// CHECK FIRMWARE VERSION
			Thread.Sleep(10000);
			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Checking firmware version after upgrade..."));

			// create SerialInterface object for use in all subsequent serial port transactions
			EdltSerialInterface serialInterface = new EdltSerialInterface();

			// register event handler
			serialInterface.LogData +=  SerialInterfaceLogData;

			string hardwareVersion = "";
			string firmwareVersion = "";
			string message = "";

			// send Identify command in order to detect device firmware version
			if (!serialInterface.SendIdentifyCommand(args.SerialPortName, out hardwareVersion, out firmwareVersion, out message))
			{
				// The serial interface's message becomes the exception text, and so the message
				// shown to the user.
				throw new Exception(message);
			}

			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Device version = {0}", firmwareVersion), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Expected version = {0}", args.UpgradeFirmwareVersion), Severity.Information, true));

			// Exact string comparison: the version reported by the unit must equal the package
			// version taken from the archive.
			if (firmwareVersion != args.UpgradeFirmwareVersion)
			{
				throw new Exception(string.Format("Version {0} returned by unit does not match the expected version {1}.", firmwareVersion, args.UpgradeFirmwareVersion));
			}

			// increment progress
			worker.ReportProgress(1);

			Thread.Sleep(500);
			// now decide what to do next

			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Finalising firmware upgrade..."));

			if (args.Variant == EdltVariant.TivaNCC)		// eDLT NCC variant
			{
				// query NCC version
				string currentVersion = "";
				string embeddedVersion = "";

				// send IdentifyNCC command in order to detect NCC firmware version
				if (!serialInterface.SendIdentifyNccCommand(args.SerialPortName, out currentVersion, out embeddedVersion, out message))
				{
					throw new Exception(message);
				}

				// determine whether NCC update is required
				// note: parse version strings to catch potential format issues
				Version currentNccVersion = string.IsNullOrWhiteSpace(currentVersion) ? null : new Version(currentVersion);
				Version embeddedNccVersion = string.IsNullOrWhiteSpace(embeddedVersion) ? null : new Version(embeddedVersion);
				// v is positive when the embedded version is newer; for example, current 1.2.0 and
				// embedded 1.3.0 give v > 0, and if either is null v stays 0.
				int v = (currentNccVersion == null || embeddedNccVersion == null) ? 0 : embeddedNccVersion.CompareTo(currentNccVersion);
				// An update is required if either version is blank or the embedded one is newer.
				// Equal or older embedded versions leave the NCC as it is.
				bool nccUpdateRequired = string.IsNullOrWhiteSpace(currentVersion) || string.IsNullOrWhiteSpace(embeddedVersion) || v > 0;

				worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("NCC update required = {0}", nccUpdateRequired), Severity.Information, true));

				if (nccUpdateRequired)
				{
					worker.ReportProgress(0, new EdltUpgradeProgressArgs("Sending NCC update command...", Severity.Information, true));

					// send UpdateNCC command in order to update the NCC
					if (!serialInterface.SendUpdateNccCommand(args.SerialPortName, out message))
					{
						throw new Exception(message);
					}

					worker.ReportProgress(0, new EdltUpgradeProgressArgs("Sending NCC identify command...", Severity.Information, true));

					// send IdentifyNCC command in order to query NCC firmware versions
					if (!serialInterface.SendIdentifyNccCommand(args.SerialPortName, out currentVersion, out embeddedVersion, out message))
					{
						throw new Exception(message);
					}

					worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Current NCC = {0}", currentVersion), Severity.Information, true));
					worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Embedded NCC = {0}", embeddedVersion), Severity.Information, true));

					// After the update, a current version of exactly 0.0.0 triggers a restart; any
					// other string skips it.
					bool restartRequired = currentVersion == "0.0.0";

					worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Device restart required = {0}", restartRequired), Severity.Information, true));

					if (restartRequired)
					{
						worker.ReportProgress(0, new EdltUpgradeProgressArgs("Sending restart command to device...", Severity.Information, true));

						// send Restart command in order to restart firmware on device
						if (!serialInterface.SendRestartCommand(args.SerialPortName, out message))
						{
							throw new Exception(message);
						}

						// Ten-second wait before asking the unit to identify itself again.
						Thread.Sleep(10000);

						// send Identify command in order to check device is up and running
						if (!serialInterface.SendIdentifyCommand(args.SerialPortName, out hardwareVersion, out firmwareVersion, out message))
						{
							worker.ReportProgress(0, new EdltUpgradeProgressArgs("Device did not restart", Severity.Warning, true));

							worker.ReportProgress(1, new EdltUpgradeProgressArgs("Successfully upgraded firmware on unit. Please restart the eDLT by disconnecting and reconnecting C-Bus.", Severity.Information, true));

							// An exception with a SuccessFlag entry in Data is how this path
							// reports success. FirmwareUpgrader_DoWork sees the key and stores a
							// message asking for a manual restart instead of failing.
							Exception ex = new Exception();
							ex.Data.Add("SuccessFlag", true);

							throw ex;
						}

					}

				}

			}

			// Reached by the NCC variant whether or not an update or restart took place.
			worker.ReportProgress(1, new EdltUpgradeProgressArgs("Successfully upgraded firmware on unit."));
		}

		/// <summary>
		/// Fixed maximum for the progress bar, the same for every variant and font choice. The
		/// increments from DoWork, UpgradeFirmware and the cleanup in RunWorkerCompleted are added
		/// to UpgradeProgress.Value against it.
		/// </summary>
		private int CalculateTotalSteps()
		{
			return 13;
		}

		/// <summary>
		/// Extracts the recognised entries of the archive into the system temp folder and returns a
		/// package holding their extracted paths. Any failure is logged and every path in the
		/// package is set to empty, and the exception is not rethrown. FirmwareUpgrader_DoWork's
		/// missing-file check then reports the archive as incompatible.
		/// </summary>
		private EdltFirmwarePackage UnzipFirmwarePackage(string firmwarePackage)
		{
			EdltFirmwarePackage package = new EdltFirmwarePackage(firmwarePackage);

			string tempFolder = Path.GetTempPath();

			ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = null;

			try
			{
				FileStream fs = File.OpenRead(firmwarePackage);
				zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(fs);

				// password
				zipFile.Password = "<zip-password>";

				foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry in zipFile)
				{
					// A directory or other non-file entry makes the whole archive count as bad.
					if (!zipEntry.IsFile)
					{
						throw new Exception("Firmware package may be corrupted.");
					}
					string entryFileName = zipEntry.Name;

					// Optionally match entrynames against a selection list here to skip as desired.
					// The unpacked length is available in the zipEntry.Size property.

					// Manipulate the output filename here as desired.
					string fullZipToPath = Path.GetFullPath(Path.Combine(tempFolder, entryFileName));

					// The resolved target must stay inside the temp folder; a name such as
					// ..\x.bin resolves outside it and aborts the extraction.
					if (!fullZipToPath.StartsWith(Path.GetFullPath(tempFolder), StringComparison.OrdinalIgnoreCase))
					{
						throw new Exception("Firmware package may be corrupted.");
					}

					// Rules are checked in order and the first match wins: main with hwv1, hwv2 or
					// hwv3 picks a variant image, otherwise a name containing font is the font
					// data. For example, main_hwv3.bin becomes TivaNCCFirmwareFile. A later entry
					// matching the same rule replaces the earlier path.
					if (zipEntry.Name.Contains("main") && zipEntry.Name.Contains("hwv1"))
					{
						package.StellarisPCIFirmwareFile = fullZipToPath;
					}
					else if (zipEntry.Name.Contains("main") && zipEntry.Name.Contains("hwv2"))
					{
						package.TivaPCIFirmwareFile = fullZipToPath;
					}
					else if (zipEntry.Name.Contains("main") && zipEntry.Name.Contains("hwv3"))
					{
						package.TivaNCCFirmwareFile = fullZipToPath;
					}
					else if (zipEntry.Name.Contains("font"))
					{
						package.FontDataFile = fullZipToPath;
					}
					else
					{
						this.WriteWarningToLog(string.Format("Firmware package contains unexpected file {0}. Skipped.", zipEntry.Name));
						continue;	// skip this file
					}

					this.WriteInformationToLog(string.Format("Extracting {0} to {1}", zipEntry.Name, tempFolder));

					// unzip the file
					const int bufferSize = 4096; // 4K is optimum
					byte[] buffer = new byte[bufferSize];
					Stream zipStream = zipFile.GetInputStream(zipEntry);

					using (FileStream streamWriter = File.Create(fullZipToPath))
					{
						// Copies the decompressed entry through the 4 KB buffer; the using block
						// closes the output file even if the copy throws.
						ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(zipStream, streamWriter, buffer);
					}

				}

			}
			catch (Exception ex)
			{
				this.WriteExceptionToLog(ex);

				if (package != null)
				{
					package.StellarisPCIFirmwareFile = "";
					package.TivaPCIFirmwareFile = "";
					package.TivaNCCFirmwareFile = "";
					package.FontDataFile = "";

				}
			}
			finally
			{
				if (zipFile != null)
				{
					zipFile.IsStreamOwner = true; // Makes close also shut the underlying stream
					zipFile.Close(); // Ensure we release resources
				}
			}

			// Returns the package in every case, possibly with empty paths; the caller decides
			// whether that is enough.
			return package;
		}

		/// <summary>
		/// Used during cleanup. A missing file, or an empty path left by a failed extraction,
		/// returns at once, and deletion errors are only logged so the remaining files are still
		/// removed.
		/// </summary>
		private void DeleteFileIfItExists(string filePath)
		{
			if (! File.Exists(filePath))
				return;

			try
			{
				File.Delete(filePath);
			}
			catch (Exception ex)
			{
				this.WriteExceptionToLog(ex);
			}
		}

		#endregion

		#region helpers

		/// <summary>
		/// Thin wrappers so that every message goes through the single Logger instance.
		/// </summary>
		private void WriteDebugToLog(string text)
		{
			this.Logger.Debug( text );
		}

		private void WriteInformationToLog(string text)
		{
			this.Logger.Information( text );
		}

		private void WriteWarningToLog(string text)
		{
			this.Logger.Warning( text );
		}

		private void WriteErrorToLog(string text)
		{
			this.Logger.Error( text );
		}

		private void WriteExceptionToLog(Exception ex)
		{
			this.Logger.Exception( ex );
		}

		/// <summary>
		/// Shared by the Status helpers below, which differ only in colours: red with white text
		/// for errors, green-yellow for success, and the control colour for info and reset.
		/// </summary>
		private void SetStatusTextAndColour(string text, System.Drawing.Color backColour, System.Drawing.Color foreColour)
		{
			this.tbErrorSuccess.BackColor = backColour;
			this.tbErrorSuccess.ForeColor = foreColour;
			this.tbErrorSuccess.Text = text;

			// force update
			Application.DoEvents();
		}

		private void StatusError(string str)
		{
			SetStatusTextAndColour( str, System.Drawing.Color.Red, System.Drawing.Color.White );
		}

		private void StatusSuccess(string str)
		{
			SetStatusTextAndColour(str, System.Drawing.Color.GreenYellow, System.Drawing.Color.Black);
		}

		private void StatusInfo(string str)
		{
			SetStatusTextAndColour(str, System.Drawing.SystemColors.Control, System.Drawing.Color.Black);
		}

		private void ResetStatus()
		{
			SetStatusTextAndColour( string.Empty, System.Drawing.SystemColors.Control, System.Drawing.Color.Black );
		}

		#endregion

		#region event handlers

		/// <summary>
		/// Raised by the dfuprog process for each output line. e.Data is null when the stream ends,
		/// and that event and empty lines are skipped.
		/// </summary>
		void OutputDataReceived(object sender, DataReceivedEventArgs e)
		{
			if (! string.IsNullOrEmpty(e.Data))
			{
				WriteInformationToLog(e.Data);
			}
		}

		#endregion

		#region background worker event handlers

		/// <summary>
		/// Worker-thread entry point. It finds exactly one unit, identifies it, extracts the
		/// archive passed as e.Argument, checks that the package holds the image for the unit's
		/// variant and the font data, then calls UpgradeFirmware. e.Result starts as a failed
		/// UpgradeResult, so every early return reports failure with a ResultMessage. Only the path
		/// that reaches the end sets Result to true.
		/// </summary>
		private void FirmwareUpgrader_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;

			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Starting firmware update process..."));

			// create an args object to save scanned parameters etc
			EdltFirmwareUpgradeArgs args = new EdltFirmwareUpgradeArgs();

			// CREATE SERIAL PORT OBJECT
			// create serialInterface object for use in all subsequent serial port transactions
			EdltSerialInterface serialInterface = new EdltSerialInterface();

			// register event handler
			serialInterface.LogData +=  SerialInterfaceLogData;

			// FORWARD DECLARATIONS
			// initialise result for communication errors etc
			e.Result = new UpgradeResult { Result = false };

			// ##################################################
			// DETECT EDLT UNITS
			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Searching for connected units..."));

			string portName = "";
			int numberOfUnits = 0;

			// FindUnit reports the port of a unit and how many were found; exactly one is required
			// to continue.
			serialInterface.FindUnit(out portName, out numberOfUnits);

			// Chooses singular or plural: 1 gives "Found 1 unit", while 0 or 2 give "units".
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Found {0} {1} connected to the computer.", numberOfUnits, (numberOfUnits == 1 ? "unit" : "units"))));

			if (numberOfUnits == 0)
			{
				// cannot find any eDLT units
				worker.ReportProgress(0, new EdltUpgradeProgressArgs("Failed to detect an eDLT unit connected to the computer.", Severity.Error));

				(e.Result as UpgradeResult).ResultMessage = "Failed to detect an eDLT unit connected to the computer.";
				return;
			}

			if (numberOfUnits > 1)
			{
				// found more than one eDLT
				worker.ReportProgress(0, new EdltUpgradeProgressArgs("Found more than one eDLT unit connected to the computer. The update cannot proceed when more than one unit is connected.", Severity.Error));

				(e.Result as UpgradeResult).ResultMessage = "More than one eDLT unit is connected to the computer.";
				return;
			}

			// save portName in args
			args.SerialPortName = portName;

			// increment progress
			worker.ReportProgress(1);

			// ##################################################
			// IDENTIFY UNIT
			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Identifying the connected unit..."));
			string hardwareVersion = "";
			string firmwareVersion = "";
			string message = "";

			// send Identify command in order to obtain firmware version
			if (! serialInterface.SendIdentifyCommand(portName, out hardwareVersion, out firmwareVersion, out message))
			{
				worker.ReportProgress(0, new EdltUpgradeProgressArgs("Time out waiting for the unit to respond.", Severity.Error));

				(e.Result as UpgradeResult).ResultMessage = message;
				return;
			}
	
			// save hardware version and firmware version in args
			args.HardwareVersion = hardwareVersion;
			args.FirmwareVersion = firmwareVersion;

			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Hardware version = {0}", args.HardwareVersion), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Firmware version = {0}", args.FirmwareVersion), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Variant = {0}", args.Variant), Severity.Information, true));

			// increment progress
			worker.ReportProgress(1);

			// ##################################################
			// UNZIP FIRMWARE PACKAGE
			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Extracting contents of firmware archive..."));

			// get firmware package filename (fromUnit control on dialog)
			args.FirmwareArchive = e.Argument as string;

			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Firmware archive = {0}", args.FirmwareArchive), Severity.Information, true));

			if (!File.Exists(args.FirmwareArchive))
			{
				worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Firmware archive \"{0}\" not found.", args.FirmwareArchive), Severity.Error));

				(e.Result as UpgradeResult).ResultMessage = "The selected firmware archive could not be found.";
				return;
			}

			EdltFirmwarePackage package = UnzipFirmwarePackage(args.FirmwareArchive);

			args.StellarisPCIFirmwareImage = package.StellarisPCIFirmwareFile;
			args.TivaPCIFirmwareImage = package.TivaPCIFirmwareFile;
			args.TivaNCCFirmwareImage = package.TivaNCCFirmwareFile;
			args.FontData = package.FontDataFile;
			args.UpgradeFirmwareVersion = package.PackageVersion;

			// save UpgradeArgs in Result
			(e.Result as UpgradeResult).UpgradeArgs = args;

			// check whether firmware package is compatible with the connected unit
			bool missingFile = (args.Variant == EdltVariant.StellarisPCI && string.IsNullOrWhiteSpace(args.StellarisPCIFirmwareImage))
				|| (args.Variant == EdltVariant.TivaPCI && string.IsNullOrWhiteSpace(args.TivaPCIFirmwareImage))
				|| (args.Variant == EdltVariant.TivaNCC && string.IsNullOrWhiteSpace(args.TivaNCCFirmwareImage))
				|| string.IsNullOrWhiteSpace(args.FontData);

			if (missingFile)
			{
				worker.ReportProgress(0, new EdltUpgradeProgressArgs("The selected firmware archive does not contain all the required files.", Severity.Error));

				(e.Result as UpgradeResult).ResultMessage = "The selected firmware archive is not compatible with the connected eDLT unit.";
				return;
			}

			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Stellaris (PCI) firmware = {0}", args.StellarisPCIFirmwareImage), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Tiva (PCI) firmware = {0}", args.TivaPCIFirmwareImage), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Tiva (NCC) firmware = {0}", args.TivaNCCFirmwareImage), Severity.Information, true));
			worker.ReportProgress(0, new EdltUpgradeProgressArgs(string.Format("Font data = {0}", args.FontData), Severity.Information, true));

			// increment progress
			worker.ReportProgress(1);

			// ##################################################
			// PERFORM UPGRADE FOR ALL EDLT TYPES
			worker.ReportProgress(0, new EdltUpgradeProgressArgs("Performing upgrade..."));

			try
			{
				// do the upgrade
				UpgradeFirmware(worker, args);
			}
			catch (Exception ex)
			{
				// The SuccessFlag entry comes only from UpgradeFirmware's no-restart path. Here
				// execution falls through, so Result becomes true and the restart message is kept.
				if (ex.Data.Contains("SuccessFlag"))
				{
					// means firmware update succeeded
					(e.Result as UpgradeResult).ResultMessage = "Firmware update SUCCEEDED. Please restart the eDLT by disconnecting and reconnecting C-Bus.";
				}
				else
				{
					// The exception is not rethrown, so RunWorkerCompleted sees no Error and reads
					// the failure from ResultMessage instead.
					WriteErrorToLog(ex.Message);
					(e.Result as UpgradeResult).ResultMessage = ex.Message;
					return;
				}

			}

			// increment progress
			worker.ReportProgress(1);

			// signal success!
			(e.Result as UpgradeResult).Result = true;
		}

		/// <summary>
		/// Runs on the UI thread for each ReportProgress call. The percentage argument is used as a
		/// step count added to the bar. An attached EdltUpgradeProgressArgs is logged at its
		/// severity and, unless LogOnly is set, also shown in the status box.
		/// </summary>
		private void FirmwareUpgrader_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// update the progress bar
			this.UpgradeProgress.Value += e.ProgressPercentage;

			// Bare ReportProgress(n) calls carry no state and only advance the bar.
			if (e.UserState != null)
			{
				EdltUpgradeProgressArgs args = e.UserState as EdltUpgradeProgressArgs;

				switch (args.Level)
				{
					case Severity.Debug:
						this.WriteDebugToLog(args.Message);
						break;
					case Severity.Information:
						this.WriteInformationToLog(args.Message);
						break;
					case Severity.Warning:
						this.WriteWarningToLog(args.Message);
						break;
					case Severity.Error:
						this.WriteErrorToLog(args.Message);
						break;
					default:	// unknown
						this.WriteInformationToLog(args.Message);
						break;
				}

				// always write to log, regardless of LogOnly flag
				if (! args.LogOnly)
				{
					// display update message
					this.StatusInfo(args.Message);
				}

			}

		}

		/// <summary>
		/// Runs on the UI thread when DoWork ends. It re-enables the controls and CanClose, works
		/// out success and a message, removes the extracted files when the result holds
		/// UpgradeArgs, shows a message box, and resets the bar and status.
		/// </summary>
		private void FirmwareUpgrader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.btnStartUpdate.Enabled = true;
			this.btnClose.Enabled = true;
			this.btnZip.Enabled = true;
			this.ForceFontUpgradeCheckBox.Enabled = true;
			this.tbFirmwareZip.Enabled = true;
			this.CanClose = true;

			Application.UseWaitCursor = false;
			Application.DoEvents();

			// determine result of the firmware update for the benefit of the user
			bool success;
			string message = string.Empty;

			if (e.Cancelled )
			{
				// this will never happen as cancelling the work is not implemented
				WriteInformationToLog("Firmware upgrade was cancelled by the user.");

				message = "The firmware upgrade was cancelled by the user.";
				success = false;
			}
			else
			{
				// exception handling
				if (e.Error != null)
				{
					WriteExceptionToLog(e.Error);
					message = e.Error.Message;
					success = false;
				}
				else
				{
					// exception or not, now check the success flag passed in the result
					UpgradeResult result = e.Result as UpgradeResult;

					// was the result a class type we recognise?
					if (result == null)
					{
						// A null result leaves the message empty, so the generic failure text is
						// shown.
						success = false;
					}
					else
					{
						// get success flag
						success = result.Result;

						// get result message (from error or edlt)
						message = string.IsNullOrWhiteSpace(result.ResultMessage) ? "" : result.ResultMessage;

						// remove temp files
						if (result.UpgradeArgs != null)
						{
							this.StatusInfo("Tidying up...");
							this.WriteInformationToLog("Tidying up...");

							this.WriteInformationToLog(string.Format("Deleting {0}", result.UpgradeArgs.StellarisPCIFirmwareImage));
							DeleteFileIfItExists(result.UpgradeArgs.StellarisPCIFirmwareImage);
							this.WriteInformationToLog(string.Format("Deleting {0}", result.UpgradeArgs.TivaPCIFirmwareImage));
							DeleteFileIfItExists(result.UpgradeArgs.TivaPCIFirmwareImage);
							this.WriteInformationToLog(string.Format("Deleting {0}", result.UpgradeArgs.TivaNCCFirmwareImage));
							DeleteFileIfItExists(result.UpgradeArgs.TivaNCCFirmwareImage);
							this.WriteInformationToLog(string.Format("Deleting {0}", result.UpgradeArgs.FontData));
							DeleteFileIfItExists(result.UpgradeArgs.FontData);

							// increment progress
							this.UpgradeProgress.Value += 1;
						}
					}
				}
			}

			// display final result
			if (success)
			{
				this.WriteInformationToLog("Firmware update SUCCEEDED.");

				// avoid display corruption
				WinUtil.FindAndMoveMsgBox("Firmware Update");

				// A blank message falls back to a default; the SuccessFlag path supplies its own
				// restart instruction instead.
				message = string.IsNullOrWhiteSpace(message) ? "Firmware update successful." : message;

				MessageBox.Show(this.FindForm(), message, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				this.WriteErrorToLog("Firmware update FAILED.");

				// avoid display corruption
				WinUtil.FindAndMoveMsgBox("Firmware Update");

				if (string.IsNullOrWhiteSpace(message))
				{
					MessageBox.Show(this.FindForm(), "The firmware update failed. The log file may contain additional information.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(this.FindForm(), string.Format("The firmware update failed due to the following issue:\r\n\r\n{0}\r\n\r\nThe log file may contain additional information.", message), "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// reset progress
			this.UpgradeProgress.Value = 0;
			this.ResetStatus();

			this.WriteInformationToLog("Firmware update process finished.");
		}

		#endregion


		#region serial interface event handlers

		/// <summary>
		/// Receives log entries raised by EdltSerialInterface and writes each at its matching
		/// level; unknown levels are logged as information.
		/// </summary>
		private void SerialInterfaceLogData(object sender, LogEntryArgs args)
		{
			if (args == null)
			{
				this.WriteErrorToLog("LogEntryArgs parameter is null");
				return;
			}

			switch (args.Level)
			{
				case Severity.Debug:
					this.WriteDebugToLog(args.Message);
					break;
				case Severity.Information:
					this.WriteInformationToLog(args.Message);
					break;
				case Severity.Warning:
					this.WriteWarningToLog(args.Message);
					break;
				case Severity.Error:
					this.WriteErrorToLog(args.Message);
					break;
				default:	// unknown
					this.WriteInformationToLog(args.Message);
					break;
			}
		}

		#endregion

		#region intercept plug/unplug events

		/// <summary>
		/// Watches device-change broadcasts. For arrivals and completed removals whose header marks
		/// a port, it reads the port name from the same lParam and logs it at debug level. Every
		/// message, handled or not, is then passed to base.WndProc so the form keeps its normal
		/// behaviour.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_DEVICECHANGE)
			{
				switch ((int)m.WParam)
				{
					case DBT_DEVICEARRIVAL:
						DEV_BROADCAST_HDR hdrarr = (DEV_BROADCAST_HDR)m.GetLParam(typeof(DEV_BROADCAST_HDR));
						if (hdrarr.dbch_devicetype == DBT_DEVTYP_PORT)
						{
							DEV_BROADCAST_PORT port = (DEV_BROADCAST_PORT)m.GetLParam(typeof(DEV_BROADCAST_PORT));
							this.WriteDebugToLog(string.Format("Port {0} ONLINE", port.dbcp_name));
						}
						break;
					case DBT_DEVICEREMOVECOMPLETE:
						DEV_BROADCAST_HDR hdrlost = (DEV_BROADCAST_HDR)m.GetLParam(typeof(DEV_BROADCAST_HDR));
						if (hdrlost.dbch_devicetype == DBT_DEVTYP_PORT)
						{
							DEV_BROADCAST_PORT lostPort = (DEV_BROADCAST_PORT)m.GetLParam(typeof(DEV_BROADCAST_PORT));
							this.WriteDebugToLog(string.Format("Port {0} OFFLINE", lostPort.dbcp_name ));
						}
						break;
				}
			}

			base.WndProc(ref m);
		}

		#endregion


		#region Designer code

		/// <summary>
		/// Tooltip provider created with the components container, so it is disposed together with
		/// the form.
		/// </summary>
		ToolTip ControlToolTips;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label lblZip;
		private System.Windows.Forms.TextBox tbFirmwareZip;
		private System.Windows.Forms.Button btnZip;
		private System.Windows.Forms.Button btnStartUpdate;
		private System.Windows.Forms.TextBox tbErrorSuccess;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblApplicationTitle;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblTopSeparator;
		private System.Windows.Forms.Label lblLoggingDisabled;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblBottomSeparator;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ProgressBar UpgradeProgress;

		/// <summary>
		/// Progress reporting is enabled in InitializeComponent, where its DoWork, ProgressChanged
		/// and RunWorkerCompleted events are wired to the handlers above.
		/// </summary>
		private System.ComponentModel.BackgroundWorker FirmwareUpgrader;
		private System.Windows.Forms.CheckBox ForceFontUpgradeCheckBox;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes components, including the tooltip provider, only on an explicit dispose
			// call.
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}
	
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmwareUpdater));
			this.lblZip = new System.Windows.Forms.Label();
			this.tbFirmwareZip = new System.Windows.Forms.TextBox();
			this.btnZip = new System.Windows.Forms.Button();
			this.btnStartUpdate = new System.Windows.Forms.Button();
			this.tbErrorSuccess = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblTopSeparator = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblApplicationTitle = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lblLoggingDisabled = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblBottomSeparator = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.UpgradeProgress = new System.Windows.Forms.ProgressBar();
			this.FirmwareUpgrader = new System.ComponentModel.BackgroundWorker();
			this.ForceFontUpgradeCheckBox = new System.Windows.Forms.CheckBox();
			this.ControlToolTips = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblZip
			// 
			this.lblZip.AutoSize = true;
			this.lblZip.Location = new System.Drawing.Point(8, 134);
			this.lblZip.Name = "lblZip";
			this.lblZip.Size = new System.Drawing.Size(93, 13);
			this.lblZip.TabIndex = 2;
			this.lblZip.Text = "Firmware archive:";
			// 
			// tbFirmwareZip
			// 
			this.tbFirmwareZip.Location = new System.Drawing.Point(8, 154);
			this.tbFirmwareZip.Name = "tbFirmwareZip";
			this.tbFirmwareZip.Size = new System.Drawing.Size(450, 21);
			this.tbFirmwareZip.TabIndex = 1;
			// 
			// btnZip
			// 
			this.btnZip.Location = new System.Drawing.Point(464, 152);
			this.btnZip.Name = "btnZip";
			this.btnZip.Size = new System.Drawing.Size(28, 25);
			this.btnZip.TabIndex = 2;
			this.btnZip.Text = "...";
			this.btnZip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnZip.UseVisualStyleBackColor = true;
			this.btnZip.Click += new System.EventHandler(this.btnZip_Click);
			// 
			// btnStartUpdate
			// 
			this.btnStartUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStartUpdate.Location = new System.Drawing.Point(323, 8);
			this.btnStartUpdate.Name = "btnStartUpdate";
			this.btnStartUpdate.Size = new System.Drawing.Size(89, 25);
			this.btnStartUpdate.TabIndex = 7;
			this.btnStartUpdate.Text = "Start Update";
			this.btnStartUpdate.UseVisualStyleBackColor = true;
			this.btnStartUpdate.Click += new System.EventHandler(this.btnStartUpdate_Click);
			// 
			// tbErrorSuccess
			// 
			this.tbErrorSuccess.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbErrorSuccess.ForeColor = System.Drawing.Color.White;
			this.tbErrorSuccess.Location = new System.Drawing.Point(8, 246);
			this.tbErrorSuccess.Multiline = true;
			this.tbErrorSuccess.Name = "tbErrorSuccess";
			this.tbErrorSuccess.ReadOnly = true;
			this.tbErrorSuccess.Size = new System.Drawing.Size(484, 59);
			this.tbErrorSuccess.TabIndex = 9;
			this.tbErrorSuccess.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.lblTopSeparator);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.lblApplicationTitle);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(502, 127);
			this.panel1.TabIndex = 10;
			// 
			// lblTopSeparator
			// 
			this.lblTopSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblTopSeparator.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblTopSeparator.Location = new System.Drawing.Point(0, 125);
			this.lblTopSeparator.Name = "lblTopSeparator";
			this.lblTopSeparator.Size = new System.Drawing.Size(502, 2);
			this.lblTopSeparator.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
			this.label5.Location = new System.Drawing.Point(28, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(313, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "NOTE: The eDLT must be powered by a C-Bus source";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(28, 28);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(457, 65);
			this.label4.TabIndex = 10;
			this.label4.Text = resources.GetString("label4.Text");
			// 
			// lblApplicationTitle
			// 
			this.lblApplicationTitle.AutoSize = true;
			this.lblApplicationTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
			this.lblApplicationTitle.Location = new System.Drawing.Point(4, 4);
			this.lblApplicationTitle.Name = "lblApplicationTitle";
			this.lblApplicationTitle.Size = new System.Drawing.Size(173, 16);
			this.lblApplicationTitle.TabIndex = 9;
			this.lblApplicationTitle.Text = "eDLT Firmware Updater";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 207);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(97, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "Upgrade progress:";
			// 
			// lblLoggingDisabled
			// 
			this.lblLoggingDisabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblLoggingDisabled.AutoSize = true;
			this.lblLoggingDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLoggingDisabled.ForeColor = System.Drawing.Color.Red;
			this.lblLoggingDisabled.Location = new System.Drawing.Point(371, 207);
			this.lblLoggingDisabled.Name = "lblLoggingDisabled";
			this.lblLoggingDisabled.Size = new System.Drawing.Size(121, 13);
			this.lblLoggingDisabled.TabIndex = 5;
			this.lblLoggingDisabled.Text = "Logging is DISABLED";
			this.lblLoggingDisabled.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblLoggingDisabled.Visible = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.lblBottomSeparator);
			this.panel2.Controls.Add(this.btnClose);
			this.panel2.Controls.Add(this.btnStartUpdate);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 313);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(502, 40);
			this.panel2.TabIndex = 13;
			// 
			// lblBottomSeparator
			// 
			this.lblBottomSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblBottomSeparator.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblBottomSeparator.Location = new System.Drawing.Point(0, 0);
			this.lblBottomSeparator.Name = "lblBottomSeparator";
			this.lblBottomSeparator.Size = new System.Drawing.Size(502, 2);
			this.lblBottomSeparator.TabIndex = 4;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(419, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 25);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// UpgradeProgress
			// 
			this.UpgradeProgress.Location = new System.Drawing.Point(8, 227);
			this.UpgradeProgress.Name = "UpgradeProgress";
			this.UpgradeProgress.Size = new System.Drawing.Size(484, 11);
			this.UpgradeProgress.Step = 1;
			this.UpgradeProgress.TabIndex = 6;
			// 
			// FirmwareUpgrader
			// 
			this.FirmwareUpgrader.WorkerReportsProgress = true;
			this.FirmwareUpgrader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FirmwareUpgrader_DoWork);
			this.FirmwareUpgrader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.FirmwareUpgrader_ProgressChanged);
			this.FirmwareUpgrader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.FirmwareUpgrader_RunWorkerCompleted);
			// 
			// ForceFontUpgradeCheckBox
			// 
			this.ForceFontUpgradeCheckBox.AutoSize = true;
			this.ForceFontUpgradeCheckBox.Location = new System.Drawing.Point(8, 181);
			this.ForceFontUpgradeCheckBox.Name = "ForceFontUpgradeCheckBox";
			this.ForceFontUpgradeCheckBox.Size = new System.Drawing.Size(155, 17);
			this.ForceFontUpgradeCheckBox.TabIndex = 3;
			this.ForceFontUpgradeCheckBox.Text = "Force font data installation";
			this.ControlToolTips.SetToolTip(this.ForceFontUpgradeCheckBox, "Select this option to force the installation of the eDLT font data (reinstall fon" +
        "t data)");
			this.ForceFontUpgradeCheckBox.UseVisualStyleBackColor = true;
			// 
			// FirmwareUpdater
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(502, 353);
			this.Controls.Add(this.ForceFontUpgradeCheckBox);
			this.Controls.Add(this.UpgradeProgress);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.lblLoggingDisabled);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.tbErrorSuccess);
			this.Controls.Add(this.btnZip);
			this.Controls.Add(this.tbFirmwareZip);
			this.Controls.Add(this.lblZip);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FirmwareUpdater";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " eDLT Firmware Updater";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FirmwareUpdaterFormClosing);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
