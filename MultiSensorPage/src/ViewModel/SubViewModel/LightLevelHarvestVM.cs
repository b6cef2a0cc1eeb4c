/*
 * Holds the light-level-harvesting settings: the enable group picker, the enabled flag with its
 * inverse, the lux limits, the margin and the display flags. Picking a group sets IsGpAddrValid
 * and decides whether the alert image shows. When no real group is chosen, the handler also forces
 * harvesting on.
 */
using MVVMBase;
using MVVMBase.Mapping;
using MVVMBase.SharedControl;

namespace MultiSensorPage.ViewModel.SubViewModel
{
    public class LightLevelHarvestVM : BaseVM
    {
        /// <summary>
        /// Its selection events drive IsGpAddrValid and AlertImgShown through the handler below,
        /// and BankSwitchingVM sets its application and selection from the unit.
        /// </summary>
        private CBusGroupVM _enableGroup;
        private bool _LlhEnabled;
        private int _LowLux;
        private int _HighLux;
        private int _Margin;
        private bool _isGpAddrValid;
        private bool _notLlhEnabled;
        private string _llhGpHint;
        private bool _alertImgShown;

        public LightLevelHarvestVM()
        {
            _enableGroup = new CBusGroupVM(MultiSensorGlobalName.GetInstance(), MultiSensorConst.GetInstance())
                               {
                                   ColorStyle = "BLACK"
                               };
            // These are the default lux range and margin; BankSwitchingVM.ReadModel loads none of
            // them.
            _LowLux = 50;
            _HighLux = 100;
            _Margin = 20;

            _enableGroup.SelectItemHandler += EnableGroupOnSelectItemHandler;
        }

        private void EnableGroupOnSelectItemHandler(object s, PropertyChangedEventArgsWithValue<MVVMBase.BaseViewModels.ComboItem<CBusLogicModel.CBusObjects.CBusGroup, string>> e)
        {
            if (e == null || e.NewValue == null)
            {
                return;
            }

            // A group counts as valid only when an item is present and its address is not the
            // unused address.
            IsGpAddrValid = e.NewValue.Item != null && e.NewValue.Item.AddressAsInt != MultiSensorConst.GetInstance().UnusedAddrInt;
            // With no real group, harvesting is set on and the alert is hidden; with a real group,
            // the alert is shown and LLHEnabled is left as it was.
            if (IsGpAddrValid != true)
            {
                LLHEnabled = true;
                NotLLHEnabled = false;
                AlertImgShown = false;
            }
            else
            {
                AlertImgShown = true;
            }
        }

        public CBusGroupVM EnableGroup
        {
            get { return _enableGroup; }
            set { SetProperty(ref _enableGroup, value, () => (EnableGroup)); }
        }
        public bool LLHEnabled
        {
            get { return _LlhEnabled; }
            set
            {
                SetProperty(ref _LlhEnabled, value, () => LLHEnabled);
                // Keeps NotLLHEnabled the exact inverse after every set.
                NotLLHEnabled = !value;
            }
        }

        public  bool NotLLHEnabled
        {
            get { return _notLlhEnabled; }
            set { SetProperty(ref _notLlhEnabled, value, () => (NotLLHEnabled)); }
        }
        
        public int LowLux
        {
            get { return _LowLux; }
            set { SetProperty(ref _LowLux, value, () => (LowLux)); }
        }

        public int HighLux
        {
            get { return _HighLux; }
            set { SetProperty(ref _HighLux, value, () => (HighLux)); }
        }

        public int Margin
        {
            get { return _Margin; }
            set { SetProperty(ref _Margin, value, () => (Margin)); }
        }

        /// <summary>
        /// Written by the enable group's selection handler.
        /// </summary>
        public bool IsGpAddrValid
        {
            get { return _isGpAddrValid; }
            set { SetProperty(ref _isGpAddrValid, value, () => (IsGpAddrValid)); }
        }

        public string LLHGpHint
        {
            get { return _llhGpHint; }
            set { SetProperty(ref _llhGpHint, value, () => (LLHGpHint)); }
        }

        public bool AlertImgShown
        {
            get { return _alertImgShown; }
            set { SetProperty(ref _alertImgShown, value, () => (AlertImgShown)); }
        }
    }
}
