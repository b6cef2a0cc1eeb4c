/*
 * Builds the logic tab grid: logicGroups rows of LogicGroupVM, each holding numChannels enabled
 * flags, plus one per-channel min flag list that starts all true and one max flag list that starts
 * all false.
 */
using System.Collections.ObjectModel;
using MVVMBase.SharedControl;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using MVVMBase;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.LogicTabNew
{
    public class LogicTabVM : ViewModelBase
    {
        public ObservableCollection<LogicGroupVM> GroupRow { get; set; }
        public ObservableCollection<bool> ChannelMins { get; set; }
        public ObservableCollection<bool> ChannelMaxs { get; set; }

        /// <summary>
        /// A zero or negative count leaves the matching collections empty rather than failing.
        /// </summary>
        public LogicTabVM(int logicGroups, int numChannels)
        {
            GroupRow = new ObservableCollection<LogicGroupVM>();
            for (int i = 0; i < logicGroups; i++)
            {
                this.GroupRow.Add(new LogicGroupVM(numChannels));
            }

            ChannelMins = new ObservableCollection<bool>();
            for (int i = 0; i < numChannels; i++)
            {
                ChannelMins.Add(true);
            }
            ChannelMaxs = new ObservableCollection<bool>();
            for (int i = 0; i < numChannels; i++)
            {
                ChannelMaxs.Add(false);
            }
        }
    }
}
