/*
 * Holds one group selector view model, built from the shared multi-sensor name and constant
 * instances with the black color style, and exposes it as a bindable property.
 */
using MVVMBase.SharedControl;

namespace MultiSensorPage.ViewModel.SubViewModel
{
    public class IndicatorVM : BaseVM
    {
        private CBusGroupVM _indicatorGroup;

        public IndicatorVM()
        {
            _indicatorGroup = new CBusGroupVM(MultiSensorGlobalName.GetInstance(), MultiSensorConst.GetInstance());
            _indicatorGroup.ColorStyle = "BLACK";
        }

        public CBusGroupVM IndicatorGroup
        {
            get { return _indicatorGroup; }
            set { SetProperty(ref _indicatorGroup, value, () => IndicatorGroup); }
        }
    }
}
