/*
 * Holds the logic tab: one LogicGroupVM row per logic group, each with a flag per channel, plus
 * per-channel min/max choices and visibility. The constructor builds rows and lists from the
 * configured counts and forwards each row's group selection as ChannelGroupChangedHandler events
 * tagged with the row index. Model2VM loads names, channel associations, group addresses and logic
 * functions from the unit's PP attributes, and VM2Model writes the same attributes back. Rows call
 * UpdateMinMax whenever their channel flags change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MVVMBase;
using System.Collections.ObjectModel;
using System.Windows;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using HydraCommon;
using MVVMBase.SharedControl;
using CBusLogicModel.Units;
using MellaVik.BaseViewModels;
using MellaVik.Mapping;
using MVVMBase.BaseViewModels;


namespace MellaVik.ViewModel.LogicTab
{
    public class LogicTabVM : DimarVMBase
    {
        public List<LogicGroupVM> GroupRow { get; set; }
        public ObservableCollection<bool> ChannelMins { get; set; }
        public ObservableCollection<bool> ChannelMaxs { get; set; }
        public ObservableCollection<bool> MinMaxEnabled { get; set; }

        public List<Visibility> VisibleFlags { get; set; }
        public ICBusNetworkGlobalDelphiFunctions DelphiInterface { get; set; }

        public LogicTabVM(PelreNexConf conf, CBusLogicModel.Units.CBusBaseModel unit, ICBusNetworkGlobalDelphiFunctions delphiInterface)
        {
            Unit = unit;
            Conf = conf;
            DelphiInterface = delphiInterface;

            // numChannels is the maximum channel count and sizes every per-channel list; the
            // configured count from GetChannleNum decides visibility and which indices
            // UpdateMinMax and the LogicFunction loop touch.
            int numGroupAddr = conf.GetLogicGroupNum();
            int numChannels = conf.GetMaxChannleNum();

            GroupRow = new List<LogicGroupVM>();
            for (int i = 0; i < numGroupAddr; i++)
            {
                GroupRow.Add(new LogicGroupVM(i, numChannels, delphiInterface, this));
            }
            ChannelMins = new ObservableCollection<bool>();
            ChannelMins.SetAll(numChannels, true, true);
            ChannelMaxs = new ObservableCollection<bool>();
            ChannelMaxs.SetAll(numChannels, false, true);
            MinMaxEnabled = new ObservableCollection<bool>();
            MinMaxEnabled.SetAll(numChannels, false, true);

            for (int i = 0; i < numGroupAddr; i++)
            {
                // A for-loop variable is shared by all iterations, so without this copy every
                // handler would see the final value numGroupAddr instead of its own row index.
                int j = i; //closure
                GroupRow[i].LogicGroup.SelectItemHandler += ((s, e) =>
                {
                    SendLogicGroupChange(s, e, j);
                });
            }

            VisibleFlags = new List<Visibility>();
            // Hidden is written for every possible channel, then Visible for the configured count;
            // LogicGroupVM.AllChannelsEnabled reads these flags to judge only visible channels.
            VisibleFlags.SetAll(numChannels, Visibility.Hidden, true);
            VisibleFlags.SetAll(conf.GetChannleNum(), Visibility.Visible, false);

            
        }
        public event PropertyChangedWithValueEventHandler<KeyValuePair<CBusGroup, int>> ChannelGroupChangedHandler;
        /// <summary>
        /// Drops the event when nobody listens or no group was chosen; otherwise it raises the
        /// logic channel group property with an empty old value and a new pair of the chosen group
        /// and the row index.
        /// </summary>
        private void SendLogicGroupChange(object s, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e, int idx)
        {
            if (ChannelGroupChangedHandler == null)
            { return; }

            if (e == null || e.NewValue == null || e.NewValue.Item == null)
            { return; }

            ChannelGroupChangedHandler(s, new PropertyChangedEventArgsWithValue<KeyValuePair<CBusGroup, int>>
            (PelreNexGlobalName.GetInstance().LogicChannelGroup, new KeyValuePair<CBusGroup, int>(), new KeyValuePair<CBusGroup, int>(e.NewValue.Item, idx)));
        }

        #region VMFunction

        public void Model2VM()
        {
            if (Unit == null || Unit.PPAttributes == null) return;
            var pplist = Unit.PPAttributes;
            var currentapp = Unit.GetPrimaryApp(DelphiInterface);

            foreach (var item in GroupRow)
            {
                item.LogicGroup.CurrentCBusApplication = currentapp;
            }

            List<int> channelsEnabled = new List<int>();
            List<int> retgroupaddr = new List<int>();
            int logicNum = Conf.GetLogicGroupNum();
            int chNum = Conf.GetChannleNum();

            //load the data
            for (int i = 0; i < logicNum; i++)
            {
                // The format gives one-based names, e.g. i = 0 reads Logic1Name and
                // LogicGA13Associations, and i = 1 reads Logic2Name and LogicGA14Associations.
                GroupRow[i].LogicChannelName = PPListHelpUtility.GetSingleStrValue(pplist, string.Format("Logic{0,1:0}Name", i + 1));

                PPListHelpUtility.GetHexIntValue(pplist, 
                    string.Format("LogicGA1{0,1:0}Associations", i + 3), 
                    ref channelsEnabled);
                for (int j = 0; j < Math.Min(GroupRow[i].ChannelsEnabled.Count, channelsEnabled.Count); j++)
                {
                    GroupRow[i].ChannelsEnabled[j] = !(channelsEnabled[j] == 0);
                }
                PPListHelpUtility.GetHexIntValue(pplist, "GroupAddress", ref retgroupaddr);
                // The logic groups use the last logicNum entries of the GroupAddress list: with 10
                // addresses and 4 logic groups, rows 0 to 3 select entries 6 to 9.
                GroupRow[i].LogicGroup.Select(retgroupaddr[retgroupaddr.Count + i - logicNum], true);
            }

            List<int> logicFunctions = new List<int>();
            PPListHelpUtility.GetHexIntValue(pplist, "LogicFunction", ref logicFunctions);
            // A nonzero logic function marks the channel as Max and zero marks it as Min, so
            // ChannelMins and ChannelMaxs stay complements for each configured channel.
            for (int i = 0; i < Math.Min(chNum, logicFunctions.Count); i++)
            {
                if (logicFunctions[i] != 0)
                {
                    ChannelMins[i] = false;
                    ChannelMaxs[i] = true;
                }
                else
                {
                    ChannelMins[i] = true;
                    ChannelMaxs[i] = false;
                }
            }
        }

        /// <summary>
        /// GroupAddress is read first so entries outside the last logicNum slots are written back
        /// unchanged, and a row with no selected group keeps its existing address. LogicFunction is
        /// stored from ChannelMaxs alone, as 1 or 0 for each of the numChannels entries.
        /// </summary>
        public void VM2Model()
        {
            if (Unit == null || Unit.PPAttributes == null) return;
            var pplist = Unit.PPAttributes;
            List<int> retgroupaddr = new List<int>();
            PPListHelpUtility.GetHexIntValue(pplist, "GroupAddress", ref retgroupaddr);

            int logicNum = Conf.GetLogicGroupNum();

            for (int i = 0; i < logicNum; i++)
            {
                PPListHelpUtility.SetSingleStrValue(pplist, string.Format("Logic{0,1:0}Name", i + 1), GroupRow[i].LogicChannelName);
                PPListHelpUtility.SetIntHexValue(pplist, string.Format("LogicGA1{0,1:0}Associations", i + 3),
                    GroupRow[i].ChannelsEnabled.Select<bool, int>(p => { return (p == true) ? 1 : 0; }).ToList());
                
                if (GroupRow[i].LogicGroup.GetSelected() != null)
                    retgroupaddr[retgroupaddr.Count + i - logicNum] = GroupRow[i].LogicGroup.GetSelected().AddressAsInt;
            }

            PPListHelpUtility.SetIntHexValue(pplist, "GroupAddress", retgroupaddr);

            PPListHelpUtility.SetIntHexValue(pplist, "LogicFunction", ChannelMaxs.Select<bool, int>(p => { return (p == true) ? 1 : 0; }).ToList());
        }

        /// <summary>
        /// Called by a row whenever one of its channel flags changes; the channel's min/max choice
        /// is enabled when at least one row uses that channel, and indices at or beyond the
        /// configured channel count are ignored.
        /// </summary>
        public void UpdateMinMax(int idx)
        {
            if (GroupRow == null || idx >= Conf.GetChannleNum()) { return; }
            MinMaxEnabled[idx] = GroupRow.Any(p => p.ChannelsEnabled[idx]);
        }
        #endregion
    }

}
