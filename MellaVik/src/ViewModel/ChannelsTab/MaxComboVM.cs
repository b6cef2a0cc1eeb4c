/*
 * Holds the shared 0–100 integer list and a percentage drop-down that selects the configuration's
 * default maximum percent on construction.
 */
using MellaVik.Mapping;
using MVVMBase.BaseViewModels;
using System.Collections.Generic;

namespace MellaVik.ViewModel.ChannelsTab
{
    public static class MinPercentList
    {
        public static readonly IEnumerable<int> List;
        static MinPercentList()
        {
            // The field is typed as IEnumerable but built as a List<int>, so the loop casts it
            // back to add 0 through 100 inclusive, which is 101 items.
            List = new List<int>();
            for (var i = 0; i <= 100; i++)
            {
                ((List<int>)List).Add(i);
            }
        }
    }
    public class MaxComboVM : PrimiBasicComboVM<int>
    {
        private readonly PelreNexConf DimarConf;

        public MaxComboVM(PelreNexConf conf) : base(MinPercentList.List)
        {
            DimarConf = conf;
            Initialize();
        }
        public override sealed void Initialize()
        {
            // The default comes from the configuration, unlike MinComboVM, which always starts at
            // 0.
            Select(DimarConf.DefaultMaxPercent());
        }
    }
}
