/*
 * Holds one row of the channels tab: a channel number, an editable name and the combo view models
 * for its group, dimming curve, fan time, min, max, RMS voltage and TOT settings. A new group
 * choice in CBusGroupColl can rename the channel, makes the parent ChannelsTabVM rebuild its
 * channel-to-group map, and raises ChannelGroupSelectionChangedHandler with the old and new
 * OutputChannelGroupInfo. A new dimming curve choice refreshes whether FanKSTimeColl is enabled,
 * and that combo is also handed this row.
 */
using MellaVik.Mapping;
using MellaVik.BaseViewModels;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.SharedControl;

namespace MellaVik.ViewModel.ChannelsTab
{
    public class ChannelOutPutRow : ViewModelBase
    {
        private string _channelName;

        public int ChannelNo { get; set; }

        /// <summary>
        /// local channel name
        /// </summary>
        public string ChannelName
        {
            get { return _channelName; }
            set
            {
                // Trims the input; a blank or whitespace-only name falls back to the default for
                // ChannelNo, so the name is never empty. Example: "   " on channel 3 becomes
                // GetDefaultChannelName(3).
                var s = value.Trim();
                if (s.Length == 0)
                    s = DimarConf.GetDefaultChannelName(ChannelNo);

                // No change event when the trimmed name equals the current one, e.g. "Hall " over
                // "Hall".
                if (s.Equals(_channelName))
                    return;

                _channelName = s;
                OnPropertyChanged<string>(() => ChannelName);
            }
        }
        readonly PelreNexConf DimarConf;

        //*****************Schedule Comboboxes*****************//

        public CBusGroupVM CBusGroupColl { get; set; }

        public event PropertyChangedWithValueEventHandler<OutputChannelGroupInfo> ChannelGroupSelectionChangedHandler;

        public DimmingCurveComboVM DimmingCurveColl { get; set; }
        public FanKSTimeComboVM FanKSTimeColl { get; set; }
        public MinComboVM MinColl { get; set; }
        public MaxComboVM MaxColl { get; set; }
        public RMSVoltageComboVM RMSVoltageColl { get; set; }
        public TOTComboVM TOTColl { get; set; }

        /// <summary>
        /// Initialize with default values
        /// </summary>
        /// <param name="channelNo"></param>
        /// <param name="dimarConf"></param>
        public ChannelOutPutRow(int channelNo, PelreNexConf dimarConf, ChannelsTabVM parent)
            : base()
        {
            // DimarConf and ChannelNo must be set before ChannelName, because the name setter's
            // fallback reads both.
            DimarConf = dimarConf;
            ParentVM = parent;

            
            ChannelNo = channelNo;
            ChannelName = DimarConf.GetDefaultChannelName(channelNo);

            // The group picker is built from the same name and constant singletons used elsewhere
            // for group selection.
            CBusGroupColl = new CBusGroupVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance());

            DimmingCurveColl = new DimmingCurveComboVM();
            FanKSTimeColl = new FanKSTimeComboVM(DimarConf, this);
            MinColl = new MinComboVM(DimarConf);
            MaxColl = new MaxComboVM(DimarConf);
            RMSVoltageColl = new RMSVoltageComboVM(DimarConf);
            TOTColl = new TOTComboVM(DimarConf);

            // Fan time availability depends on the chosen dimming curve, so every curve selection
            // rechecks it.
            DimmingCurveColl.SelectItemHandler += (s, e) =>
                {
                    FanKSTimeColl.UpdateEnableStatus();
                };

            // The handler is attached before Initialize, so ParentVM and the name are already in
            // place if a selection event fires.
            CBusGroupColl.SelectItemHandler += CBusChannelGroupChanged;
            Initialize();
        }

        /// <summary>
        /// Example of the rename rule: old group "Lobby" with the name still "Lobby", new group
        /// "Hall" gives the name "Hall"; if the user had typed "Stage", the name stays "Stage".
        /// </summary>
        private void CBusChannelGroupChanged(object sender, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
        {
            if (e == null)
                return;

            var item = e.NewValue;
            if (item == null || item.Item == null)
            {
                return;
            }

            //只有选UNUSED的时候选回去才会把用户定义的改回Channel 1
            if (item.Item.AddressAsInt == PelreNexConst.GetInstance().UnusedAddrInt)
                ChannelName = DimarConf.GetDefaultChannelName(ChannelNo);
            //没被自定义的时候C-Bus Label改了也就跟着改
            else if (e.OldValue != null && ChannelName == e.OldValue.Name)
                ChannelName = item.Name;

            // Either info may be null, e.g. old is null on the first selection, so handlers must
            // allow for both.
            OutputChannelGroupInfo oldInfo = null;
            if (e.OldValue != null && e.OldValue.Item != null)
                oldInfo = new OutputChannelGroupInfo(e.OldValue.Item.Application, e.OldValue.Item, ChannelNo);

            OutputChannelGroupInfo newInfo = null;
            if (e.NewValue != null && e.NewValue.Item != null)
                newInfo = new OutputChannelGroupInfo(e.NewValue.Item.Application, e.NewValue.Item, ChannelNo);

            // The parent map is rebuilt before the event is raised, so listeners see the updated
            // map.
            ParentVM.UpdateChannelGroupAddrMap();
            OnPropertyChangedWithValue<OutputChannelGroupInfo>(ChannelGroupSelectionChangedHandler, PelreNexGlobalName.GetInstance().ChannelGroup, oldInfo, newInfo);
        }

        public ChannelsTabVM ParentVM { get; set; }

        public sealed override void Initialize()
        {
            CBusGroupColl.Initialize();
            FanKSTimeColl.Initialize();
            DimmingCurveColl.Initialize();
            MinColl.Initialize();
            MaxColl.Initialize();
            RMSVoltageColl.Initialize();
            TOTColl.Initialize();
        }
    }

    /// <summary>
    /// Plain data record of a channel, its chosen group and that group's application, passed in
    /// group change events.
    /// </summary>
    public class OutputChannelGroupInfo
    {
        public CBusApplication PrimApp;
        public CBusGroup Group;

        public int Channel;

        public OutputChannelGroupInfo(CBusApplication app, CBusGroup gp, int channel)
        {
            PrimApp = app;
            Group = gp;
            Channel = channel;
        }
    }
}
