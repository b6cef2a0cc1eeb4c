using System;
using System.Collections.Generic;
using System.Linq;
using MellaVik.BaseViewModels;
using MellaVik.Mapping;
using MellaVik.ViewModel.ChannelsTab;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.Units;
using MVVMBase;

namespace MellaVik.ViewModel.RecoveryTab
{
    /// <summary>
    /// Viewmodel for Recovery Tab of Dimmable Interface 
    /// </summary>
    public class RecoveryTabVM : DimarVMBase, IListenPropertyChange<KeyValuePair<CBusGroup, int>>
    {
        #region Properties
        /// <summary>
        /// Collection of channels in recovery
        /// </summary>
        public List<RecoveryChannel> Channels { get; set; }

        /// <summary>
        /// Collection of logic groups in Recovery for Unit 
        /// </summary>
        public List<RecoveryLogicGroup> LogicGroups { get; set; }
        /// <summary>
        /// _Helpid
        /// </summary>
        public int HelpId { get { return Conf.GetHelpID(GetType().Name); } }
        
        #endregion Properties

        #region CTor

        /// <summary>
        /// Constructor
        /// </summary>
        public RecoveryTabVM(PelreNexConf conf, CBusBaseModel unit)
        {
            Unit = unit;
            Conf = conf;

            Channels = new List<RecoveryChannel>();
            LogicGroups = new List<RecoveryLogicGroup>();

            int chNum = Conf.GetChannleNum();
            int logicGroupNum = Conf.GetLogicGroupNum();

            // Handlers are attached once, here. Later property changes on any entry fire the sync
            // methods above.
            for (int i = 0; i < chNum; i++)
            {
                // assign with unused address
                var r = new RecoveryChannel { Idx = i, GroupAddrInt = PelreNexConst.GetInstance().UnusedAddrInt };

                // Add event propagation
                r.LevelChangedEventHandler += SyncLevelSliders;
                r.DelayChangedEventHandler += SyncDelaySliders;
                r.AutoStoreChangedEventHandler += SyncAutoStoreCheckboxes;

                Channels.Add(r);
            }

            for (int i = 0; i < logicGroupNum; i++)
            {
                // assign with unused address
                var r = new RecoveryLogicGroup { Idx = i, GroupAddrInt = PelreNexConst.GetInstance().UnusedAddrInt };

                // Add event propagation
                r.LevelChangedEventHandler += SyncLogicGroupLevelSliders;
                r.AutoStoreChangedEventHandler += SyncLogicGroupAutoStoreCheckboxes;

                LogicGroups.Add(r);
            }
        }

        #endregion CTor

        #region Public Methods



        /// <summary>
        /// Synchronization level sliders for the recovery module
        /// </summary>
        public void SyncLevelSliders(object s, PropertyChangedEventArgsWithValue<int> e)
        {
            if (e is null)
                return;
            var sender = s as RecoveryChannel;
            if (sender is null)
                return;
            int level = e.NewValue;

            // sync channels with the same address
            int addr = sender.GroupAddrInt;
            foreach (
                RecoveryChannel p1 in
                    Channels.Where(p => p.GroupAddrInt != PelreNexConst.GetInstance().UnusedAddrInt &&
                                        p.GroupAddrInt.Equals(addr) &&
                                        p != sender))
                p1.Level = level;

            // sync slider when user is not dragging to adjust 
            if (!IsSyncSliders)
                return;

            // IsSyncSliders is cleared while this loop runs, so that the Level setters it triggers
            // re-enter this handler but stop before repeating the broadcast. Without this, the
            // broadcast would recurse. While the flag is false, only same-address syncing runs.
            IsSyncSliders = false;
            // In broadcast mode, every channel without automatic store follows the sender's level,
            // whatever its address.
            foreach (RecoveryChannel p in Channels.Where(p => !p.AutoLevelStore && p != sender))
                p.Level = level;
            IsSyncSliders = true;
        }

        private void SyncDelaySliders(object sender, PropertyChangedEventArgsWithValue<int> e)
        {
            int delay = e.NewValue;

            // Delay is matched by group name rather than by address. Skipping channels that
            // already hold the value cuts down the re-entrant events.
            foreach (RecoveryChannel p in from p in Channels where p != sender where p.GroupAddrInt != PelreNexConst.GetInstance().UnusedAddrInt where p.GroupName == ((RecoveryChannel)sender).GroupName where p.Delay != delay select p)
                p.Delay = delay;

            // sync slider when user is not dragging to adjust 
            if (!IsSyncSliders)
                return;

            // sync other channels if they are syncs
            IsSyncSliders = false;
            foreach (RecoveryChannel p in Channels.Where(p => p != sender))
                    p.Delay = delay;
            IsSyncSliders = true;
        }


        /// <summary>
        /// When true, a level or delay change from one entry spreads to every other eligible entry.
        /// It starts false, so only same-address syncing happens until a caller sets it.
        /// </summary>
        public bool IsSyncSliders { get; set; }

        /// <summary>
        /// This is the logic-group counterpart of IsSyncSliders and also starts false.
        /// </summary>
        public bool IsLogicGroupSyncSliders { get; set; }




        /// <summary>
        /// syncs logic group level sliders - 
        /// This method overrides the auto syncing - does by direct access to the viewmodel objects
        /// </summary>
        public void SyncLogicGroupLevelSliders(object s, PropertyChangedEventArgsWithValue<int> e)
        {
            if (e is null)
                return;
            var sender = s as RecoveryLogicGroup;
            if (sender is null)
                return;
            int level = e.NewValue;

            // sync channels with the same address
            int addr = sender.GroupAddrInt;
            foreach (
                RecoveryLogicGroup p1 in
                    LogicGroups.Where(
                        p => p.GroupAddrInt != PelreNexConst.GetInstance().UnusedAddrInt &&
                             p.GroupAddrInt.Equals(addr) &&
                             p != sender))
                p1.Level = level;

            // sync slider when user is not dragging to adjust 
            if (!IsLogicGroupSyncSliders)
                return;

            // This uses the same re-entrancy guard as SyncLevelSliders, with a separate flag for
            // logic groups.
            IsLogicGroupSyncSliders = false;
            foreach (RecoveryLogicGroup p in LogicGroups.Where(p => !p.AutoLevelStore && p != sender))
                p.Level = level;
            IsLogicGroupSyncSliders = true;
        }

        /// <summary>
        /// Syncs the automatic store checkboxes
        /// </summary>
        public void SyncAutoStoreCheckboxes(object s, PropertyChangedEventArgsWithValue<bool> e)
        {
            if (e is null)
                return;
            var sender = s as RecoveryChannel;
            if (sender is null)
                return;

            // sync channels with the same address
            int addr = sender.GroupAddrInt;
            bool newValue = e.NewValue;
            foreach (
                RecoveryChannel p in
                    Channels.Where(
                        p => p.GroupAddrInt != PelreNexConst.GetInstance().UnusedAddrInt &&
                             p.GroupAddrInt.Equals(addr) &&
                             p != sender))
                p.AutoLevelStore = newValue;
        }

        /// <summary>
        /// Syncs the automatic store checkboxes
        /// </summary>
        public void SyncLogicGroupAutoStoreCheckboxes(object s, PropertyChangedEventArgsWithValue<bool> e)
        {
            if (e is null)
                return;
            var sender = s as RecoveryLogicGroup;
            if (sender is null)
                return;

            // sync channels with the same address
            int addr = sender.GroupAddrInt;
            bool newValue = e.NewValue;
            foreach (
                RecoveryLogicGroup p in
                    LogicGroups.Where(
                        p => p.GroupAddrInt != PelreNexConst.GetInstance().UnusedAddrInt &&
                             p.GroupAddrInt == addr &&
                             p != sender))
                p.AutoLevelStore = newValue;

            // After the automatic-store flags change, the sender's level is pushed again, so that
            // groups which just cleared automatic store pick it up in broadcast mode.
            SyncLogicGroupLevelSliders(s, new PropertyChangedEventArgsWithValue<int>(null, -1, sender.Level));
        }


        /// <summary>
        /// Copies the unit's parameter list into the viewmodel. Setting Level and AutoLevelStore
        /// here fires the sync handlers, so entries already sharing an address may be overwritten
        /// as loading goes on.
        /// </summary>
        public void Model2VM()
        {
            if (Unit is null || Unit.PPAttributes is null)
                return;


            List<PPAttribute> list = Unit.PPAttributes;

            // get the primary application
            CBusApplication primaryApp = PPListExtensionMethods.GetPrimaryApp(Unit, null, false);

            int logicGroupNum = Conf.GetLogicGroupNum();

            // the integer values
            var tmp = new List<int>();

            // assign the output group based on the channelOutput
            var channelOutputGroups = new List<int>();
            PPListHelpUtility.GetHexIntValue(list, "ChannelOutputGroups", ref channelOutputGroups);
            // Channels get addresses only when a primary application exists. If the list is short,
            // the remaining channels keep the unused address.
            for (int i = 0; primaryApp != null && i < System.Math.Min(channelOutputGroups.Count, Channels.Count); i++)
            {
                // This assumes every stored address resolves to a group. A null result would throw
                // on the next line.
                CBusGroup group = primaryApp.GetGroupByAddress(channelOutputGroups[i], false, false);
                Channels[i].GroupName = @group.TagName;
                Channels[i].GroupAddrInt = @group.AddressAsInt;
            }

            // for the recovery module
            // autostore
            PPListHelpUtility.GetHexIntValue(list, "LevelStoreEnable", ref tmp);
            for (int i = 0; i < System.Math.Min(tmp.Count, Channels.Count); i++)
                Channels[i].AutoLevelStore = tmp[i] != 0;

            // delay
            PPListHelpUtility.GetHexIntValue(list, "SceneRecoveryDelays", ref tmp);
            for (int i = 0; i < System.Math.Min(tmp.Count, Channels.Count); i++)
                Channels[i].Delay = tmp[i];

            // level
            PPListHelpUtility.GetHexIntValue(list, "LightLevel", ref tmp);
            for (int i = 0; i < System.Math.Min(tmp.Count, Channels.Count); i++)
                Channels[i].Level = tmp[i];

            // tmp still holds the LightLevel values here. It is reused by reference, so each later
            // GetHexIntValue call replaces its contents, and the reads must stay in this order.
            for (int i = 0; i < System.Math.Min(logicGroupNum, tmp.Count); i++)
                LogicGroups[i].Level = tmp[tmp.Count - logicGroupNum + i];

            // logic group
            PPListHelpUtility.GetHexIntValue(list, "GroupAddress", ref tmp);
            for (int i = 0; i < logicGroupNum; i++)
            {
                LogicGroups[i].GroupName = PPListHelpUtility.GetSingleStrValue(list, $"Logic{i + 1,1:0}Name");
                // Logic group addresses are also taken from the tail of GroupAddress. This loop
                // has no Math.Min guard, so it needs at least logicGroupNum entries in that list.
                LogicGroups[i].GroupAddrInt = tmp[tmp.Count + i - logicGroupNum];
            }

            // logic group recovery
            PPListHelpUtility.GetHexIntValue(list, "LogicLevelStoreEnable", ref tmp);
            for (int i = 0; i < System.Math.Min(logicGroupNum, tmp.Count); i++)
                LogicGroups[i].AutoLevelStore = tmp[i] != 0; // non zero => true
        }

        /// <summary>
        /// Writes the recovery settings back to the parameter list. Group addresses are not written
        /// from this tab.
        /// </summary>
        public void VM2Model()
        {
            if (Unit is null || Unit.PPAttributes is null)
                return;
            List<PPAttribute> list = Unit.PPAttributes;

            // LevelStoreEnable
            PPListHelpUtility.SetIntHexValue(list, "LevelStoreEnable", Channels.Select(p => p.AutoLevelStore ? 1 : 0));

            // SceneRecoveryDelays
            PPListHelpUtility.SetIntHexValue(list, "SceneRecoveryDelays", Channels.Select(p => p.Delay));

            // LogicLevelStoreEnable
            PPListHelpUtility.SetIntHexValue(list, "LogicLevelStoreEnable", LogicGroups.Select(p => p.AutoLevelStore ? 1 : 0));

            // lightlevel
            PPListHelpUtility.SetIntHexValue(list, "LightLevel", Channels.Select(p => p.Level).Concat(LogicGroups.Select(p => p.Level)));
        }

        #endregion Public Methods

        #region Delegate Methods
        internal void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<OutputChannelGroupInfo> e)
        {
            if (e is null || e.NewValue is null|| e.NewValue.Group is null|| e.NewValue.Channel > Channels.Count)
                return;

            // we have to get the actual index because the OutputChannelInfo
            // might filter out the channels with no output
            RecoveryChannel p = Channels[e.NewValue.Channel - 1];
            p.GroupName = e.NewValue.Group.TagName;
            p.GroupAddrInt = e.NewValue.Group.AddressAsInt;

            // auto sync automatic recovery status
            SyncAutoStoreCheckboxes(p, new PropertyChangedEventArgsWithValue<bool>(null, false, p.AutoLevelStore));

            // get the current level and assign to the sliders
            RecoveryChannel s = Channels.FirstOrDefault(c => c.GroupAddrInt == e.NewValue.Group.AddressAsInt);
            if (s != null)
            {
                SyncLevelSliders(s, new PropertyChangedEventArgsWithValue<int>(null, -1, s.Level));
            }
        }


        public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<KeyValuePair<CBusGroup, int>> e)
        {
            // Value is the zero-based logic group index. Negative values are not rejected.
            if (e is null|| e.NewValue.Key is null|| e.NewValue.Value >= LogicGroups.Count)
                return;

            RecoveryLogicGroup p = LogicGroups[e.NewValue.Value];
            p.GroupName = e.NewValue.Key.TagName;
            p.GroupAddrInt = e.NewValue.Key.AddressAsInt;

            // auto sync automatic recovery status
            SyncLogicGroupAutoStoreCheckboxes(p, new PropertyChangedEventArgsWithValue<bool>(null, false, p.AutoLevelStore));

            // get the current level and assign to the sliders
            RecoveryLogicGroup s = LogicGroups.FirstOrDefault(g => g.GroupAddrInt == e.NewValue.Key.AddressAsInt);
            if (s != null)
            {
                SyncLogicGroupLevelSliders(s, new PropertyChangedEventArgsWithValue<int>(null, -1, s.Level));
            }
        }
        #endregion Delegate Methods

        #region Assisting classes
        #region RecoveryChannel Class

        public class RecoveryChannel : ViewModelBase
        {
            private string _groupName;
            private int _level;
            private int _delay;
            private bool _autoLevelStore;

            /// <summary>
            /// index of the channel - zero based
            /// </summary>
            public int Idx { get; set; }
            public string ChannelName { get { return "Channel " + (Idx + 1).ToString(); } }

            #region ProperyChangedHandler

            /// <summary>
            /// Custom handler for the level change event 
            /// </summary>
            public event PropertyChangedWithValueEventHandler<int> LevelChangedEventHandler;

            /// <summary>
            /// Custom handler for the Delay change event 
            /// </summary>
            public event PropertyChangedWithValueEventHandler<int> DelayChangedEventHandler;

            /// <summary>
            /// Custom handler for the auto store change event 
            /// </summary>
            public event PropertyChangedWithValueEventHandler<bool> AutoStoreChangedEventHandler;
            #endregion ProperyChangedHandler

            #region Properties

            /// <summary>
            /// int representation of the address
            /// </summary>
            public int GroupAddrInt { get; set; }

            /// <summary>
            /// Name of the group
            /// </summary>
            public string GroupName
            {
                get
                {
                    return _groupName;
                }
                set
                {
                    SetProperty(ref _groupName, 
                        value, //Set the string
                        () => GroupName);
                }
            }
            /// <summary>
            /// Change the enable flag of automatic store
            /// </summary>
            public bool AutoLevelStore
            {
                get { return _autoLevelStore; }
                set
                {
                    // The equality check stops the setter from raising events when nothing
                    // changed, which also ends the sync cascades.
                    if (_autoLevelStore == value)
                        return;
                    bool old = _autoLevelStore;
                    _autoLevelStore = value;
                    OnPropertyChanged(() => AutoLevelStore);
                    // LevelPercentage depends on this flag, so its change is raised as well.
                    OnPropertyChanged(() => LevelPercentage);
                    OnPropertyChangedWithValue(AutoStoreChangedEventHandler, () => AutoLevelStore, old, value);
                }
            }

            /// <summary>
            /// Change/get the auto recovery level of this channel
            /// </summary>
            public int Level
            {
                get
                {
                    return _level;
                }
                set
                {
                    // Returning early on an equal value is what stops SyncLevelSliders from
                    // looping through same-address peers.
                    if (_level == value)
                        return;
                    var old = _level;
                    _level = value;
                    OnPropertyChanged(() => Level);
                    OnPropertyChanged(() => LevelPercentage);
                    OnPropertyChangedWithValue(LevelChangedEventHandler, () => Level, old, value);
                }
            }

            /// <summary>
            /// Change/get the auto recovery delay of this channel
            /// </summary>
            public int Delay
            {
                get
                {
                    return _delay;
                }
                set
                {
                    if (_delay == value)
                        return;
                    var old = _delay;
                    // SetProperty comes after the equality check so that the old value is captured
                    // before the field changes.
                    SetProperty(ref _delay, value, () => Delay);
                    // DelayPretty is derived from Delay and has to be refreshed too.
                    OnPropertyChanged(() => DelayPretty);
                    OnPropertyChangedWithValue(DelayChangedEventHandler, () => Delay, old, value);
                }
            }

            /// <summary>
            /// The percentage formmated value
            /// </summary>
            public string LevelPercentage
            {
                get
                {
                    // Level runs 0–255 and is shown as a whole percent, e.g. 128 → round(50.2) →
                    // "50 %". When automatic store is on, the stored level is not shown and "N/C"
                    // appears instead.
                    return AutoLevelStore ? "N/C" : Math.Round(Level * 100.0/255, 0) + " %";
                }
            }

            /// <summary>
            /// The delay formmated value
            /// </summary>
            public string DelayPretty
            {
                get
                {
                    // Delay runs 0–255 and is scaled linearly to 0–2010 seconds, then shown as
                    // mm:ss. For example, 128 → 1008.9 s → "16:48" and 255 → 2010 s → "33:30".
                    // Both parts are truncated, not rounded.
                    double t = Delay/255.0*2010;
                    var m = (int) (t/60);
                    return m.ToString("00")+":"+((int) (t % 60)).ToString("00");
                }
            }
            #endregion Properties
        }

        #endregion RecoveryChannel Class

        #region LogicGroup Class

        public class RecoveryLogicGroup : ViewModelBase
        {
            private string _groupName;
            private bool _autoLevelStore;
            private int _level;

            /// <summary>
            /// index of the logic group - zero based
            /// </summary>
            public int Idx { get; set; }
            public string LogicGroupLabel { get { return "Logic Group " + (Idx + 1).ToString() ; } }

            #region ProperyChangedHandler

            /// <summary>
            /// Custom handler for the level change event 
            /// </summary>
            public event PropertyChangedWithValueEventHandler<int> LevelChangedEventHandler;

            /// <summary>
            /// Custom handler for the auto store change event 
            /// </summary>
            public event PropertyChangedWithValueEventHandler<bool> AutoStoreChangedEventHandler;
            #endregion ProperyChangedHandler

            #region Properties

            /// <summary>
            /// int representation of the address
            /// </summary>
            public int GroupAddrInt { get; set; }

            /// <summary>
            /// Name of the group
            /// </summary>
            public string GroupName
            {
                get
                {
                    return _groupName;
                }
                set
                {
                    SetProperty(ref _groupName,
                        value, //Set the string
                        () => GroupName);
                }
            }
            /// <summary>
            /// Change the enable flag of automatic store
            /// </summary>
            public bool AutoLevelStore
            {
                get { return _autoLevelStore; }
                set
                {
                    if (_autoLevelStore == value)
                        return;
                    bool old = _autoLevelStore;
                    _autoLevelStore = value;
                    OnPropertyChanged(() => AutoLevelStore);
                    OnPropertyChanged(() => LevelPercentage);
                    OnPropertyChangedWithValue(AutoStoreChangedEventHandler, () => AutoLevelStore, old, value);
                }
            }

            /// <summary>
            /// Change/get the auto recovery level of this logic group
            /// </summary>
            public int Level
            {
                get
                {
                    return _level;
                }
                set
                {
                    // Returning early on an equal value ends the logic group sync cascades.
                    if (_level == value)
                        return;
                    var old = _level;
                    _level = value;
                    OnPropertyChanged(() => Level);
                    OnPropertyChanged(() => LevelPercentage);
                    OnPropertyChangedWithValue(LevelChangedEventHandler, () => Level, old, value);
                }
            }

            /// <summary>
            /// The percentage formmated value
            /// </summary>
            public string LevelPercentage
            {
                get
                {
                    // The percentage is shown even when automatic store is on, unlike
                    // RecoveryChannel.
                    return Math.Round(Level * 100.0 / 255, 0) + " %";
                }
            }
            #endregion Properties
        }
        #endregion LogicGroup Class
        #endregion Assisting classes
    }
}
