/*
 * Shows a read-only status view of an arc dimmer unit. Model2VM casts the unit to ArcDimmerUnit
 * and copies its network voltage text. It turns each reported flag string into a bool through
 * YesNo and refreshes one ChannelErrorState line per channel. Every property raises change
 * notification through SetProperty, so bound views update each time Model2VM runs again. Nothing
 * here writes back to the unit, and Model2VM needs Unit to be an ArcDimmerUnit, since the cast
 * throws InvalidCastException for any other type.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CBusLogicModel;
using CBusLogicModel.Units;
using CBusLogicModel.Units.ArcDimmer;
using MellaVik.BaseViewModels;
using MellaVik.Mapping;

namespace MellaVik.ViewModel.StatusTab
{
    /// <summary>One channel's line on the status tab.</summary>
    public class ChannelErrorState
    {
        public string ChannelMode { get; set; }
        /// <summary>
        /// Parsed from the channel's number string, and 0 when that string is not an integer. Two
        /// channels whose numbers both fail to parse share key 0, so only the later one's line
        /// remains.
        /// </summary>
        public int ChannelNumber { get; set; }
        public string ControlMode { get; set; }
        public string ErrorState { get; set; }
    }

    /// <summary>
    /// Read-only status tab: the live flags the unit reports on the network, and one line per channel.
    /// </summary>
    public class StatusTabVM : DimarVMBase
    {
        /// <summary>
        /// Backing fields for the bound properties; in this class they are written only through
        /// Model2VM.
        /// </summary>
        private string _cBusVoltage;
        private bool _lineMainsPresent, _learnModeActive, _clockGenActive, _burdenActive, _remoteOnActive,
            _remoteOffActive, _localToggleActive, _aux1Active, _aux2Active, _aux3Active, _aux4Active, _halogenCleanModeActive;

        /// <summary>
        /// Conf and Unit are kept for Model2VM, and the channel list starts empty until the first
        /// Model2VM fills it.
        /// </summary>
        public StatusTabVM(PelreNexConf conf, CBusBaseModel unit)
        {
            Conf = conf;
            Unit = unit;
            ChannelErrorStates = new ObservableCollection<ChannelErrorState>();
        }

        /// <summary>
        /// The private setter keeps one collection instance for the whole life of the view model,
        /// so a bound list sees the Remove and Add notifications instead of a new object.
        /// </summary>
        public ObservableCollection<ChannelErrorState> ChannelErrorStates { get; private set; }
        /// <summary>
        /// The voltage is shown as the unit's text and is not parsed or checked.
        /// </summary>
        public string CBusVoltage { get { return _cBusVoltage; } set { SetProperty(ref _cBusVoltage, value, () => CBusVoltage); } }
        public bool LineMainsPresent { get { return _lineMainsPresent; } set { SetProperty(ref _lineMainsPresent, value, () => LineMainsPresent); } }
        public bool LearnModeActive { get { return _learnModeActive; } set { SetProperty(ref _learnModeActive, value, () => LearnModeActive); } }
        public bool ClockGenActive { get { return _clockGenActive; } set { SetProperty(ref _clockGenActive, value, () => ClockGenActive); } }
        public bool BurdenActive { get { return _burdenActive; } set { SetProperty(ref _burdenActive, value, () => BurdenActive); } }
        public bool RemoteOnActive { get { return _remoteOnActive; } set { SetProperty(ref _remoteOnActive, value, () => RemoteOnActive); } }
        public bool RemoteOffActive { get { return _remoteOffActive; } set { SetProperty(ref _remoteOffActive, value, () => RemoteOffActive); } }
        public bool LocalToggleActive { get { return _localToggleActive; } set { SetProperty(ref _localToggleActive, value, () => LocalToggleActive); } }
        public bool Aux1Active { get { return _aux1Active; } set { SetProperty(ref _aux1Active, value, () => Aux1Active); } }
        public bool Aux2Active { get { return _aux2Active; } set { SetProperty(ref _aux2Active, value, () => Aux2Active); } }
        public bool Aux3Active { get { return _aux3Active; } set { SetProperty(ref _aux3Active, value, () => Aux3Active); } }
        public bool Aux4Active { get { return _aux4Active; } set { SetProperty(ref _aux4Active, value, () => Aux4Active); } }
        public bool HalogenCleanModeActive { get { return _halogenCleanModeActive; } set { SetProperty(ref _halogenCleanModeActive, value, () => HalogenCleanModeActive); } }

        /// <summary>The network reports flags as yes/no words; anything else, or nothing, reads as false.</summary>
        private static bool YesNo(string value)
        {
            // Null is tested before Trim, because calling Trim on null would throw.
            if (value == null) return false;
            // Example: " Yes " becomes "yes" and reads true, while "No", "", "2" and "off" all
            // read false.
            value = value.Trim().ToLowerInvariant();
            return value == "yes" || value == "true" || value == "1" || value == "on";
        }

        public void Model2VM()
        {
            // A direct cast, so any unit that is not an ArcDimmerUnit throws here before any
            // property changes.
            var pelreNex = (ArcDimmerUnit)Unit;
            CBusVoltage = pelreNex.NetVoltage;
            LineMainsPresent = YesNo(pelreNex.MainsPresent);
            LearnModeActive = YesNo(pelreNex.LearnActive);
            ClockGenActive = YesNo(pelreNex.ClockGenActive);
            BurdenActive = YesNo(pelreNex.BurdenActive);
            RemoteOnActive = YesNo(pelreNex.RemoteOnActive);
            RemoteOffActive = YesNo(pelreNex.RemoteOffActive);
            LocalToggleActive = YesNo(pelreNex.LocalToggleActive);
            // Aux1 to Aux3 come from DCP panic inputs 1 to 3 and Aux4 from the backup generator
            // flag; the page's names differ from the unit's.
            Aux1Active = YesNo(pelreNex.DCPPanic1InputActive);
            Aux2Active = YesNo(pelreNex.DCPPanic2InputActive);
            Aux3Active = YesNo(pelreNex.DCPPanic3InputActive);
            Aux4Active = YesNo(pelreNex.DCPBackupGenActive);
            HalogenCleanModeActive = YesNo(pelreNex.DCPHalogenCleanupActive);

            foreach (CBusBaseChannel channel in pelreNex.Channels)
            {
                int chNumber;
                // The TryParse result is ignored, so chNumber stays 0 on failure. The ToList in
                // the next loop takes a snapshot of the matches, so Remove does not change the
                // collection while it is being enumerated.
                int.TryParse(channel.ChannelNumber, out chNumber);
                // Reloading replaces each channel's line instead of adding a duplicate.
                foreach (var old in ChannelErrorStates.Where(es => es.ChannelNumber == chNumber).ToList())
                    ChannelErrorStates.Remove(old);
                ChannelErrorStates.Add(new ChannelErrorState
                {
                    ChannelMode = channel.ChannelMode,
                    ChannelNumber = chNumber,
                    ControlMode = channel.ControlMode,
                    ErrorState = channel.ErrorState,
                });
            }
        }
    }
}
