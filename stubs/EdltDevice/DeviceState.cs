// Stands in for the eDLT unit's memory, shared by the device stand-in (EdltDevice) and the dfuprog stand-in:
// a text file of "Key: value" lines ($EDLT_DEVICE_STATE, else eDLTDevice/state.txt in the temp folder).
// The lines are what the unit reports to "id" and "nv"; keys starting with "DFU" are the flashing tool's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class DeviceState
{
    public static string FileName
    {
        get { return Environment.GetEnvironmentVariable("EDLT_DEVICE_STATE") ?? Path.Combine(Path.GetTempPath(), "eDLTDevice", "state.txt"); }
    }

    public static List<string> Load()
    {
        return File.Exists(FileName) ? File.ReadAllLines(FileName).Where(l => l.Contains(":")).ToList() : null;
    }

    public static void Save(List<string> state)
    {
        File.WriteAllLines(FileName, state);
    }

    public static string Get(List<string> state, string key)
    {
        string line = state.FirstOrDefault(l => l.StartsWith(key + ":"));
        return line == null ? null : line.Substring(key.Length + 1).Trim();
    }

    public static void Set(List<string> state, string key, string value)
    {
        int i = state.FindIndex(l => l.StartsWith(key + ":"));
        if (value == null) { if (i >= 0) state.RemoveAt(i); }
        else if (i >= 0) state[i] = key + ": " + value;
        else state.Add(key + ": " + value);
    }
}
