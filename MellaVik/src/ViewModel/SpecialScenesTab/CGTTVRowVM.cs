/*
 * Represents one row of the special scenes grid: a target level, a channel picked from a combo,
 * and the channel group that follows from that channel. Rows coordinate through the parent grid's
 * channel filter, where a cleared bit marks a taken channel. When a row's selection changes, it
 * frees the old bit, claims the new one and has every other row's combo rebuild its list.
 */
using System;
using System.Linq;
using MellaVik.Mapping;
using MVVMBase;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.SpecialScenesTab
{
    public class CGTTVRowVM : ViewModelBase
    {
        private int _targetLevel = 0;
        private string _channelGroup;
        readonly PelreNexConf DimarConf;
        public event PropertyChangedWithValueEventHandler<int> TargeLevelChangedHandler;
        private bool _isSelected;

        public SSGridVM ParentVM { get; set; }

        public SSChannelColumnVM SSChannelColumn { get; set; }

        public string ChannelGroup
        {
            get { return _channelGroup; }
            set
            {
                if (_channelGroup == value)
                    return;
                _channelGroup = value;
                OnPropertyChanged(() => ChannelGroup);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                SetProperty(ref _isSelected, value, ()=>IsSelected);
            }
        }

        public string TargetLevelPercent
        {
            get
            {
                // Divides the raw level by the shared percent factor and rounds to a whole number
                // for display.
                return Convert.ToInt32(_targetLevel / PelreNexConst.GetInstance().PercentLevelScale) + "%";
            }
        }

        public int TargetLevel
        {
            get { return _targetLevel; }
            set
            {
                // Returning early on an unchanged value keeps the three notifications below from
                // firing, so listeners only see real changes.
                if (_targetLevel == value)
                    return;
                var previous = _targetLevel;
                _targetLevel = value;
                // Raise individual target level display
                OnPropertyChanged(() => TargetLevel);
                // TargetLevelPercent is derived from _targetLevel, so it has to be re-announced
                // whenever the level changes.
                OnPropertyChanged(()=>TargetLevelPercent);
                // raise distributed target changed result
                OnPropertyChangedWithValue(TargeLevelChangedHandler, () => TargetLevel, previous, value);
            }
        }

        public CGTTVRowVM(int channelNum, string groupTag, int target, SSGridVM parentVM)
        {
            // init
            ChannelGroup = groupTag;
            TargetLevel = target;
            ParentVM = parentVM;
            DimarConf = ParentVM.DimarConf;

            // Channel Control
            // init
            SSChannelColumn = new SSChannelColumnVM(ParentVM.ChannelFilter, DimarConf);
            // The handler is attached before ItemSelected is assigned below, so if the column
            // raises SelectItemHandler for that assignment, the starting channel is also claimed
            // in the filter.
            SSChannelColumn.SelectItemHandler += SyncChannelCombos;
            // Find the corresponding channel in ComboItem list, the item is unique, safe to do only one iteration.
            SSChannelColumn.ItemSelected = SSChannelColumn.DataList.First(x => channelNum == -1 || x.Item == channelNum);
        }

        // Sync all the others exepct sender itself
        void SyncChannelCombos(object sender, PropertyChangedEventArgsWithValue<ComboItem<int, string>> e)
        {
            if (ParentVM == null) return;

            // Set disable
            var oldChannel = e.OldValue;
            var newChannel = e.NewValue;
            // Channel numbers start at 1 and bits at 0, so moving a row from channel 3 to channel
            // 5 sets bit 2 back to true and clears bit 4.
            if (oldChannel != null)
                ParentVM.ChannelFilter[oldChannel.Item - 1] = true;
            if (newChannel != null)
                ParentVM.ChannelFilter[newChannel.Item - 1] = false;

            foreach (var row in ParentVM.CGTTVRowColl)
            {
                if (row.SSChannelColumn != sender) // Except sender itself
                    row.SSChannelColumn.RefreshDataList();
            }
            if (newChannel != null)
                ChannelGroup = ParentVM.ParentVM.GroupNameMap[newChannel.Item];
        }
        
    }
}
