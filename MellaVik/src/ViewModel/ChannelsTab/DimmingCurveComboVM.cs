/*
 * Dimming-curve drop-down view model: it fills a display-name map for eight curve values, calls
 * RefreshDataList, and then selects Linear (1:1) as the default. The int overload of Select lets
 * callers pass a raw number, which is cast to the enum before selection.
 */
using System.Collections.Generic;
using CBusLogicModel.Units.ArcDimmer;
using MVVMBase.BaseViewModels;
using MellaVik.BaseViewModels;

namespace MellaVik.ViewModel.ChannelsTab
{
    public class DimmingCurveComboVM : EnumBasicComboVM<DimmingCurve>
    {
        public DimmingCurveComboVM()
        {
            ItemNameMAP = new Dictionary<DimmingCurve, string>()
            {
                {DimmingCurve.FanControl, "Fan Control" },
                {DimmingCurve.Linear11, "Linear (1:1)" },
                {DimmingCurve.TungstenHalogen, "Tungsten-Halogen" },
                {DimmingCurve.SquareLaw , "Square Law"},
                {DimmingCurve.SCurve, "S Curve"},
                {DimmingCurve.LinearPower , "Linear Power"},
                {DimmingCurve.DimmingCA , "Dimming Curve A"},
                {DimmingCurve.DimmingCB , "Dimming Curve B"},
            };
            // The name map is assigned before these two calls so that both already see the eight
            // entries.
            RefreshDataList();
            Initialize();
                }
        public override void Initialize()
        {
            Select(DimmingCurve.Linear11);
        }
        public void Select(int dimmingCurveByte)
        {
            // The cast does no range check: an int with no named DimmingCurve member passes
            // through unchanged to the enum overload of Select.
            DimmingCurve dimmingCurveEnum = (DimmingCurve)dimmingCurveByte;
            Select(dimmingCurveEnum);
        }
    }
}
