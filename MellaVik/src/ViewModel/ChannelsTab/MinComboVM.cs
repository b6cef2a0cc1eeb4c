/*
 * Percentage drop-down over the same 0–100 list as MaxComboVM. It always selects 0 on construction
 * instead of a configured value.
 */
using MellaVik.Mapping;
using MVVMBase.BaseViewModels;
using System.Collections.Generic;

namespace MellaVik.ViewModel.ChannelsTab
{
    public class MinComboVM : PrimiBasicComboVM<int>
    {
        private readonly PelreNexConf DimarConf;
        public MinComboVM(PelreNexConf conf) : base(MinPercentList.List)
        {
            DimarConf = conf;
            Initialize();
        }
        public override sealed void Initialize()
        {
            Select(0);
        }
    }
}
