/*
 * Finds an eDLT unit's USB-serial port and runs its text commands. The Send*Command methods go
 * through Query, which goes through Send. Send returns null when the port cannot be used and an
 * empty list when the unit stays silent. Query turns silence or an "invalid command" reply into
 * null plus a message. Value then reads "Key: value" lines from what is left, giving "" when the
 * reply is null. Each public command reports success as an empty message, and no port is held
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using GlobalCommon;

namespace EDLTCommon
{
    /// <summary>
    /// The eDLT Diagnostic Interface: a USB-serial port on which the unit answers the commands of EdltFirmware
    /// with "Key: value" lines. Each command opens the port, writes the command, reads the reply lines until the
    /// unit falls silent and closes the port again.
    /// </summary>
    public class EdltSerialInterface
    {
        /// <summary>
        /// The port is always opened at 115200 baud, no parity, 8 data bits and one stop bit.
        /// </summary>
        const int BaudRate = 115200;
        /// <summary>
        /// In milliseconds. It is used as both the read and the write timeout, so one second
        /// without a complete line ends a reply in Send.
        /// </summary>
        const int ReplyTimeout = 1000;

        /// <summary>
        /// Raised by Log for every sent command, every received line and every communication error;
        /// nothing is reported when no one subscribes.
        /// </summary>
        public event EventHandler<LogEntryArgs> LogData;

        /// <summary>
        /// Counts the serial ports described as the eDLT Diagnostic Interface and returns the last one found.
        /// Windows names the description in its device list; Linux in the port's link under /dev/serial/by-id
        /// (the folder EDLT_SERIAL_BY_ID names, if set), spaces written as underscores.
        /// </summary>
        public void FindUnit(out string portName, out int count)
        {
            // These stay "" and 0 when no listed port carries the description, so callers test
            // count before using portName.
            portName = "";
            count = 0;

            var ports = new List<KeyValuePair<string, string>>();
            // A backslash separator picks the Windows branch, which asks WMI for devices whose
            // name holds "(COM". Any other platform lists the by-id links instead.
            if (Path.DirectorySeparatorChar == '\\')
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'"))
                    foreach (ManagementBaseObject device in searcher.Get())
                    {
                        string name = (string)device["Name"];
                        // The key is the port name cut out of the device name: "USB Serial (COM7)"
                        // gives "COM7)" after the "(" and then "COM7" after TrimEnd. The full
                        // device name is kept for matching.
                        ports.Add(new KeyValuePair<string, string>(name.Substring(name.LastIndexOf("(COM") + 1).TrimEnd(')'), name));
                    }
            }
            else
            {
                string folder = Environment.GetEnvironmentVariable("EDLT_SERIAL_BY_ID") ?? "/dev/serial/by-id";
                if (Directory.Exists(folder))
                    foreach (string link in Directory.GetFileSystemEntries(folder))
                        ports.Add(new KeyValuePair<string, string>(link, Path.GetFileName(link).Replace('_', ' ')));
            }

            // Every match overwrites portName, so the last one wins, and count tells the caller
            // whether there were none or several.
            foreach (var port in ports.Where(p => p.Value.Contains(EdltFirmware.SerialPortDescription)))
            {
                Log(Severity.Debug, string.Format("Found {0} on {1}", port.Value, port.Key));
                portName = port.Key;
                count++;
            }
        }

        public bool SendIdentifyCommand(string portName, out string hardwareVersion, out string firmwareVersion, out string message)
        {
            // When Query fails, reply is null and message is set. Value then yields "" for every
            // key, and the checks below keep that message.
            var reply = Query(portName, EdltFirmware.IdentificationCommand, out message);
            hardwareVersion = Value(reply, EdltFirmware.HardwareVersionKey2);
            // The firmware version is looked up under Key2 first and falls back to Key1 only when
            // Key2 gives nothing.
            firmwareVersion = Value(reply, EdltFirmware.FirmwareVersionKey2);
            if (firmwareVersion.Length == 0)
                firmwareVersion = Value(reply, EdltFirmware.FirmwareVersionKey1);

            // The reply != null test makes sure this only adds a message to a reply that arrived,
            // so a Query error is never overwritten.
            if (reply != null && firmwareVersion.Length == 0)
                message = "The unit did not report its firmware version.";
            return message.Length == 0;
        }

        public bool SendIdentifyNccCommand(string portName, out string currentVersion, out string embeddedVersion, out string message)
        {
            var reply = Query(portName, EdltFirmware.NccVersionCommand, out message);
            currentVersion = Value(reply, EdltFirmware.NccCurrentVersion);
            embeddedVersion = Value(reply, EdltFirmware.NccEmbeddedVersion);

            // Either version alone is enough; the command fails only when both are missing.
            if (reply != null && currentVersion.Length == 0 && embeddedVersion.Length == 0)
                message = "The unit did not report its NCC firmware versions.";
            return message.Length == 0;
        }

        public bool SendUpdateNccCommand(string portName, out string message)
        {
            var reply = Query(portName, EdltFirmware.NccUpdateCommand, out message);

            // Any line holding the started, complete or updating text counts as the unit taking
            // the update.
            if (reply != null && !reply.Any(l => l.Contains(EdltFirmware.NccUpdateStarted) || l.Contains(EdltFirmware.NccUpdateComplete) || l.Contains(EdltFirmware.NccUpdateUpdating)))
                message = "The unit did not start the NCC firmware update.";
            return message.Length == 0;
        }

        /// <summary>The unit goes silent while it restarts: no reply is awaited.</summary>
        public bool SendRestartCommand(string portName, out string message)
        {
            // With awaitReply false, Send returns an empty list right after the write, so non-null
            // means the command was written.
            return Send(portName, EdltFirmware.RestartCommand, false, out message) != null;
        }

        /// <summary>
        /// The first line starting with the key and a colon wins. For key "K", the line "K: 1.2 "
        /// gives "1.2". A missing line or a null reply gives "".
        /// </summary>
        static string Value(List<string> reply, string key)
        {
            string prefix = key + ":";
            string line = reply == null ? null : reply.FirstOrDefault(l => l.StartsWith(prefix));
            return line == null ? "" : line.Substring(prefix.Length).Trim();
        }

        List<string> Query(string portName, string command, out string message)
        {
            var reply = Send(portName, command, true, out message);
            // An empty list means a full ReplyTimeout passed with no non-blank line.
            if (reply != null && reply.Count == 0)
            {
                message = "Time out waiting for the unit to respond.";
                return null;
            }
            // Any line containing the invalid-command marker rejects the whole reply.
            if (reply != null && reply.Any(l => l.Contains(EdltFirmware.InvalidCommand)))
            {
                message = string.Format("The unit did not accept the command \"{0}\".", command.Trim());
                return null;
            }
            return reply;
        }

        List<string> Send(string portName, string command, bool awaitReply, out string message)
        {
            message = "";
            var reply = new List<string>();
            try
            {
                // The using block closes the port on every path, including a read timeout or an
                // exception from Open or Write.
                using (var port = new SerialPort(portName, BaudRate, Parity.None, 8, StopBits.One) { ReadTimeout = ReplyTimeout, WriteTimeout = ReplyTimeout, NewLine = "\n" })
                {
                    port.Open();
                    // Drops bytes left from earlier traffic, so only the reply to this command is
                    // collected.
                    port.DiscardInBuffer();
                    Log(Severity.Debug, string.Format("{0} << {1}", portName, command.Trim()));
                    port.Write(command);

                    try
                    {
                        // The loop has no other exit: it ends only when ReadLine times out. Blank
                        // lines are skipped and not stored.
                        while (awaitReply)
                        {
                            string line = port.ReadLine().Trim();
                            if (line.Length == 0)
                                continue;
                            Log(Severity.Debug, string.Format("{0} >> {1}", portName, line));
                            reply.Add(line);
                        }
                    }
                    catch (TimeoutException)
                    {
                        // the unit has said all it will say
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure to open, write or read (other than the timeout above) turns into
                // null. This lets Query tell a dead port (null) from a silent unit (empty list).
                message = string.Format("Unable to communicate with the unit on {0}: {1}", portName, ex.Message);
                Log(Severity.Error, message);
                return null;
            }
            return reply;
        }

        void Log(Severity level, string text)
        {
            // The handler is copied to a local, so an unsubscribe between the null test and the
            // call cannot leave it null.
            var handler = LogData;
            if (handler != null)
                handler(this, new LogEntryArgs(text, level));
        }
    }
}
