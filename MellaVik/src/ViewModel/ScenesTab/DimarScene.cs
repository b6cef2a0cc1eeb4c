/*
 * View models for one scene in a scenes tab. DimarScene holds the scene's trigger group, action
 * selector, option flags, cross-fade time and a collection of SceneComponent rows, and each row
 * picks one group, a target level, a ramp rate and a fade time. Each row adds itself to its
 * scene's SceneCPColl, and each scene adds itself to the tab's SceneColl. The scene's
 * GroupAddressFilter bits mark which group addresses are still free for rows: choosing a group
 * clears its bit, and the previous group's bit is set again. The tab-wide TriggerASFilter does the
 * same for action selectors across scenes, and two converters map fade times between seconds and a
 * two-byte encoding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using MellaVik.Mapping;
using MellaVik.ViewModel.DMXTab;
using CBusLogicModel.CBusObjects;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.SharedControl;

namespace MellaVik.ViewModel.ScenesTab
{
    /// <summary>
    /// One row of a scene. The constructor reads parent.ParentVM.PrimApp, so the parent scene must
    /// already have its tab set.
    /// </summary>
    public sealed class SceneComponent : ViewModelBase
    {
        #region Variables

        private int _targetLevel;
        private int _fadeTimeInt;
        private bool _isSelected;
        private ICommand _editFadeTime;

        #endregion

        #region Properties

        public DimarScene ParentVM { get; set; }

        /// <summary>
        /// The row adds itself to the parent's SceneCPColl before Initialize, so it is already in
        /// that collection when its first group is selected.
        /// </summary>
        public SceneComponent(DimarScene parent)
        {
            ParentVM = parent;

            FadeTimeVM = new SceneFadeTimeDialogVM();
            RampRateColl = new DMXRampRateComboVM();
            // The group list is given the scene's GroupAddressFilter. The selection handler writes
            // to GroupColl.AddressFilter and then asks the scene to refresh every row's list.
            GroupColl = new CBusGroupVM(parent.ParentVM.PrimApp, null, PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance())
                            {
                                AddressFilter = parent.GroupAddressFilter,
                                AutoSelectAfterRefresh = true
                            };
            GroupColl.SelectItemHandler += GroupCollOnSelectItemHandler;

            parent.SceneCPColl.Add(this);

            Initialize();
        }

        #endregion

        #region Events Handling

        /// <summary>
        /// A newly chosen group's bit is cleared to mark it taken, and the previous group's bit is
        /// set to free it. For example, switching from group 5 to group 12 sets bit 12 false and
        /// bit 5 true. Addresses at or beyond the filter's length are skipped.
        /// </summary>
        private void GroupCollOnSelectItemHandler(object sender, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
        {
            if (e.NewValue != null && GroupColl.AddressFilter.Length > e.NewValue.Item.AddressAsInt)
                GroupColl.AddressFilter[e.NewValue.Item.AddressAsInt] = false;
            if (e.OldValue != null && GroupColl.AddressFilter.Length > e.OldValue.Item.AddressAsInt)
                GroupColl.AddressFilter[e.OldValue.Item.AddressAsInt] = true;

            // The scene re-raises CanAddMoreGroup and rebuilds every row's group list, so a group
            // taken here disappears from the other rows.
            ParentVM.RefreshCanAddMoreGroup();
            ParentVM.RefreshSceneCPGroupDataList();

            OnPropertyChanged(() => ChannelNames);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// First() throws if the group list is empty. The ramp rate goes back to index 0 and the
        /// level to 0.
        /// </summary>
        public override void Initialize()
        {
            GroupColl.ItemSelected = GroupColl.DataList.First();
            RampRateColl.Select(0);
            TargetLevel = 0;
        }

        #endregion

        #region Scene Selector

        public CBusGroupVM GroupColl { get; set; }

        #endregion

        #region Level Slider

        public int TargetLevel
        {
            get { return _targetLevel; }
            set
            {
                SetProperty(ref _targetLevel, value, () => TargetLevel);
                OnPropertyChanged(() => TargetLevelPercent);
                // When slider sync is on, one row's level is copied to every other row.
                // DoingSyncSliders is set during the loop so the sibling setters only update
                // themselves instead of fanning out again without end.
                if (ParentVM.IsSyncSliders && !ParentVM.DoingSyncSliders)
                {
                    ParentVM.DoingSyncSliders = true;
                    foreach
                        (SceneComponent item in ParentVM.SceneCPColl)
                    {
                        if (item != this)
                            item.TargetLevel = value;
                    }
                    ParentVM.DoingSyncSliders = false;
                }
            }
        }

        public string TargetLevelPercent
        {
            // The raw level is divided by the percent scale and rounded by Convert.ToInt32, which rounds
            // halves to even.
            get { return Convert.ToInt32(_targetLevel / PelreNexConst.GetInstance().PercentLevelScale) + "%"; }
        }

        #endregion

        #region Scene Fade Time

        /// <summary>
        /// Reformatted from FadeTimeVM on each read. The change is raised only after the dialog
        /// closes with OK.
        /// </summary>
        public string FadeTime
        {
            get { return FadeTimeVM.GetDHMS(); }
        }

        #endregion

        #region Scene Ramp Rate

        public DMXRampRateComboVM RampRateColl { get; set; }

        #endregion

        #region IsEnabled

        /// <summary>
        /// After the value is stored, the scene re-raises IsAnyGroupSelected. A row with no parent
        /// only stores the value.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                SetProperty(ref _isSelected, value, () => IsSelected);
                if (ParentVM == null) return;
                ParentVM.RefreshAnyGroupSelected();
            }
        }

        #endregion

        #region Utility

        /// <summary>
        /// Looks up the selected group in the tab's AvailableGroups dictionary and joins its
        /// entries with ", ". It returns an empty string if there is no dictionary, no selection,
        /// or the group is not in the dictionary.
        /// </summary>
        public string ChannelNames
        {
            get
            {
                if (ParentVM.ParentVM.AvailableGroups == null || GroupColl.ItemSelected == null) return "";
                var groups = ParentVM.ParentVM.AvailableGroups;
                if (groups.ContainsKey(GroupColl.ItemSelected.Item))
                    return string.Join(", ", groups[GroupColl.ItemSelected.Item]);
                return "";
            }
        }

        /// <summary>
        /// Called by SyncAvailableSceneComponents after the available groups change.
        /// </summary>
        public void UpdateChannelNames()
        {
            OnPropertyChanged(() => ChannelNames);
        }

        #endregion

        #region Fade Time Dialog

        public SceneFadeTimeDialogVM FadeTimeVM { get; set; }

        /// <summary>
        /// The command is created on first read unless one was assigned.
        /// </summary>
        public ICommand EditFadeTime
        {
            get { return _editFadeTime ?? (_editFadeTime = new CommandBase(OnEditFadeTime)); }
            set { _editFadeTime = value; }
        }

        /// <summary>
        /// Nothing happens unless both the scene and the tab are present, because the tab supplies
        /// the owner window.
        /// </summary>
        private void OnEditFadeTime(object obj)
        {
            if (ParentVM == null || ParentVM.ParentVM == null) return;
            var dialog = new SceneFadeTimeDialog
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // WindowInteropHelper sets a native window handle as owner, which CenterOwner needs to
            // centre the dialog over the main window.
            new WindowInteropHelper(dialog).Owner = ParentVM.ParentVM.MainWinHnd;
            FadeTimeVM.AttachToDialog(dialog);
            // FadeTime is re-raised only when OKClicked is true after AttachToDialog returns.
            if (FadeTimeVM.OKClicked)
                OnPropertyChanged(() => FadeTime);
        }

        #endregion
    }

    /// <summary>
    /// A scene: its trigger group and action selector, option flags, cross-fade time and its rows.
    /// It keeps the GroupAddressFilter that its rows share.
    /// </summary>
    public sealed class DimarScene : ViewModelBase
    {
        #region Variables

        private string _sceneName;

        private bool _isCrossFadeScene;
        private bool _isUseCBusRampRates;
        private bool _isAdvMgr;
        private bool _isFadeToOff;

        private bool _isSelected;
        private ScenesTabVM _parentVm;

        #endregion

        #region Constructor

        /// <summary>
        /// The chained constructor runs first, so registration and Initialize happen before the
        /// name is set. CrossFadeTimeVM is created only here, and the one-argument constructor
        /// leaves it null.
        /// </summary>
        public DimarScene(string name, ScenesTabVM parent) : this(parent)
        {
            SceneName = name;
            CrossFadeTimeVM = new SceneFadeTimeDialogVM();
        }

        /// <summary>
        /// The collections, the filter and both selectors are built before ParentVM is assigned.
        /// The ParentVM setter writes to the selectors and calls SyncAvailableSceneComponents,
        /// which uses SceneCPColl and GroupAddressFilter.
        /// </summary>
        public DimarScene(ScenesTabVM parent)
        {
            SceneCPColl = new ObservableCollection<SceneComponent>();

            // The filter holds MaxLevel bits indexed by group address, and true means the group
            // can still be picked by a row. All bits start false until
            // SyncAvailableSceneComponents marks the available groups.
            GroupAddressFilter = new BitArray(PelreNexConst.GetInstance().MaxLevel, false);

            TriggerGroup = new CBusGroupVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance())
                               {
                                   AutoSelectAfterRefresh = true
                               };
            ActionSelector = new CBusLevelVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance())
                                 {
                                     AutoSelectAfterRefresh = true
                                 };

            // When a trigger group is chosen, the tab-wide filter for that group is looked up,
            // created if missing with every bit true and UnusedAddrInt + 1 bits. The action
            // selector is then pointed at it, so levels taken by other scenes on the same group
            // are excluded. The action list is refreshed even when the new value is null.
            TriggerGroup.SelectItemHandler += (sender, value) =>
            {
                if (value != null && value.NewValue != null && value.NewValue.Item != null)
                {
                    var gp = value.NewValue.Item;
                    ParentVM.TriggerASFilter = ParentVM.TriggerASFilter ??
                                               new Dictionary<CBusGroup, BitArray>();
                    if (!ParentVM.TriggerASFilter.ContainsKey(gp))
                        ParentVM.TriggerASFilter[gp] = new BitArray(PelreNexConst.GetInstance().UnusedAddrInt + 1, true);
                    ActionSelector.AddressFilter = ParentVM.TriggerASFilter[gp];
                }
                ActionSelector.RefreshActionSelectorList(sender, value);
                OnPropertyChanged(() => TGName);
                OnPropertyChanged(() => IsValidTGAS);
            };

            ActionSelector.SelectItemHandler += (sender, value) =>
            {
                // This sets one selector's bit in its group's shared filter: false marks it taken,
                // true frees it. Other scenes on the same trigger group then rebuild their lists.
                // Scenes with no trigger group selected are skipped.
                Action<CBusLevel, bool> maskASFilter = (level, mask) =>
                                                           {
                                                               var gp = level.Group;
                                                               ParentVM.TriggerASFilter = ParentVM.TriggerASFilter ??
                                                                                          new Dictionary<CBusGroup, BitArray>();
                                                               if (!ParentVM.TriggerASFilter.ContainsKey(gp))
                                                                   ParentVM.TriggerASFilter[gp] = new BitArray(PelreNexConst.GetInstance().UnusedAddrInt + 1, true);
                                                               ParentVM.TriggerASFilter[gp][level.AddressAsInt] = mask;
                                                               foreach (var scene in ParentVM.SceneColl.Where(p => p != this && p.TriggerGroup != null && p.TriggerGroup.ItemSelected != null && p.TriggerGroup.ItemSelected.Item == gp))
                                                               {
                                                                   scene.ActionSelector.RefreshDataList(false);
                                                               }
                                                           };

                // The new level is marked taken before the previous one is freed.
                if (value.NewValue != null && value.NewValue.Item != null)
                    maskASFilter(value.NewValue.Item, false);
                if (value.OldValue != null && value.OldValue.Item != null)
                    maskASFilter(value.OldValue.Item, true);

                OnPropertyChanged(() => ASName);
                OnPropertyChanged(() => IsValidTGAS);
            };

            // ParentVM is assigned after both handlers are hooked. Its setter reinitializes the
            // selectors, and SceneCPColl is still empty here, so the sync only rebuilds the filter
            // from AvailableGroups.
            ParentVM = parent;
            parent.SceneColl.Add(this);

            Initialize();
        }

        /// <summary>
        /// Resets the trigger group and action selector, then removes every row.
        /// </summary>
        public override void Initialize()
        {
            InitializeTriggerAS();

            if (SceneCPColl == null) return;
            SceneCPColl.Clear();
        }

        private void InitializeTriggerAS()
        {
            if (TriggerGroup != null)
                TriggerGroup.Initialize();
            if (ActionSelector != null)
                ActionSelector.Initialize();
        }

        #endregion

        #region Delphi Parents

        /// <summary>
        /// Setting the same tab again does nothing. Otherwise the scene takes the tab's
        /// configuration, points both selectors at the tab's trigger application and
        /// DelphiInterface, rebuilds the group filter and reinitializes the selectors. During
        /// construction Initialize therefore runs twice: once from this setter and once from the
        /// constructor.
        /// </summary>
        internal ScenesTabVM ParentVM
        {
            get { return _parentVm; }
            set
            {
                if (_parentVm == value)
                    return;
                _parentVm = value;
                DimarConf = _parentVm.Conf;
                TriggerGroup.CurrentCBusApplication = _parentVm.TriggerControl;
                TriggerGroup.DelphiInterface = _parentVm.DelphiInterface;
                ActionSelector.CurrentCBusApplication = _parentVm.TriggerControl;
                ActionSelector.DelphiInterface = _parentVm.DelphiInterface;
                SyncAvailableSceneComponents();

                InitializeTriggerAS();
            }
        }

        #endregion

        #region Configuration

        public PelreNexConf DimarConf { get; private set; }

        #endregion

        #region Group and Action Selector

        public CBusGroupVM TriggerGroup { get; private set; }

        public CBusLevelVM ActionSelector { get; private set; }

        #endregion

        #region Scene Name

        /// <summary>
        /// No change notification is raised when the name is unchanged.
        /// </summary>
        public string SceneName
        {
            get { return _sceneName; }
            set
            {
                if (value.Equals(_sceneName)) return;
                _sceneName = value;
                OnPropertyChanged(() => SceneName);
            }
        }

        #endregion

        #region Group, Action Selector Names

        /// <summary>
        /// Returns UnusedAddrTag when no trigger group is selected. IsValidTGAS relies on this tag.
        /// </summary>
        public string TGName
        {
            get
            {
                if (TriggerGroup == null ||
                    TriggerGroup.ItemSelected == null) return PelreNexConst.GetInstance().UnusedAddrTag;
                return TriggerGroup.ItemSelected.Name;
            }
        }

        public string ASName
        {
            get
            {
                if (ActionSelector == null ||
                    ActionSelector.ItemSelected == null) return PelreNexConst.GetInstance().UnassignedAddrTag;
                return ActionSelector.ItemSelected.Name;
            }
        }

        /// <summary>
        /// Read and written by SceneComponent.TargetLevel to copy one row's level to the others
        /// without recursion.
        /// </summary>
        public bool IsSyncSliders { get; set; }
        public bool DoingSyncSliders { get; set; }

        #endregion

        #region CrossFade Switch

        public bool IsCrossFadeScene
        {
            get { return _isCrossFadeScene; }
            set { SetProperty(ref _isCrossFadeScene, value, () => IsCrossFadeScene); }
        }

        #endregion

        #region FadeTimeMode

        public bool IsUseCBusRampRates
        {
            get { return _isUseCBusRampRates; }
            set { SetProperty(ref _isUseCBusRampRates, value, () => IsUseCBusRampRates); }
        }

        #endregion

        #region Advance Manager

        public bool IsAdvMgr
        {
            get { return _isAdvMgr; }
            set { SetProperty(ref _isAdvMgr, value, () => IsAdvMgr); }
        }

        #endregion

        #region Fade To Off

        public bool IsFadeToOff
        {
            get { return _isFadeToOff; }
            set { SetProperty(ref _isFadeToOff, value, () => IsFadeToOff); }
        }

        #endregion

        #region IsEnabled

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                SetProperty(ref _isSelected, value, () => IsSelected);
                if (ParentVM == null) return;
                ParentVM.RefreshAnySceneSelected();
            }
        }

        #endregion

        #region IsValidTGAS

        /// <summary>
        /// True only when both names differ from their tags. A selected item whose name equals the
        /// tag would also count as invalid.
        /// </summary>
        public bool IsValidTGAS
        {
            get
            {
                return !TGName.Equals(PelreNexConst.GetInstance().UnusedAddrTag) &&
                       !ASName.Equals(PelreNexConst.GetInstance().UnassignedAddrTag);
            }
        }

        #endregion

        #region SceneCP

        public ObservableCollection<SceneComponent> SceneCPColl { get; set; }

        #endregion

        #region IsAnyGroupSelected

        public bool IsAnyGroupSelected
        {
            get
            {
                if (SceneCPColl != null) return SceneCPColl.Any(p => p.IsSelected);
                return false;
            }
        }

        #endregion

        #region CanAddMoreGroup

        /// <summary>
        /// True when at least one filter bit is set, meaning some available group is not yet used
        /// by a row.
        /// </summary>
        public bool CanAddMoreGroup
        {
            get
            {
                if (GroupAddressFilter == null || !GroupAddressFilter.Cast<bool>().Contains(true)) return false;
                return true;
            }
        }

        internal void RefreshAnyGroupSelected()
        {
            OnPropertyChanged(() => IsAnyGroupSelected);
        }

        internal void RefreshCanAddMoreGroup()
        {
            OnPropertyChanged(() => CanAddMoreGroup);
        }

        /// <summary>
        /// Rebuilds every row's group list from the shared filter. Rows without a group list are
        /// skipped.
        /// </summary>
        internal void RefreshSceneCPGroupDataList()
        {
            foreach (var scn in SceneCPColl.Where(p => p.GroupColl != null))
            {
                scn.GroupColl.RefreshDataList(false);
            }
        }

        #endregion

        #region Cross Fade Time

        public SceneFadeTimeDialogVM CrossFadeTimeVM { get; set; }

        /// <summary>
        /// Falls back to a zero duration when CrossFadeTimeVM is null, as it is after the
        /// one-argument constructor.
        /// </summary>
        public string CrossFadeTime
        {
            get { return CrossFadeTimeVM != null ? CrossFadeTimeVM.GetDHMS() : "0d 0h 0m 0s"; }
        }

        #endregion

        #region Misc

        /// <summary>
        /// Reloads both trigger sources and tries to reselect the current items.
        /// </summary>
        public void RefreshTriggerSources()
        {
            TriggerGroup.RefreshDataSourceAndReSelect();
            ActionSelector.RefreshDataSourceAndReSelect();
        }

        public BitArray GroupAddressFilter { get; set; }

        /// <summary>
        /// Rebuilds the group filter from scratch: every bit is cleared, bits for groups in the
        /// tab's AvailableGroups are set, and bits for groups chosen by rows are cleared. Rows are
        /// then removed if they have no group or their group is no longer available, and the rest
        /// refresh their lists and channel names. For example, with groups 1, 2 and 3 available and
        /// one row on group 2, bits 1 and 3 end true and bit 2 false.
        /// </summary>
        public void SyncAvailableSceneComponents()
        {
            if (SceneCPColl == null) return;
            var validGroups = ParentVM.AvailableGroups;
            GroupAddressFilter.SetAll(false);

            foreach (var group in validGroups.Keys)
            {
                GroupAddressFilter[group.AddressAsInt] = true;
            }
            foreach (var comp in SceneCPColl.Where(p => p.GroupColl != null && p.GroupColl.GetSelected() != null))
            {
                GroupAddressFilter[comp.GroupColl.GetSelected().AddressAsInt] = false;
            }
            // ToList takes a snapshot because removing from SceneCPColl while enumerating it would
            // throw.
            var needRemoval = SceneCPColl.Where(p => (p.GroupColl.GetSelected() == null || !validGroups.ContainsKey(p.GroupColl.GetSelected()))).ToList();
            foreach (var comp in needRemoval)
            {
                if (comp.GroupColl.GetSelected() != null)
                    GroupAddressFilter[comp.GroupColl.GetSelected().AddressAsInt] = true;
                SceneCPColl.Remove(comp);
            }
            foreach (var comp in SceneCPColl)
            {
                comp.GroupColl.RefreshDataList(false);
                comp.UpdateChannelNames();
            }
            RefreshCanAddMoreGroup();
        }

        /// <summary>
        /// A read-only check that changes nothing. It is true if any row's group is missing from
        /// AvailableGroups or maps to a null or empty list.
        /// </summary>
        public bool CheckIfNeedRemove()
        {
            if (ParentVM == null || ParentVM.AvailableGroups == null || SceneCPColl == null) return false;
            foreach (var comp in SceneCPColl)
            {
                if (!ParentVM.AvailableGroups.ContainsKey(comp.GroupColl.GetSelected())) return true;
                if (ParentVM.AvailableGroups[comp.GroupColl.GetSelected()] == null ||
                    ParentVM.AvailableGroups[comp.GroupColl.GetSelected()].Count <= 0) return true;
            }
            return false;
        }

        /// <summary>
        /// In ramp-rate mode the low byte is returned as is. Otherwise the top two bits of the high
        /// byte choose a multiplier: 0 means 1, 1 means 10, 2 means 60, and 3 keeps 1. The low 14
        /// bits of the combined word are the count. For example, high 0x41 and low 0x2C give
        /// multiplier 10 and count 0x012C = 300, so 3000 seconds.
        /// </summary>
        public int FadeTimeHex2Seconds(int fadeTimeLow, int fadeTimeHigh)
        {
            if (IsUseCBusRampRates) return fadeTimeLow;

            int multiplier = 1;
            switch (fadeTimeHigh >> 6)
            {
                case 0x0:
                    multiplier = 1;
                    break;
                case 0x1:
                    multiplier = 10;
                    break;
                case 0x2:
                    multiplier = 60;
                    break;
            }
            int numSeconds = ((fadeTimeHigh << 8) | fadeTimeLow) & 0x3FFF;
            return numSeconds * multiplier;
        }

        /// <summary>
        /// The inverse of FadeTimeHex2Seconds. Up to 16383 seconds are stored as they are, up to
        /// 163830 in tens with flag 0x40, and up to 982980 in minutes with flag 0x80. Integer
        /// division drops the remainder: 20005 gives 2000, so low 0xD0 and high 0x47, which decode
        /// back to 20000.
        /// </summary>
        public void FadeTimeSeconds2Hex(int fadeTime, out int low, out int high)
        {
            if (IsUseCBusRampRates)
            {
                low = fadeTime;
                high = 0;
                return;
            }

            low = fadeTime & 0xFF;
            high = 0;
            if (fadeTime <= 16383)
            {
                // 14 bits utilized
                high = fadeTime >> 8;
            }
            else if (fadeTime <= 163830)
            {
                // 14 bits utilized, 10s multiplier
                low = (fadeTime / 10) & 0xFF;
                high = ((fadeTime / 10) >> 8) | 0x40;
            }
            else if (fadeTime <= 982980)
            {
                // 14 bits utilized, 60s multiplier
                low = (fadeTime / 60) & 0xFF;
                high = ((fadeTime / 60) >> 8) | 0x80;
            }
        }

        /// <summary>
        /// Call this after editing CrossFadeTimeVM so that the bound text updates.
        /// </summary>
        public void UpdateCrossFadeTime()
        {
            OnPropertyChanged(() => CrossFadeTime);
        }

        #endregion
    }
}
