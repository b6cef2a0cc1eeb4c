/*
 * Offers turn-on threshold percentages taken from MinPercentList.List, with 0 selected at
 * construction and on Initialize.
 */
using MellaVik.Mapping;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.ChannelsTab
{
    public class TOTComboVM:PrimiBasicComboVM<int>
    {
        private readonly PelreNexConf DimarConf;

        public TOTComboVM(PelreNexConf conf) : base(MinPercentList.List, null)
        {
            DimarConf = conf;
            Initialize();
        }

        public sealed override void Initialize()
        {
            Select(0);
        }
    }
}
