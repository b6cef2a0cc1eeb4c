using CBusLogicModel.Units;
using HydraCommon;
using MultiSensorPage.ViewModel.Scenario;
using MVVMBase;

namespace MultiSensorPage.ViewModel
{
    /// <summary>
    /// The multi-sensor wizard's data context: the scenario (page 1) and the two page-2 choices,
    /// occupancy detection and bank switching, all over the same unit.
    /// </summary>
    public class MultiSensorVM : ViewModelBase
    {
        private ICBusNetworkGlobalDelphiFunctions _delphiHost;
        private bool _isNetworkUnit;
        private bool _enableSaveToNetwork;
        private bool _notReadOnly;
        private string _unitTypeDelphi;
        private string _unitTitle;

        public MultiSensorVM()
        {
            ScenarioVm = new ScenarioVM();
            OccupancyDetectionVm = new OccupancyDetectionVM(ScenarioVm);
            BankSwitchingVm = new BankSwitchingVM(ScenarioVm);
        }

        public ScenarioVM ScenarioVm { get; private set; }
        public OccupancyDetectionVM OccupancyDetectionVm { get; private set; }
        public BankSwitchingVM BankSwitchingVm { get; private set; }

        public CBusBaseUnitController UnitController { get; set; }

        /// <summary>The host, handed to the page view models' group and application pickers.</summary>
        public ICBusNetworkGlobalDelphiFunctions DelphiHost
        {
            get { return _delphiHost; }
            set
            {
                _delphiHost = value;
                OccupancyDetectionVm.SetDelphiIf(value);
                BankSwitchingVm.SetDelphiIf(value);
            }
        }

        public bool IsNetworkUnit
        {
            get { return _isNetworkUnit; }
            set
            {
                SetProperty(ref _isNetworkUnit, value, () => IsNetworkUnit);
                OccupancyDetectionVm.IsNetworkUnit = value;
            }
        }

        public bool EnableSaveToNetwork
        {
            get { return _enableSaveToNetwork; }
            set
            {
                SetProperty(ref _enableSaveToNetwork, value, () => EnableSaveToNetwork);
                OccupancyDetectionVm.EnableSaveToNetwork = value;
            }
        }

        public bool NotReadOnly
        {
            get { return _notReadOnly; }
            set { SetProperty(ref _notReadOnly, value, () => NotReadOnly); }
        }

        public string UnitTypeDelphi
        {
            get { return _unitTypeDelphi; }
            set { SetProperty(ref _unitTypeDelphi, value, () => UnitTypeDelphi); }
        }

        public string UnitTitle
        {
            get { return _unitTitle; }
            set { SetProperty(ref _unitTitle, value, () => UnitTitle); }
        }

        /// <summary>
        /// Puts every programmable parameter back to its default before the wizard writes its own
        /// settings, so parameters the wizard does not show are left at defaults (what
        /// AbleOpenInCSharpWizard asks for). The unit's common settings (name, application,
        /// potentiometers, light level, enable groups) are written back at once, so both page-2
        /// choices keep them.
        /// </summary>
        public void ResetPPList()
        {
            UnitController.ResetUnit();
            OccupancyDetectionVm.WriteCommonConfig(UnitController.Unit.PPAttributes);
        }
    }
}
