using System;
using System.Linq;


namespace EDLTCommon
{
    /// <summary>
    /// Shared constants and helpers for talking to eDLT interfaces over their serial port. It holds
    /// the command strings, the ID response keys, the update message text and the version
    /// comparison used to decide whether a unit's firmware is older than the toolkit's.
    /// </summary>
    public static class EdltFirmware
    {
        /// <summary>
        /// Update this and all of the individual toolkit versions each time the Toolkit Installer pacakges firmware updates.
        /// </summary>
        public const string PackageVersion = "1.7.0";

        /// <summary>
        /// Update this each time a new EDLT Firmware is released.
        /// </summary>
        public const string ToolkitFirmwareVersion1 = "1.7.0";
        /// <summary>
        /// Update this each time a new EDLT Firmware is released.
        /// </summary>
        public const string ToolkitFirmwareVersion2 = "1.7.0";
        /// <summary>
        /// Update this each time a new EDLT Firmware is released.
        /// </summary>
        public const string ToolkitFirmwareVersion3 = "1.7.0";

        /// <summary>
        /// Listed from oldest to newest. The newest entry matches the current toolkit firmware
        /// version.
        /// </summary>
        public static readonly string[] FontData1Versions = new string[]{
            "1.0.0",
            "1.1.0",
            "1.2.0",
            "1.3.0",
            "1.4.0",
            "1.5.0",
            "1.6.0",
            "1.7.0"
        };

        /// <summary>
        /// Used in the ID response from an EDLT to identify the unit is a Stellaris type.
        /// </summary>
        public const int HardwareVersionStellaris = 1;

        /// <summary>
        /// Used in the ID response from an EDLT to identify the unit is a Tiva PCI type.
        /// </summary>
        public const int HardwareVersionTivaPCI = 2;

        /// <summary>
        /// Used in the ID response from an EDLT to identify the unit is a Tiva NCC type.
        /// </summary>
        public const int HardwareVersionTivaNCC = 3;

        /// <summary>
        /// The eDLT Diagnostic Interface presents itself as a USB-Serial (FTDI) device to the host PC. The Windows driver installer sets the description using a combination of the eDLT VID, PID, and the serial number of the interface.
        /// </summary>
        public const string SerialPortDescription = "eDLT Diagnostic Interface";

        /// <summary>
        /// Sent to the eDLT interface to solicit it's firmware version and other informatiohn along with it's serial number.
        /// </summary>
        public const string IdentificationCommand = "id\r";

        /// <summary>
        /// Sent to Stellarsi eDLT Interface devices to request that it reply with it's currently installed NCC Firmware version.
        /// </summary>
        public const string NccVersionCommand = "nv\r";

        /// <summary>
        /// Sent to Stellaris eDLT Interface devices that are presenting a NCC Update Prompt Indication to the user. Will cause the device to install it's packaged NCC firmware to the NCC interface board. The NCC Update Prompt Indication will be dismissed when the NCC Interface sends it's Version Response indicating the successful installation of the updated firmware. It is recommended that following every NCC Firmware update, the eDLT Interface be restarted by the user.
        /// </summary>
        public const string NccUpdateCommand = "nu\r";

        /// <summary>
        /// Sent to the eDLT interface to instruct it to restart. It will become unresponsive during the restart process which takes approximately 20 seconds.
        /// </summary>
        public const string RestartCommand = "rs\r";
        
        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Manufacturer' key will describe the maker of the unit.
        /// </summary>
        public const string ManufacturerKey1 = "Manufacturer";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Model' key will describe the unit as an eDLT Interface.
        /// </summary>
        public const string ModelKey1 = "Model";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Serial Number' key will describe the unique serial number of the unit.
        /// </summary>
        public const string SerialNumberKey1 = "Serial Number";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Version' key will describe the installed version of the firmware. The version is of the form 'X.Y.Z' where X is a major update, Y is a minor update, and Z is a bug fix.
        /// </summary>
        public const string FirmwareVersionKey1 = "Version";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Authors' key will describe the names of people who wrote the firmware. This is a customary comma separated list of each person.
        /// </summary>
        public const string AuthorsKey1 = "Authors";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Cpu_Speed' key will describe the CPU speed of the eDLT Interface board.
        /// </summary>
        public const string CpuSpeedKey1 = "Cpu_Speed";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Unit Address' key will describe unit address of the eDLT Interface board on the C-Bus network.
        /// </summary>
        public const string UnitAddressKey1 = "Unit Address";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Manufacturer' key will describe the maker of the unit.
        /// </summary>
        public const string ManufacturerKey2 = "Manufacturer";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Model' key will describe the unit as an eDLT Virtual Module.
        /// </summary>
        public const string ModelKey2 = "Product";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Serial Number' key will describe the unique serial number of the unit.
        /// </summary>
        public const string SerialNumberKey2 = "Serial Number";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'HW Version' key will describe the installed hardware version of the eDLT Virtual Module PCB. The version is of the form 'X.Y' where X is a major change, and Y is a minor change.
        /// </summary>
        public const string HardwareVersionKey2 = "HW Version";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'FW Version' key will describe the installed version of the firmware. The version is of the form 'X.Y.Z' where X is a major update, Y is a minor update, and Z is a bug fix.
        /// </summary>
        public const string FirmwareVersionKey2 = "FW Version";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Authors' key will describe the names of people who wrote the firmware. This is a customary comma separated list of each person.
        /// </summary>
        public const string AuthorsKey2 = "Authors";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Cpu_Speed' key will describe the CPU speed of the eDLT Interface board.
        /// </summary>
        public const string CpuSpeedKey2 = "Cpu_Speed";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Unit Address' key will describe unit address of the eDLT Interface board on the C-Bus network.
        /// </summary>
        public const string UnitAddressKey2 = "Unit Address";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Manufacturer' key will describe the maker of the unit.
        /// </summary>
        public const string ManufacturerKey3 = "Manufacturer";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Product' key will describe the unit as an eDLT Virtual Module.
        /// </summary>
        public const string ProductKey3 = "Product";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Serial Number' key will describe the unique serial number of the unit.
        /// </summary>
        public const string SerialNumberKey3 = "Serial Number";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'HW Version' key will describe the installed hardware version of the eDLT Virtual Module PCB. The version is of the form 'X.Y' where X is a major change, and Y is a minor change.
        /// </summary>
        public const string HardwareVersionKey3 = "HW Version";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'FW Version' key will describe the installed version of the firmware. The version is of the form 'X.Y.Z' where X is a major update, Y is a minor update, and Z is a bug fix.
        /// </summary>
        public const string FirmwareVersionKey3 = "FW Version";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'CPU Speed' key will describe the CPU speed of the eDLT Interface board.
        /// </summary>
        public const string CpuSpeedKey3 = "CPU Speed";

        /// <summary>
        /// The ID response will contain information about the eDLT interface. The 'Unit Address' key will describe unit address of the eDLT Interface board on the C-Bus network.
        /// </summary>
        public const string UnitAddressKey3 = "Unit Address";

        /// <summary>
        /// The response to an NCC Version request will contain the text 'NCC current version'. It denotes that the response will contain the identifieid of the currently installed NCC firmware.
        /// </summary>
        public const string NccCurrentVersion = "NCC current version";

        /// <summary>
        /// The response to an NCC Version request will contain the text 'NCC embedded version'. It denotes that the response will contain the identifieid of the NCC firmware personality packaged with the Stellaris eDLT Interface firmware.
        /// </summary>
        public const string NccEmbeddedVersion = "NCC embedded version";

        /// <summary>
        /// The response to an NCC Update request will contain the text 'Updating NCC Firmware..'. 
        /// </summary>
        public const string NccUpdateUpdating = "Updating NCC Firmware..";

        /// <summary>
        /// The response to an NCC Update request will normally contain the text 'Update Started'. 
        /// </summary>
        public const string NccUpdateStarted = "Update Started";

        /// <summary>
        /// The response to an NCC Update request will sometimes contain the text 'Update Complete'. This seems to be an erroneous response - but can be ignored.
        /// </summary>
        public const string NccUpdateComplete = "Update Complete";

        /// <summary>
        /// Sent to an eDLT interface in response to a command that is not understood.
        /// </summary>
        public const string InvalidCommand = "COMMAND NOT VALID";

        /// <summary>
        /// The critical update ID.
        /// </summary>
        public const int CriticalUpdateId = 70000;

        /// <summary>
        /// The critical update title.
        /// </summary>
        public const string CriticalUpdateTitle = "Critical Update Available";

        /// <summary>
        /// The critical update text.
        /// </summary>
        public const string CriticalUpdateText = "The eDLT unit you are accessing at unit address {0} is using outdated firmware version {1}.{2}.{3}.\r\n\r\nIt is highly recommended you update this unit to the current Toolkit firmware version {4}.\r\n\r\nThe firmware updater application can be accessed through the Tools menu in the C-Bus Toolkit menu bar.";

        public const string FirmwarePackagePassword = "eDLT";

        public static bool IsToolkitFirmwareNewer(string toolkitFirmwareVersion, string unitFirmwareVersion)
        {
            // Split throws on a null version, so callers must pass non-null text to either string
            // overload.
            var toolkitParameters = toolkitFirmwareVersion.Split('.');
            var unitParameters = unitFirmwareVersion.Split('.');
            if (toolkitParameters.Length >= 3 && unitParameters.Length >= 3)
            {
                int toolkitMajor;
                int toolkitMinor;
                int toolkitRelease;
                int unitMajor;
                int unitMinor;
                int unitRelease;

                // Every field of both versions must parse as an integer, or no update is reported.
                // "1.7.0-beta" fails here because its third field is not numeric. Leading and
                // trailing whitespace around a field is accepted by TryParse.
                if (Int32.TryParse(toolkitParameters[0], out toolkitMajor) && Int32.TryParse(toolkitParameters[1], out toolkitMinor) && Int32.TryParse(toolkitParameters[2], out toolkitRelease) && Int32.TryParse(unitParameters[0], out unitMajor) && Int32.TryParse(unitParameters[1], out unitMinor) && Int32.TryParse(unitParameters[2], out unitRelease))
                {
                    return IsToolkitFirmwareNewer(toolkitMajor, toolkitMinor, toolkitRelease, unitMajor, unitMinor, unitRelease);
                }
            }

            // A version that cannot be read is treated as not needing an update, so malformed ID
            // responses never raise the update prompt.
            return false;
        }

        /// <summary>
        /// Compares a unit's reported version against the toolkit's current firmware constant. The
        /// reply from the unit is the only input, so the same parsing rules and null requirement
        /// apply as in the two-string overload.
        /// </summary>
        public static bool IsToolkitFirmwareNewer(string unitVersion)
        {
            var parameters = unitVersion.Split('.');
            if (parameters.Length >= 3)
            {
                // Find out which firmware to check against
                int major;
                // The major number is parsed here only to choose the version to compare against.
                // The full three-field parse and the comparison happen in the overload called
                // below.
                if (Int32.TryParse(parameters[0], out major))
                {
                    // currently all interfaces use the same version (for now)
                    var toolkitFirmwareVersion = major == 1 ? ToolkitFirmwareVersion1 : ToolkitFirmwareVersion1;

                    // Returns false when any field fails to parse in that overload, even though
                    // the major number already parsed here.
                    return IsToolkitFirmwareNewer(toolkitFirmwareVersion, unitVersion);
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the two versions field by field, most significant first, so a higher major
        /// outweighs any minor or release. For toolkit 1.7.0 against unit 1.6.9 it returns true.
        /// Against unit 1.7.0 or 2.0.0 it returns false, so an equal or newer unit is never
        /// flagged.
        /// </summary>
        public static bool IsToolkitFirmwareNewer(int toolkitMajor, int toolkitMinor, int toolkitRelease, int unitMajor, int unitMinor, int unitRelease)
        {
            if (toolkitMajor > unitMajor)
            {
                return true;
            }
            else if (toolkitMajor == unitMajor && toolkitMinor > unitMinor)
            {
                return true;
            }
            else if (toolkitMajor == unitMajor && toolkitMinor == unitMinor && toolkitRelease > unitRelease)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses "X.Y.Z" into its three numbers and returns whether all three were read. Fields
        /// after the third are ignored.
        /// </summary>
        public static bool SplitFirmwareVersion(string firmwareVersion, out int major, out int minor, out int release)
        {
            // Out parameters must be assigned before any return. -1 marks a field that was never
            // reached.
            major = -1;
            minor = -1;
            release = -1;

            var parameters = firmwareVersion.Split('.');
            if (parameters.Length >= 3)
            {
                // On failure the outputs are partly filled and should not be used. TryParse sets
                // the field it failed on to 0, fields before it keep their parsed values, and
                // fields after it stay -1 because the && stops early. For "1.x.3" the result is
                // major 1, minor 0 and release -1.
                if (Int32.TryParse(parameters[0], out major) && Int32.TryParse(parameters[1], out minor) && Int32.TryParse(parameters[2], out release))
                {
                    // Negative numbers such as "-1.0.0" parse successfully, so a true result does
                    // not guarantee non-negative fields.
                    return true;
                }
            }

            return false;
        }
    }
}
