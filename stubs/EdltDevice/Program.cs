// Stands in for the eDLT unit on USB, as far as the firmware updater sees it: its "eDLT Diagnostic Interface",
// a serial device. It opens a pseudo-terminal, announces it the way udev does, as a link named after the
// device's description in $EDLT_SERIAL_BY_ID (else eDLTDevice/by-id in the temp folder), prints the link's path and answers the
// commands of EDLTCommon.EdltFirmware from the state in DeviceState: id, nv, nu (NCC update: the NCC reads
// 0.0.0 until the unit restarts), rs (restart: silent for a few seconds, then the NCC runs the embedded
// version); anything else gets "COMMAND NOT VALID". In DFU mode (set by dfuprog -m) the interface is silent.
// Runs until it is killed.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

static class Program
{
    const int O_RDWR = 2, O_NOCTTY = 0x100;
    [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
    [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
    [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
    [DllImport("libc")] static extern IntPtr ptsname(int fd);
    [DllImport("libc", SetLastError = true)] static extern int read(int fd, byte[] buf, IntPtr count);
    [DllImport("libc", SetLastError = true)] static extern int write(int fd, byte[] buf, IntPtr count);
    [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);

    static int master;
    static DateTime silentUntil;

    static int Main()
    {
        var state = DeviceState.Load();
        if (state == null)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(DeviceState.FileName));
            state = new[] { "Manufacturer: stand-in", "Product: eDLT Virtual Module", "Serial Number: 00000001", "HW Version: 3.0",
                "FW Version: 1.6.0", "Unit Address: 1", "NCC current version: 1.0.0", "NCC embedded version: 1.0.0" }.ToList();
            DeviceState.Save(state);
        }

        master = posix_openpt(O_RDWR | O_NOCTTY);
        if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
        {
            Console.Error.WriteLine("EdltDevice: no pseudo-terminal (errno {0})", Marshal.GetLastWin32Error());
            return 1;
        }
        string slave = Marshal.PtrToStringAnsi(ptsname(master));

        string folder = Environment.GetEnvironmentVariable("EDLT_SERIAL_BY_ID") ?? Path.Combine(Path.GetTempPath(), "eDLTDevice", "by-id");
        Directory.CreateDirectory(folder);
        string link = Path.Combine(folder, string.Format("usb-eDLT_Diagnostic_Interface_{0}-if00-port0", DeviceState.Get(state, "Serial Number")));
        File.Delete(link);
        symlink(slave, link);
        Console.WriteLine(link);

        var buffer = new byte[256];
        var command = new StringBuilder();
        while (true)
        {
            int n = read(master, buffer, (IntPtr)buffer.Length);
            if (n <= 0)
            {
                // nobody has the port open
                Thread.Sleep(50);
                continue;
            }
            for (int i = 0; i < n; i++)
            {
                if (buffer[i] != '\r') { command.Append((char)buffer[i]); continue; }
                Answer(command.ToString().Trim());
                command.Clear();
            }
        }
    }

    static void Answer(string command)
    {
        var state = DeviceState.Load();
        if (command.Length == 0 || state == null || DeviceState.Get(state, "DFU mode") == "yes" || DateTime.Now < silentUntil)
            return;

        switch (command)
        {
            case "id":
                Reply(state.Where(l => !l.StartsWith("NCC") && !l.StartsWith("DFU")).ToArray());
                break;
            case "nv":
                Reply(state.Where(l => l.StartsWith("NCC")).ToArray());
                break;
            case "nu":
                DeviceState.Set(state, "NCC current version", "0.0.0");
                DeviceState.Save(state);
                Reply("Updating NCC Firmware..", "Update Started");
                break;
            case "rs":
                silentUntil = DateTime.Now.AddSeconds(3);
                if (DeviceState.Get(state, "NCC current version") == "0.0.0")
                    DeviceState.Set(state, "NCC current version", DeviceState.Get(state, "NCC embedded version"));
                DeviceState.Save(state);
                break;
            default:
                Reply("COMMAND NOT VALID");
                break;
        }
    }

    static void Reply(params string[] lines)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(string.Concat(lines.Select(l => l + "\r\n")));
        write(master, bytes, (IntPtr)bytes.Length);
    }
}
