/*
 * Fan kickstart-time drop-down for a channel row. It offers 0 (labelled "None") and every value
 * from 3 up to the configured MaxLevel (labelled in seconds), and never offers 1 or 2. The default
 * is the configuration's default kickstart time. Enabled is true only when the parent row's
 * dimming curve is FanControl, or when there is no parent or curve collection to check.
 * UpdateEnableStatus must be called after the curve changes so that bound views read Enabled
 * again.
 */
using MellaVik.Mapping;
using MVVMBase;
using MVVMBase.BaseViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MellaVik.ViewModel.ChannelsTab
{
    internal static class FanKSTimeList
    {
        /// <summary>
        /// Example: with MaxLevel 5, Range(0, 6) yields 0 to 5 and the filter keeps 0, 3, 4 and 5.
        /// The list is built once and shared by every instance.
        /// </summary>
        public static IEnumerable<int> List = Enumerable.Range(0, PelreNexConst.GetInstance().MaxLevel + 1).Where(n => n > 2 || n == 0).ToList();
    }
    internal static class FanKSTimeMap
    {
        public static Dictionary<int, string> Map;
        static FanKSTimeMap()
        {
            Map = new Dictionary<int, string>();
            // This filter keeps the same values as the list, so every selectable item has a label.
            // For example, 0 maps to "None" and 3 maps to "3 s".
            foreach (var i in Enumerable.Range(0, PelreNexConst.GetInstance().MaxLevel + 1).Where(n => n != 1 && n != 2))
                Map[i] = i == 0 ? "None" : $"{i} s";
        }
    }
    public class FanKSTimeComboVM : PrimiBasicComboVM<int>
    {
        private readonly PelreNexConf DimarConf;
        private readonly ChannelOutPutRow ParentVM;
        public FanKSTimeComboVM(PelreNexConf dimarConf, ChannelOutPutRow parent) : base(FanKSTimeList.List, FanKSTimeMap.Map)
        {
            DimarConf = dimarConf;
            ParentVM = parent;
            Initialize();
        }
        public override sealed void Initialize()
        {
            Select(DimarConf.DefaultFanKickstartTime());
        }

        private bool _enabled = false;
        public bool Enabled 
        {
            get
            {
                // Returns true when there is nothing to check, so a combo with no parent row stays
                // usable.
                return ParentVM == null || ParentVM.DimmingCurveColl == null || ParentVM.DimmingCurveColl.GetSelected() == DimmingCurve.FanControl;
            }
        }
        public void UpdateEnableStatus()
        {
            // Enabled has no stored state to change, so raising the notification is the only way
            // bound views pick up a new curve choice.
            OnPropertyChanged(() => Enabled);
        }

        public override sealed bool Select(int fanStartTime)
        {
            return base.Select(fanStartTime);
        }
    }
}
