/*
 * Builds a channel-number combo whose choices are the channels marked free in a BitArray filter,
 * plus the channel the combo already has selected. ChannelNumberList turns the filter into channel
 * numbers, and the column re-reads it on each RefreshDataList, so changes written to that array
 * show up on the next refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MellaVik.Mapping;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.SpecialScenesTab
{
    public class SSChannelColumnVM : PrimiBasicComboVM<int>
    {
        readonly PelreNexConf DimarConf;
        readonly ChannelNumberList _channelNumberList;
        

        public SSChannelColumnVM(BitArray channelFilter, PelreNexConf conf)
            : base(null, null)
        {
            DimarConf = conf;

            // Init Channel Number List
            _channelNumberList = new ChannelNumberList(channelFilter);
            RefreshDataList();
        }

        public sealed override void RefreshDataList()
        {
            // _channelNumberList is null until the constructor assigns it, so any refresh before
            // that point does nothing.
            if (_channelNumberList == null)
                return;
            _channelNumberList.RefreshData();
            DataList = DataList ?? new ObservableCollection<ComboItem<int, string>>();
            // Remove all items except the selected one
            var dataList = new ObservableCollection<ComboItem<int, string>>(DataList);
            foreach (var comboItem in dataList)
            {
                if (comboItem.Item != ItemSelected.Item)
                    DataList.Remove(comboItem);
            }

            // Create items
            foreach (int channelNum in _channelNumberList.List)
            {
                DataList.Add(new ComboItem<int, string>
                {
                    Name = GetItemDispName(channelNum),
                    Item = channelNum
                });
            }
        }

        protected override string GetItemDispName(int data)
        {
            return DimarConf.GetDefaultChannelName(data);
        }
        
    }

    // Get Channel List according to the ChannelFiltering BitArray
    public class ChannelNumberList
    {
        List<int> _list;

        public BitArray ChannelFilter { get; set; }

        public IEnumerable<int> List
        {
            get { return _list; }
        }

        public ChannelNumberList(BitArray channelFilter)
        {
            ChannelFilter = channelFilter;
        }

        public void RefreshData()
        {
            if (_list != null)
                _list.Clear();

            // Bit i-1 stands for channel i, so four bits true,false,true,true give the list 1, 3,
            // 4.
            _list = Enumerable.Range(1, ChannelFilter.Length).Where(i => ChannelFilter[i - 1]).ToList();
        }
    }
}
