// Stands in for dfuprog.exe, the tool that flashes an eDLT unit over USB DFU. It takes the arguments the firmware
// updater passes (-m; -z -c -l N; -z -b [-r] -a 0 -f FONT; -b -a ADDR -r -f IMAGE), checks them against the unit
// in DeviceState and writes what it flashes there: -m switches the unit to DFU mode, -c clears N bytes (whole
// 64 KiB blocks) of data flash, -z -b writes the font into the cleared flash, -b writes the firmware image at the
// variant's address (0x2000 hardware 1, 0x4000 hardware 2 and 3) and the unit then reports the image's version
// (the first X.Y.Z in the image; "NCC X.Y.Z" in it is the embedded NCC firmware); -r resets the unit out of
// DFU mode. Exit code 0 on success, 1 with a message on any fault.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

static class Program
{
    static int Main(string[] args)
    {
        bool m = false, z = false, c = false, b = false, r = false;
        string length = null, address = null, file = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "-m": m = true; break;
                case "-z": z = true; break;
                case "-c": c = true; break;
                case "-b": b = true; break;
                case "-r": r = true; break;
                case "-l": length = i + 1 < args.Length ? args[++i] : null; break;
                case "-a": address = i + 1 < args.Length ? args[++i] : null; break;
                case "-f": file = i + 1 < args.Length ? args[++i] : null; break;
                default: return Fail("unknown argument " + args[i]);
            }
        }
        if ((m ? 1 : 0) + (c ? 1 : 0) + (b ? 1 : 0) != 1)
            return Fail("one of -m, -c, -b expected");

        var state = DeviceState.Load();
        if (state == null)
            return Fail("no eDLT unit found");
        if (m)
        {
            DeviceState.Set(state, "DFU mode", "yes");
            DeviceState.Save(state);
            Console.WriteLine("Unit switched to DFU mode.");
            return 0;
        }
        if (DeviceState.Get(state, "DFU mode") != "yes")
            return Fail("no unit in DFU mode");

        long cleared;
        if (c)
        {
            if (!z || !long.TryParse(length, out cleared) || cleared <= 0 || cleared % 65536 != 0)
                return Fail("-z -c -l needs a length of whole 64 KiB blocks");
            DeviceState.Set(state, "DFU cleared bytes", length);
        }
        else if (file == null || !File.Exists(file))
            return Fail("image file not found: " + file);
        else if (z)
        {
            if (address != "0" || !long.TryParse(DeviceState.Get(state, "DFU cleared bytes"), out cleared) || new FileInfo(file).Length > cleared)
                return Fail("font data must go at address 0 into cleared flash");
            DeviceState.Set(state, "DFU cleared bytes", null);
            DeviceState.Set(state, "DFU font bytes", new FileInfo(file).Length.ToString());
        }
        else
        {
            string hardware = DeviceState.Get(state, "HW Version") ?? "1.0";
            string expected = hardware.StartsWith("1.") ? "0x2000" : "0x4000";
            if (address != expected)
                return Fail(string.Format("hardware {0} takes its firmware at {1}, not {2}", hardware, expected, address));

            string image = Encoding.ASCII.GetString(File.ReadAllBytes(file));
            Match version = Regex.Match(image, @"\d+\.\d+\.\d+");
            if (!version.Success)
                return Fail("image carries no firmware version");
            DeviceState.Set(state, DeviceState.Get(state, "FW Version") != null ? "FW Version" : "Version", version.Value);
            Match ncc = Regex.Match(image, @"NCC (\d+\.\d+\.\d+)");
            if (ncc.Success)
                DeviceState.Set(state, "NCC embedded version", ncc.Groups[1].Value);
        }
        if (r)
            DeviceState.Set(state, "DFU mode", null);
        DeviceState.Save(state);
        Console.WriteLine("Done.");
        return 0;
    }

    static int Fail(string message)
    {
        Console.WriteLine("dfuprog: " + message);
        return 1;
    }
}
