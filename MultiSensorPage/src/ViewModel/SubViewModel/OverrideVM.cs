/*
 * Wraps an override group selector and keeps bindable flags about it. The constructor builds the
 * selector from the shared multi-sensor instances and subscribes to its selection changes, so each
 * new selection recomputes IsGpAddrValid. Setting OverGpEnabled also sets NotOverGpEnabled to its
 * opposite.
 */
using CBusLogicModel.CBusObjects;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.SharedControl;

namespace MultiSensorPage.ViewModel.SubViewModel
{
    public class OverrideVM : BaseVM
    {
        private CBusGroupVM _overrideGroup;
        private bool _overGpEnabled;
        private bool _isGpAddrValid;
        private bool _alertImgShown;
        private bool _notOverGpEnabled;

        public OverrideVM()
        {
            _overrideGroup = new CBusGroupVM(MultiSensorGlobalName.GetInstance(), MultiSensorConst.GetInstance());
            _overrideGroup.ColorStyle = "BLACK";
            // Starts as valid before any group is selected, until the selection handler
            // reevaluates it.
            IsGpAddrValid = true;
            OverrideGroup.SelectItemHandler += OverrideGroupOnSelectItemHandler;
        }

        private void OverrideGroupOnSelectItemHandler(object s, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
        {
            if (e == null || e.NewValue == null)
            {
                return;
            }
            // A selection is invalid when it has no group or the group's address equals the
            // unused-address constant; a null event or value leaves the flag unchanged.
            IsGpAddrValid = e.NewValue.Item != null && e.NewValue.Item.AddressAsInt != MultiSensorConst.GetInstance().UnusedAddrInt;
        }

        public CBusGroupVM OverrideGroup
        {
            get { return _overrideGroup; }
            set { SetProperty(ref _overrideGroup, value, () => OverrideGroup); }
        }

        public bool OverGpEnabled
        {
            get { return _overGpEnabled; }
            set
            {
                SetProperty(ref _overGpEnabled, value, () => OverGpEnabled);
                // NotOverGpEnabled's own setter does not update OverGpEnabled, so setting it
                // directly can leave both equal.
                NotOverGpEnabled = !value;
            }
        }

        public bool NotOverGpEnabled
        {
            get { return _notOverGpEnabled; }
            set { SetProperty(ref _notOverGpEnabled, value, () => NotOverGpEnabled); }
            
        }

        public bool IsGpAddrValid
        {
            get { return _isGpAddrValid; }
            set { SetProperty(ref _isGpAddrValid, value, () => IsGpAddrValid); }

        }

        public bool AlertImgShown
        {
            get { return _alertImgShown; }
            set { SetProperty(ref _alertImgShown, value, () => AlertImgShown); }
        }
    }
}
