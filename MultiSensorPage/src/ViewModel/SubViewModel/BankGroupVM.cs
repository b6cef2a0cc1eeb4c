/*
 * Holds one bank's settings: its group picker, low and high lux, a margin and whether its function
 * is on. Choosing a group marks the new address as taken and the old address as free in the
 * parent's shared address filter. The handler then asks the parent to refresh the other banks so
 * each can reflect the change.
 */
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using MVVMBase;
using MVVMBase.SharedControl;

namespace MultiSensorPage.ViewModel.SubViewModel
{
    public class BankGroupVM : BaseVM
    {
        public BankSwitchingVM ParentVm { get; set; }
        public BankGroupVM()
        {
            BankGroup = new CBusGroupVM(null, null, MultiSensorGlobalName.GetInstance(), MultiSensorConst.GetInstance())
                            {
                                ColorStyle = "BLACK",
                            };
            BankGroup.SelectItemHandler += BankGroupSelected;
            // Low and high lux are replaced when BankSwitchingVM.ReadModel loads the unit.
            HighLux = 1700;
            Margin = 20;
            LowLux = 200;

        }

        private void BankGroupSelected(object s, PropertyChangedEventArgsWithValue<MVVMBase.BaseViewModels.ComboItem<CBusGroup, string>> e)
        {
            // Ignored while the parent is refreshing banks, so a refresh cannot start another
            // round of notifications.
            if (ParentVm.Notifying)
            {
                return;
            }
            if (e == null || e.NewValue == null)
            {
                return;
            }

            if (BankGroup == null || BankGroup.AddressFilter == null)
            {
                return;
            }

            // The unused address is never marked as taken, so any number of banks can sit on it.
            // Moving from group 5 to group 7 clears bit 7 and sets bit 5 again.
            if (e.NewValue.Item.AddressAsInt != MultiSensorConst.GetInstance().UnusedAddrInt)
            {
                ParentVm.AddressFilter[e.NewValue.Item.AddressAsInt] = false;
            }

            if (e.OldValue != null && e.OldValue.Item != null && e.OldValue.Item.AddressAsInt != MultiSensorConst.GetInstance().UnusedAddrInt)
            {
                ParentVm.AddressFilter[e.OldValue.Item.AddressAsInt] = true;
            }
            
            ParentVm.NotifyOtherGP(this);
        }

        private CBusGroupVM _bankGroup;
        private int _margin;
        private int _lowLux;
        private int _highLux;
        private bool _functionOn;

        public CBusGroupVM BankGroup
        {
            get { return _bankGroup; }
            set { SetProperty(ref _bankGroup, value, () => (BankGroup)); }
        }

        public int Margin
        {
            get { return _margin; }
            set { SetProperty(ref _margin, value, () => (Margin)); }
        }

        public int LowLux
        {
            get { return _lowLux; }
            set { SetProperty(ref _lowLux, value, () => (LowLux)); }
        }

        public int HighLux
        {
            get { return _highLux; }
            set { SetProperty(ref _highLux, value, () => (HighLux)); }
        }

        public bool FunctionOn
        {
            get { return _functionOn; }
            set { SetProperty(ref _functionOn, value, () => (FunctionOn)); }
        }
    }
}
