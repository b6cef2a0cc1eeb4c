/*
 * Represents one logic group row: a per-channel list of enabled flags, a group picker and an
 * editable channel name. Changes to the channel list refresh the tri-state AllChannelsEnabled,
 * enable the group picker when any channel is on, and ask the parent LogicTabVM to recompute its
 * min/max enable for the changed index. Choosing a group in the picker copies its name into
 * LogicChannelName.
 */
using System;
using System.Linq;
using MVVMBase;
using CBusLogicModel.CBusObjects;
using System.Collections.ObjectModel;
using HydraCommon;
using MVVMBase.SharedControl;
using MVVMBase.BaseViewModels;
using CBusLogicModel.Units;
using MellaVik.Mapping;

namespace MellaVik.ViewModel.LogicTab
{
    public class LogicGroupVM: ViewModelBase
    {

        public LogicTabVM Parent { get; set; }

        public LogicGroupVM(int index, int numChannels, ICBusNetworkGlobalDelphiFunctions delphiInterface, LogicTabVM parent)
        {
            this.ChannelsEnabled = new ObservableCollection<bool>();
            for (int i = 0; i < numChannels; i++)
            {
                ChannelsEnabled.Add(false);
            }
            this.Index = index;
            
            LogicGroup = new CBusGroupVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance());
            LogicGroup.DelphiInterface = delphiInterface;
            Parent = parent;
            Initialize();

            // Subscribing only after Initialize keeps any change events from its SetAll away from
            // Parent.UpdateMinMax while LogicTabVM is still building its rows and has not yet
            // created MinMaxEnabled.
            this.ChannelsEnabled.CollectionChanged += UpdateOthers;

            LogicGroup.SelectItemHandler += this.UpdateLogicChannelName;
        }

        private void UpdateLogicChannelName(object s, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
        {
            
            if (e == null || e.NewValue == null || e.NewValue.Item == null)
                { return; }
            LogicChannelName = e.NewValue.Name;
        }
        
        private void UpdateOthers(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(() => AllChannelsEnabled);
            UpdateLogicGroupStat();
            Parent.UpdateMinMax(e.NewStartingIndex);
        }


        /// <summary>
        /// Hidden channels count too, since the whole list is checked rather than only visible
        /// entries.
        /// </summary>
        private void UpdateLogicGroupStat()
        {
            LogicGroup.IsEnabled = ChannelsEnabled.Any(p => p);
        }

        public override void Initialize()
        {
            ChannelsEnabled.SetAll(false);
            LogicChannelName = "";
        }


        public int Index { get; set; }

        public ObservableCollection<bool> ChannelsEnabled { get; set; }
        /// <summary>
        /// Only channels whose VisibleFlags entry is Visible are judged: all on gives true, some on
        /// gives null, none gives false. E.g. flags Visible, Visible, Hidden with channels true,
        /// false, true give null. With no visible channels, All succeeds on the empty list and true
        /// is returned.
        /// </summary>
        public bool? AllChannelsEnabled {
            get
            {
                if (ChannelsEnabled == null || Parent == null) { return false; }
                var tempChannelEna = new ObservableCollection<bool>();

                for (int i = 0; i < Parent.VisibleFlags.Count; i++)
                {
                    if (Parent.VisibleFlags[i] == System.Windows.Visibility.Visible)
                    {
                        tempChannelEna.Add(ChannelsEnabled[i]);
                    }
                }

                if (tempChannelEna.All(p => p))
                    return true;
                if (tempChannelEna.Any(p => p))
                    return null;
                return false;
            }
            // Writes every channel, hidden ones included; any collection change events this raises
            // reach UpdateOthers, which notifies this property.
            set { ChannelsEnabled.SetAll((bool)value); }
        }

        public CBusGroupVM LogicGroup { get; set; }
        
        private string _logicChannelName;
        public string LogicChannelName
        {
            get { return _logicChannelName; }
            set { SetProperty(ref _logicChannelName, value, () => LogicChannelName); }
        }




    }
}
