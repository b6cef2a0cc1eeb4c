/*
 * Keeps five process-wide display and sort flags that are loaded from the current user's registry
 * preferences key. The static constructor runs UpdateValues once, before any member is first used,
 * so the flags match the stored preferences from the start. Calling UpdateValues again re-reads
 * them. A flag is true only when its value exists and is greater than zero. When the preferences
 * key is missing, every flag keeps its current value, which is false on the first load. The
 * setters change only the in-memory value and nothing here writes back to the registry.
 */
using Microsoft.Win32;

namespace CBusLogicModel
{
    public static  class GlobalSoftwareParameters
    {
        /// <summary>
        /// These backing fields start false, and they stay false when the key or a value is absent
        /// on the first load.
        /// </summary>
        static bool _displayHex = false;
        static bool _displayAddressValue = false;
        static bool _sortModeApplications = false;
        static bool _sortModeGroups = false;
        static bool _sortModeLevels = false;
        /// <summary>
        /// Value names read from the preferences key by UpdateValues.
        /// </summary>
        private const string DISPLAY_HEX_KEY = "DisplayHexAddress";
        private const string DISPLAY_ADDRESS_VALUE_KEY = "DisplayAddressValue";
        private const string SORTMODE_APPLICATIONS = "SortModeApplications";
        private const string SORTMODE_GROUPS = "SortModeGroups";
        private const string SORTMODE_LEVELS = "SortModeLevels";
        private const string CISREGPATH_CIS = "Software\\Lorsalix Integrated Systems\\";
        private const string CISREGPATH_KIPPER = "Software\\Lorsalix Integrated Systems\\C-Bus Installation Software\\3.0\\";
        private const string CISREGPATH_CGATE = "Software\\Lorsalix Integrated Systems\\C-Gate\\CurrentVersion\\";
        private const string CISREGPATH_GLOBAL = "Software\\Lorsalix Integrated Systems\\Global\\";
        private const string CISREGPATH_CIRCA = "Software\\Lorsalix Integrated Systems\\Circa\\";
        private const string CISREGPATH_MARPA = "Software\\Lorsalix Integrated Systems\\Marpa\\";
        /// <summary>
        /// The only subkey UpdateValues opens, relative to HKEY_CURRENT_USER.
        /// </summary>
        private const string CISREGPATH_GLOBAL_PREF = "Software\\Lorsalix Integrated Systems\\Global\\Preferences\\";
        private const string REGKEY_ALLOWEXCEPTIONCANCEL = "AllowExceptionCancel";


        /// <summary>
        /// Runs once per process, before the first access to any static member.
        /// </summary>
        static GlobalSoftwareParameters()
        {
            UpdateValues();
        }

        // Update a list of selected configuration parameters
        public static void UpdateValues()
        {
            RegistryKey regKey = Registry.CurrentUser;
            // OpenSubKey opens the key read-only and returns null when the subkey does not exist.
            // In that case the whole block is skipped and the earlier flag values are kept.
            RegistryKey regMarpaKey = regKey == null ? null : regKey.OpenSubKey(CISREGPATH_GLOBAL_PREF);
            if (regMarpaKey != null)
            {
                object regValue = regMarpaKey.GetValue(DISPLAY_HEX_KEY);
                // Each value is unboxed as an int. For example, a stored 1 gives true, while 0, a
                // negative number or a missing value gives false.
                DisplayHex = regValue != null && ((int)regValue) > 0;
                regValue = regMarpaKey.GetValue(DISPLAY_ADDRESS_VALUE_KEY);
                DisplayAddressValue = regValue != null && ((int)regValue) > 0;
                regValue = regMarpaKey.GetValue(SORTMODE_APPLICATIONS);
                SortModeApplications = regValue != null && ((int)regValue) > 0;
                regValue = regMarpaKey.GetValue(SORTMODE_GROUPS);
                SortModeGroups = regValue != null && ((int)regValue) > 0;
                regValue = regMarpaKey.GetValue(SORTMODE_LEVELS);
                SortModeLevels = regValue != null && ((int)regValue) > 0;
            }
        }

        #region Public Properties
        /// <summary>
        /// Setting this does not persist anything, and the next UpdateValues overwrites it whenever
        /// the preferences key exists.
        /// </summary>
        public static bool DisplayHex
        {
            get
            {
                return _displayHex;
            }
            set
            {
                _displayHex = value;
            }
        }
        public static bool DisplayAddressValue
        {
            get
            {
                return _displayAddressValue;
            }
            set
            {
                _displayAddressValue = value;
            }
        }
        public static bool SortModeApplications
        {
            get
            {
                return _sortModeApplications;
            }
            set
            {
                _sortModeApplications = value;
            }
        }
        public static bool SortModeGroups
        {
            get
            {
                return _sortModeGroups;
            }
            set
            {
                _sortModeGroups = value;
            }
        }
        public static bool SortModeLevels
        {
            get
            {
                return _sortModeLevels;
            }
            set
            {
                _sortModeLevels = value;
            }
        }
        #endregion
    }
}
