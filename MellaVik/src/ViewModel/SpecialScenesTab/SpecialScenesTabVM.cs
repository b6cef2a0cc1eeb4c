/*
 * Backs a tab for editing special scenes: for each SpecialScene it keeps a grid of channel rows
 * with target levels, plus CBus-loss and halogen-clean settings, a trigger group and an action
 * selector. Model2VM rebuilds all of this from the unit's parameter attributes, turning hex level
 * masks into rows through CreateChannelScene, and VM2Model writes the grids and settings back to
 * the same named parameters. Selecting a scene in the catalog swaps CurrentGridVM, which the add,
 * remove and slider-sync handlers act on. Group names reach rows through GroupNameMap, which
 * property-change notifications keep current. Each grid is created lazily, once per scene, and
 * reads the tab's Conf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Units;
using HydraCommon;
using MellaVik.BaseViewModels;
using MellaVik.Mapping;
using MellaVik.ViewModel.ChannelsTab;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.Mapping;
using MVVMBase.SharedControl;

namespace MellaVik.ViewModel.SpecialScenesTab
{
    public class SpecialScenesTabVM : DimarVMBase, IListenPropertyChange<OutputChannelGroupInfo>, IListenPropertyChange<CBusApplication>
    {
        /// <summary>
        /// Channel number to group name, filled with "&lt;Unknown&gt;" for channels 1 to
        /// GetChannleNum in the constructor and overwritten by AcceptPropertyChange; AddChannel
        /// reads it to label new rows, and any key outside that range falls back to
        /// "&lt;Unknown&gt;".
        /// </summary>
        public Dictionary<int, string> GroupNameMap { get; set; }

        public SSCatalogVM SpecialSceneCatalog { get; set; }

        /// <summary>
        /// Parameter name holding each scene's level mask. Model2VM and VM2Model both index it, so
        /// any scene that gets a grid must have an entry here or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<SpecialScene, string> PPNameMapForSS = new Dictionary<SpecialScene, string>()
            {{SpecialScene.CBusLoss, "SceneCBusLoss"},{SpecialScene.HalogenClean, "HalogenCleanChannelMask"},
                {SpecialScene.Aux1, "SceneDryContact1"}, {SpecialScene.Aux2, "SceneDryContact2"},
                {SpecialScene.Aux3, "SceneDryContact3"}, {SpecialScene.Aux4, "SceneLoadShed"}};

        /// <summary>
        /// When true, a change to one row's target level is copied to every other row of the
        /// current grid by SyncSliders; Initialize sets it back to false.
        /// </summary>
        public bool IsSlidersSync { get; set; }


        //In order to support multi-channel edit, every scene will have one SSGridVM associated. Editting
        //mulit-channel only shows the grid belonging to the current selected scene
        public Dictionary<SpecialScene, SSGridVM> SSGridVMMap { get; private set; }

        #region Trigger Group & Selecter

        public CBusGroupVM TriggerGroup { get; private set; }

        public CBusLevelVM ActionSelector { get; private set; }

        #endregion

        private SSGridVM _currentGridVM;
        /// <summary>
        /// The grid that OnAdd, OnRemove, AddChannel and SyncSliders work on; CreateChannelScene
        /// and SelectSceneCatalog switch it, and it may be null until a scene is selected.
        /// </summary>
        public SSGridVM CurrentGridVM
        {
            get { return _currentGridVM; }
            set
            {
                if (_currentGridVM == value) return;
                _currentGridVM = value;
                OnPropertyChanged(() => CurrentGridVM);
            }
        }

        public bool IsAnySceneSelected
        {
            get
            {
                if (SpecialSceneCatalog == null) return false;
                var ss = SpecialSceneCatalog.GetSelected();
                return true;
            }
        }

        #region For Display Custom Scene Data

        private Visibility _cBusLossVisibility;
        public Visibility CBusLossVisibility
        {
            get { return _cBusLossVisibility; }
            set
            {
                if (_cBusLossVisibility == value) return;
                _cBusLossVisibility = value;
                OnPropertyChanged(() => CBusLossVisibility);
            }
        }

        private Visibility _helogenCleanVisibility;
        public Visibility HelogenCleanVisibility
        {
            get { return _helogenCleanVisibility; }
            set
            {
                if (_helogenCleanVisibility == value) return;
                _helogenCleanVisibility = value;
                OnPropertyChanged(() => HelogenCleanVisibility);
            }
        }

        private int _cBusLossFadeTime;
        public int CBusLossFadeTime
        {
            get { return _cBusLossFadeTime; }
            set
            {
                if (_cBusLossFadeTime == value) return;
                _cBusLossFadeTime = value;
                OnPropertyChanged(() => CBusLossFadeTime);
            }
        }

        private int _halogenFadeTime;
        public int HalogenFadeTime
        {
            get { return _halogenFadeTime; }
            set
            {
                if (_halogenFadeTime == value) return;
                _halogenFadeTime = value;
                OnPropertyChanged(() => HalogenFadeTime);
            }
        }

        private int _halogenDuration;
        public int HalogenDuration
        {
            get { return _halogenDuration; }
            set
            {
                // Values below 1 are ignored, so a stored duration of 0 read by Model2VM leaves
                // the default from Initialize in place.
                if(value < 1) return;
                if (_halogenDuration == value) return;
                _halogenDuration = value;
                OnPropertyChanged(() => HalogenDuration);
            }
        }

        #endregion

        private string _sceneGroupTitle;
        public string SceneGroupTitle
        {
            get { return _sceneGroupTitle; }
            set
            {
                if (_sceneGroupTitle == value) return;
                _sceneGroupTitle = value;
                OnPropertyChanged(() => SceneGroupTitle);
            }
        }

        private SpecialScenesTabVM(PelreNexConf conf)
        {
            Conf = conf;
            GroupNameMap = new Dictionary<int, string>();
            // Channels are numbered from 1, matching the 1-based channel numbers that VM2Model
            // turns into mask indexes by subtracting one.
            for (int i = 1; i <= Conf.GetChannleNum(); ++i)
            {
                GroupNameMap.Add(i, "<Unknown>");
            }

            SpecialSceneCatalog = new SSCatalogVM();

            TriggerGroup = new CBusGroupVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance());
            ActionSelector = new CBusLevelVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance());

            // Choosing a trigger group refreshes the action selector's list, so the two stay
            // linked for the lifetime of the tab.
            TriggerGroup.SelectItemHandler += ActionSelector.RefreshActionSelectorList;

            SpecialSceneCatalog.SelectItemHandler += SelectSceneCatalog;

            // The selection handler is attached before this assignment; if the catalog raises
            // SelectItemHandler here, SelectSceneCatalog runs before Initialize, and that works
            // because Conf is already set for the grid it creates.
            SpecialSceneCatalog.ItemSelected = SpecialSceneCatalog.DataList.FirstOrDefault();

            Initialize();
        }

        /// <summary>
        /// On initializeing, it will reset all member in the view model
        /// </summary>
        public sealed override void Initialize()
        {
            // Resets the scalar settings and both selectors, then clears the rows of every grid
            // that already exists without removing grids from the map; HalogenFadeTime and
            // SceneGroupTitle keep their values.
            IsSlidersSync = false;
            CBusLossFadeTime = PelreNexConst.GetInstance().MaxLevel;
            
            CBusLossVisibility = Visibility.Collapsed;
            HelogenCleanVisibility = Visibility.Collapsed;

            HalogenDuration = Conf.DefaultHalogenCleanDuration();

            TriggerGroup.Initialize();
            ActionSelector.Initialize();

            if (SSGridVMMap == null) return;
            foreach (var ssGridVMMap in SSGridVMMap.Where(ssGridVm => ssGridVm.Value != null))
            {
                ssGridVMMap.Value.Initialize();
            }
        }

        public void CreateChannelScene(SpecialScene ss, int channelNum, int targetLevel)
        {
            // Temporarily points CurrentGridVM at the target scene's grid because AddChannel only
            // works on the current grid, then restores the previous grid so the visible scene does
            // not change; this raises CurrentGridVM change notifications twice.
            var tmp = CurrentGridVM;
            CurrentGridVM = FindGridVM(ss);

            AddChannel(channelNum, targetLevel);

            CurrentGridVM = tmp;
        }


        private void SelectSceneCatalog(object sender, PropertyChangedEventArgsWithValue<ComboItem<SpecialScene, string>> e)
        {
            // IsAnySceneSelected is re-announced even when the new value is null. Before
            // switching, the old grid's row selection is cleared, then the CBus-loss or halogen
            // panel is shown only for the matching scene.
            var selected = e.NewValue;
            OnPropertyChanged(() => IsAnySceneSelected);
            if (selected == null) return;
            if(CurrentGridVM != null) CurrentGridVM.SelectedItem = null;
            CurrentGridVM = FindGridVM(selected.Item);

            CBusLossVisibility = selected.Item == SpecialScene.CBusLoss ? Visibility.Visible : Visibility.Collapsed;
            HelogenCleanVisibility = selected.Item == SpecialScene.HalogenClean ? Visibility.Visible : Visibility.Collapsed;
            SceneGroupTitle = "Editting Scene: " + selected.Name;
        }

        private SSGridVM FindGridVM(SpecialScene ss)
        {
            // Creates the map on first use and one grid per scene on first request, also replacing
            // a null entry, so callers always get a non-null grid and each scene keeps the same
            // grid for the life of the tab.
            SSGridVMMap = SSGridVMMap ?? new Dictionary<SpecialScene, SSGridVM>();
            if (!SSGridVMMap.ContainsKey(ss))
            {
                SSGridVMMap[ss] = new SSGridVM(this);
            }
            SSGridVMMap[ss] = SSGridVMMap[ss] ?? new SSGridVM(this);
            return SSGridVMMap[ss];
        }

        #region Implement IListenPropertyChange
        /// <summary>
        /// It will keep the Groups observable collection clean 
        /// when user modifies the common button group
        /// 
        /// Every group will be monitered for channel number
        /// and group name changement.
        /// </summary>
        public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<OutputChannelGroupInfo> e)
        {
            //Because PropertyChanged event will be invoked because only one
            //of two property (channel number and group info) did changed.
            //Therefore check the propertyName.
            if (e == null || SSGridVMMap == null) return;
            // Only changes to the ChannelGroup property matter; other property names return early.
            // The map is updated even for channel numbers it did not hold yet.
            if (!e.PropertyName.Equals(PelreNexGlobalName.GetInstance().ChannelGroup)) return;

            var newGroupName = e.NewValue.Group.TagName;
            var channelNo = e.NewValue.Channel;
            
            GroupNameMap[channelNo] = newGroupName;

            foreach (var ss in SSGridVMMap.Keys)
            {
                if (SSGridVMMap[ss].CGTTVRowColl == null) continue;
                // SingleOrDefault assumes at most one row per grid uses a given channel; two rows
                // with the same channel would make it throw InvalidOperationException.
                var row = SSGridVMMap[ss].CGTTVRowColl.SingleOrDefault(rowVm => rowVm.SSChannelColumn.ItemSelected.Item == channelNo);
                if (row != null)
                {
                    row.ChannelGroup = newGroupName;
                }
            }
        }

        /// <summary>
        /// When Data base change then update datasource
        /// </summary>
        public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<CBusApplication> e)
        {
            // A change to the CBus application reloads the lists of both selectors from their data
            // source.
            TriggerGroup.RefreshDataSource();
            ActionSelector.RefreshDataSource();
        }
        #endregion

        #region Add New Channel

        private ICommand _addChannelScene;

        public ICommand AddChannelScene
        {
            get { return _addChannelScene ?? (_addChannelScene = new CommandBase(OnAdd)); }
            set { _addChannelScene = value; }
        }

        private void OnAdd(object obj)
        {
            if (CurrentGridVM == null) return;
            if (SpecialSceneCatalog.ItemSelected == null) return;
            // New rows start with channel -1, which is not a GroupNameMap key, so their group
            // shows "<Unknown>"; the default target level is 1 for HalogenClean and 0 for the
            // other scenes.
            AddChannel(-1, SpecialSceneCatalog.ItemSelected.Item == SpecialScene.HalogenClean ? 1 : 0);
            // CanAddMorChannel is a computed property, so the view is only told about the new
            // count through this call.
            CurrentGridVM.UpdateCanAddMoreChannel();
        }

        private void AddChannel(int channelNum, int targetLevel)
        {
            // Adding stops silently once the grid holds GetChannleNum rows, so both the command
            // and Model2VM cannot go past the channel count.
            CurrentGridVM.CGTTVRowColl = CurrentGridVM.CGTTVRowColl ?? new ObservableCollection<CGTTVRowVM>();
            if (CurrentGridVM.CGTTVRowColl.Count >= Conf.GetChannleNum()) return;

            var grpName = "<Unknown>";
            if (GroupNameMap.ContainsKey(channelNum))
            {
                grpName = GroupNameMap[channelNum];
            }

            var rowVm = new CGTTVRowVM(channelNum, grpName, targetLevel, CurrentGridVM);

            // Every row reports target-level changes to SyncSliders, which acts on CurrentGridVM
            // at the time of the change, not on the grid the row was added to.
            rowVm.TargeLevelChangedHandler += SyncSliders;

            CurrentGridVM.CGTTVRowColl.Add(rowVm);
        }

        private void SyncSliders(object sender, PropertyChangedEventArgsWithValue<int> value)
        {
            // The flag is cleared while the level is pushed to the other rows, so any nested
            // handler calls raised by those assignments return at once instead of recursing; it is
            // set again afterwards.
            if(!IsSlidersSync) return;
            IsSlidersSync = false;
            var setLevel = value.NewValue;
            foreach (var row in CurrentGridVM.CGTTVRowColl)
            {
                if(row == sender) continue;
                row.TargetLevel = setLevel;
            }
            IsSlidersSync = true;
        }

        #endregion

        #region Remove Existed Channel

        private ICommand _removeChannelScene;
        public ICommand RemoveChannelScene
        {
            get { return _removeChannelScene ?? (_removeChannelScene = new CommandBase(OnRemove)); }

            set { _removeChannelScene = value; }
        }

        private void OnRemove(object obj)
        {
            if (CurrentGridVM == null || CurrentGridVM.CGTTVRowColl == null) return;

            // ToList takes a snapshot first, because removing rows from the collection while
            // enumerating the live Where query would throw.
            var selectedItems = CurrentGridVM.CGTTVRowColl.Where(p => p.IsSelected).ToList();
            foreach (var row in selectedItems)
            {
                row.IsSelected = false;
                // Each removed row has its selection and channel choice cleared before it leaves
                // the collection.
                if (row.SSChannelColumn != null)
                    row.SSChannelColumn.ItemSelected = null;
                CurrentGridVM.CGTTVRowColl.Remove(row);
            }

            CurrentGridVM.UpdateCanAddMoreChannel();
        }
        #endregion

        #region Enhance Constructurs

        /// <summary>
        /// Chains to the private constructor first, so the catalog, selectors and group map exist
        /// before the unit and the CBus interface are attached.
        /// </summary>
        public SpecialScenesTabVM(PelreNexConf conf, CBusBaseModel unit, ICBusNetworkGlobalDelphiFunctions delphiInterface) : this(conf)
        {
            Unit = unit;
            TriggerGroup.DelphiInterface = delphiInterface;
            
            if (Unit != null && Unit.Network != null)
            {
                // The trigger group's application is looked up by the trigger control address;
                // when Unit or its Network is null it is left unset, and the action selector
                // copies whatever value it has.
                TriggerGroup.CurrentCBusApplication = Unit.Network.GetApplicationByAddress(PelreNexConst.GetInstance().TriggerControlAddrInt, true);
            }

            ActionSelector.CurrentCBusApplication = TriggerGroup.CurrentCBusApplication;
            
            ActionSelector.DelphiInterface = TriggerGroup.DelphiInterface;
        }

        #endregion


        #region Implement Conversion between View Model and Model

        public void Model2VM()
        {
            // Initialize clears existing grid rows first, so loading replaces rows rather than
            // appending to rows from an earlier load.
            Initialize();

            if (Unit == null || Unit.PPAttributes == null) return;
            List<PPAttribute> PPList = Unit.PPAttributes;

            Action<SpecialScene, string, int> makeSceneChannel = (ss, pp, ignoreValue) =>
            {
                var levelMask = new List<int>();
                // A mask that cannot be read leaves that scene with no rows.
                if (!PPListHelpUtility.GetHexIntValue(PPList, pp, ref levelMask))
                    return;

                int channelNum = 0;
                // Entries equal to ignoreValue mean "channel not in this scene" and are skipped;
                // each entry keeps its position as its channel number: a mask of [x, ignore, y]
                // gives channels 1 and 3.
                foreach (var t in levelMask)
                {
                    // Stops once the maximum channel count has been reached, so a longer mask in
                    // the parameters cannot create extra rows.
                    if (channelNum >= Conf.GetMaxChannleNum()) break;
                    ++channelNum;
                    if (t == ignoreValue) continue;
                    var targetLevel = t;
                    // Stored levels at or above one less than the offset point are shifted up by
                    // one, and VM2Model shifts back down those at or above the point itself, so a
                    // value survives a round trip. If the offset point were 100, a stored 99
                    // becomes 100 here and is written back as 99, while a stored 50 stays 50 both
                    // ways.
                    if ((t + 1) >= Conf.GetTagetLevelOffSetPoint())
                    {
                        ++targetLevel;
                    }

                    CreateChannelScene(ss, channelNum, targetLevel);
                }
            };

            // The ignore values match the defaults VM2Model fills unused channels with: MaxLevel
            // for the Aux and CBus-loss scenes and 0 for HalogenClean. For example, an Aux1 mask
            // of [MaxLevel, 5, MaxLevel] gives one row, channel 2 at level 5, provided 5 is below
            // the offset point minus one.
            var afterLegacyTargetLevel = PelreNexConst.GetInstance().MaxLevel;
            makeSceneChannel(SpecialScene.Aux1, PPNameMapForSS[SpecialScene.Aux1], afterLegacyTargetLevel);
            makeSceneChannel(SpecialScene.Aux2, PPNameMapForSS[SpecialScene.Aux2], afterLegacyTargetLevel);
            makeSceneChannel(SpecialScene.Aux3, PPNameMapForSS[SpecialScene.Aux3], afterLegacyTargetLevel);
            makeSceneChannel(SpecialScene.Aux4, PPNameMapForSS[SpecialScene.Aux4], afterLegacyTargetLevel);
            makeSceneChannel(SpecialScene.CBusLoss, PPNameMapForSS[SpecialScene.CBusLoss], afterLegacyTargetLevel);
            makeSceneChannel(SpecialScene.HalogenClean, PPNameMapForSS[SpecialScene.HalogenClean], 0);

            // data is shared by the reads below, and each property is set only when its read
            // succeeds, so a missing parameter leaves the value from Initialize.
            int data = 0;

            if (PPListHelpUtility.GetSingleHexIntValue(PPList, "CBusLossFadeTime", ref data))
            {
                CBusLossFadeTime = data;
            }

            if (PPListHelpUtility.GetSingleHexIntValue(PPList, "HalogenFadeOn", ref data))
            {
                HalogenFadeTime = data;
            }

            if (PPListHelpUtility.GetSingleHexIntValue(PPList, "HalogenCleanDuration", ref data))
            {
                HalogenDuration = data;
            }
            
            if (PPListHelpUtility.GetSingleHexIntValue(PPList, "HalogenCleanTriggerGroup", ref data))
            {
                TriggerGroup.Select(data, true);
            }

            if (PPListHelpUtility.GetSingleHexIntValue(PPList, "HalogenCleanActionSelector", ref data))
            {
                ActionSelector.Select(data, true);
            }
            // The catalog ends on Aux1, which selects that scene's grid for display.
            SpecialSceneCatalog.Select(SpecialScene.Aux1);
        }

        public void VM2Model()
        {
            if (Unit == null) return;
            List<PPAttribute> PPList = Unit.PPAttributes;
            if (PPList == null) return;


            Action<SpecialScene, string, int, int> makeChannelMask = (ss, pp, defaultValue, baseDec) =>
            {
                // Scenes whose grid has no row collection are skipped, so their parameter keeps
                // its previous value.
                if (SSGridVMMap[ss] == null || SSGridVMMap[ss].CGTTVRowColl == null)
                    return;

                // The mask always has GetChannleNum entries filled with the default, and each row
                // overwrites the entry at its channel number minus one; two rows on the same
                // channel leave the later row's level.
                List<int> levelMask = new List<int>(Conf.GetChannleNum());
                for (int j = 0; j < Conf.GetChannleNum(); ++j)
                {
                    levelMask.Add(defaultValue);
                }

                foreach (var item in SSGridVMMap[ss].CGTTVRowColl)
                {
                    var tmp = item.TargetLevel;
                    if (tmp >= Conf.GetTagetLevelOffSetPoint())
                    {
                        --tmp;
                    }
                    levelMask[item.SSChannelColumn.ItemSelected.Item - 1] = tmp;
                }

                //Set Light Level to PP
                PPListHelpUtility.SetIntValue(PPList, pp, levelMask, baseDec);
            };

            // Only scenes that have been given a grid, by loading or by being selected, are
            // written; the others keep their stored masks.
            if (SSGridVMMap != null)
            {
                foreach (var ss in SSGridVMMap.Keys)
                {
                    var defaultValue = (ss == SpecialScene.HalogenClean) ? 0 : PelreNexConst.GetInstance().MaxLevel;
                    // Every scene mask is written in hexadecimal, as Model2VM reads it.
                    var baseDec = 16;
                    makeChannelMask(ss, PPNameMapForSS[ss], defaultValue, baseDec);
                }
            }


            PPListHelpUtility.SetSingleHexValue(PPList, "CBusLossFadeTime", CBusLossFadeTime);
            PPListHelpUtility.SetSingleHexValue(PPList, "HalogenCleanDuration", HalogenDuration);
            PPListHelpUtility.SetSingleHexValue(PPList, "HalogenFadeOn", HalogenFadeTime);

            // When no trigger group or action selector is chosen, the unused address constant is
            // stored instead of an address.
            PPListHelpUtility.SetSingleHexValue(PPList, "HalogenCleanTriggerGroup", TriggerGroup.ItemSelected == null ? PelreNexConst.GetInstance().UnusedAddrInt : TriggerGroup.ItemSelected.Item.AddressAsInt);
            PPListHelpUtility.SetSingleHexValue(PPList, "HalogenCleanActionSelector", ActionSelector.ItemSelected == null ? PelreNexConst.GetInstance().UnusedAddrInt : ActionSelector.ItemSelected.Item.AddressAsInt);
        }

        #endregion


        public void SetCurrentSceneContext(SpecialScene ss)
        {
            // Switches the current grid to the given scene's grid, creating it if needed, without
            // changing the catalog selection or the visible panels.
            CurrentGridVM = FindGridVM(ss);
        }
    }

    /// <summary>
    /// Holds the channel rows of one special scene. Rows are added and removed through the parent
    /// tab, and DimarConf, taken from the parent's Conf, bounds how many rows can be added.
    /// </summary>
    public class SSGridVM : ViewModelBase
    {
        public SpecialScenesTabVM ParentVM { get; set; }

        private ObservableCollection<CGTTVRowVM> _cgttvRowColl;
        public ObservableCollection<CGTTVRowVM> CGTTVRowColl
        {
            get { return _cgttvRowColl; }
            set
            {
                if (_cgttvRowColl == value) return;
                _cgttvRowColl = value;
                OnPropertyChanged(() => CGTTVRowColl);
            }
        }

        private CGTTVRowVM _selectedItem;
        public CGTTVRowVM SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value) return;
                _selectedItem = value;
                OnPropertyChanged(() => SelectedItem);
                // IsAnyRowSelected is derived from the selection, so it is re-announced with every
                // change.
                OnPropertyChanged(() => IsAnyRowSelected);
            }
        }

         public bool IsAnyRowSelected
         {
             get { return _selectedItem != null; }
         }

        //Can't add more once every channel is used.
        public bool CanAddMorChannel
        {
            get
            {
                // A grid with no collection yet counts as having room.
                return (CGTTVRowColl == null || 
                    CGTTVRowColl.Count < DimarConf.GetChannleNum());
            }
        }

        /// <summary>
        /// Must be called after rows are added or removed, since nothing else raises the change for
        /// the computed CanAddMorChannel; CreateChannelScene does not call it.
        /// </summary>
        public void UpdateCanAddMoreChannel()
        {
            OnPropertyChanged(() => CanAddMorChannel);
        }


        /// <summary>
        /// When a channel is selected, then the unoccupied channel should be excluded.
        /// </summary>
        public BitArray ChannelFilter { get; set; }

        public PelreNexConf DimarConf { get; private set; }
        public SSGridVM(SpecialScenesTabVM parentVM)
        {
            ParentVM = parentVM;
            // Reads the parent's Conf, so the parent must have Conf set before any grid is
            // created.
            DimarConf = ParentVM.Conf;
            Initialize();
        }

        public sealed override void Initialize()
        {
            // Each call resets the filter to one true bit per channel and empties the existing row
            // collection while keeping the same instance.
            ChannelFilter = new BitArray(DimarConf.GetChannleNum(), true);
            if (CGTTVRowColl != null)
                CGTTVRowColl.Clear();
        }

        public void RemoveSelected()
        {
            if (SelectedItem == null) return;
            // Removes only the single selected row; unlike OnRemove it neither clears SelectedItem
            // nor updates CanAddMorChannel.
            CGTTVRowColl.Remove(SelectedItem);
        }
    }
}
