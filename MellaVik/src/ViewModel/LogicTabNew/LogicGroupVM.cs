/*
 * Models one logic group row: a fixed-length list of per-channel enabled flags, a channel-group
 * picker and a channel name. Any change to the flag list re-raises notification for the tri-state
 * AllChannelsEnabled summary. A selection made in the picker is forwarded as a
 * ChannelGroupSelectionChangedHandler event carrying the group's name and integer address.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MVVMBase.SharedControl;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using MVVMBase;
using System.Linq;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.LogicTabNew
{
    public class LogicGroupVM : ViewModelBase
    {
        private CBusGroupVM _logicGroup;
        public ObservableCollection<bool> ChannelsEnabled { get; set; }
        private string _logicChannelName;

        #region Events
        #region Event
        /// <summary>
        /// Raised with the selected group's name and address; the old value passed is always the
        /// default pair.
        /// </summary>
        public event PropertyChangedWithValueEventHandler<KeyValuePair<string,int>> ChannelGroupSelectionChangedHandler;
        #endregion
        #endregion

        #region Handlers
        /// <summary>
        /// Ignores null event args and selections without an underlying group, so listeners only
        /// receive a populated name and address.
        /// </summary>
        private void CBusChannelGroupChanged(object sender, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
        {
            if (e == null)
                return;
            var selected = e.NewValue;
            if (selected == null || selected.Item == null)
                return;

            OnPropertyChangedWithValue(ChannelGroupSelectionChangedHandler, "LogicChannelGroup", default(KeyValuePair<string, int>), new KeyValuePair<string, int>(selected.Name, selected.Item.AddressAsInt));
        }

        #endregion
        public LogicGroupVM(int numChannels)
        {
            ChannelsEnabled = new ObservableCollection<bool>();
            // Subscribed before the list is filled, so each Add, and later each indexer
            // replacement, re-notifies AllChannelsEnabled.
            ChannelsEnabled.CollectionChanged += (sender, args) => OnPropertyChanged(()=>AllChannelsEnabled);

            for (var i = 0; i < numChannels; i++)
            {
                ChannelsEnabled.Add(false);
            }

            // The handler attached below stays on this instance only; assigning LogicGroup later
            // does not move it.
            _logicGroup = new CBusGroupVM();
            _logicChannelName = "";

            _logicGroup.SelectItemHandler += CBusChannelGroupChanged;
        }

        public bool? AllChannelsEnabled
        {
            get
            {
                // For example, 3 of 4 set gives null, meaning mixed; with zero channels trueCount
                // 0 equals Count 0, so true is returned.
                var trueCount = ChannelsEnabled.Where((b)=>b).Count();
                if (trueCount == ChannelsEnabled.Count)
                    return true;
                else if (trueCount == 0)
                    return false;
                return null;
            }
            set
            {
                // Sets every channel in the list.
                // A null value throws, so the tri-state check box must not send null.
                for (var i = 0; i < ChannelsEnabled.Count; i++)
                {
                    // Each assignment raises CollectionChanged, so AllChannelsEnabled is
                    // re-notified once per channel.
                    ChannelsEnabled[i] = value.Value;
                }
            }
        }

        public CBusGroupVM LogicGroup
        {
            get
            {
                return _logicGroup;
            }
            set
            {
                if (value == _logicGroup)
                    return;
                _logicGroup = value;
                OnPropertyChanged(() => LogicGroup);
            }
        }

        public string LogicChannelName
        {
            get
            {
                return _logicChannelName;
            }
            set
            {
                if (value == _logicChannelName)
                    return;
                _logicChannelName = value;
                OnPropertyChanged(() => LogicChannelName);
            }
        }

        public bool LogicGroupEnabled
        {
            // True when any flag is set; an empty list gives false.
            get { return ChannelsEnabled.Aggregate(false, (current, b) => current || b); }
        }
    }
}
