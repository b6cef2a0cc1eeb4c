/*
 * Keeps the scenes tab's list of scenes in step with the unit's stored attributes. Model2VM reads
 * per-scene flag lists and one "SceneNNNData" list per scene into DimarScene objects and their
 * SceneComponents. VM2Model writes them back in the same layout, scenes packed from slot 1 in
 * collection order. AvailableGroups maps each C-Bus group to the 1-based channels that use it; it
 * is rebuilt from AvailableChannels whenever channel groups or the primary application change, and
 * both mapping directions depend on it. The setters for TriggerControl, DelphiInterface and
 * PrimApp push the new value into every scene's selectors.
 */
using MVVMBase.BaseViewModels;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.ComponentModel;
using System.Collections.ObjectModel;
using CBusLogicModel.Units;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using HydraCommon;
using MellaVik.Mapping;
using MVVMBase;
using MellaVik.BaseViewModels;
using MellaVik.ViewModel.ChannelsTab;
using MellaVik.ViewModel.UnitIdentificationTab;

namespace MellaVik.ViewModel.ScenesTab
{
    public class ScenesTabVM : DimarVMBase, IListenPropertyChange<OutputChannelGroupInfo>, IListenPropertyChange<CBusApplication>
    {
        #region Properties and Fields

        #region Private Fields

        DimarScene _currentScene;
        ICommand _addScene;
        ICommand _removeScene;
        ICommand _addSceneComponent;
        ICommand _removeSceneComponent;
        ICommand _editCrossFadeTime;
        bool _havingSceneInList;
        /// <summary>
        /// Application found at the trigger-control address; null when the unit or its network is
        /// missing.
        /// </summary>
        CBusApplication _triggerControl;
        ICBusNetworkGlobalDelphiFunctions _delphiInterface;
        /// <summary>
        /// Primary application of the unit; the PrimApp setter copies it into every scene
        /// component's group list.
        /// </summary>
        CBusApplication _primApp;

        #endregion

        public CBusApplication TriggerControl
        {
            get
            {
                return _triggerControl;
            }

            set
            {
                // Scenes with a null TriggerGroup or ActionSelector are skipped. During
                // construction SceneColl is still null, so only the field is set.
                _triggerControl = value;
                if (this.SceneColl == null)
                    return;

                foreach (var scene in this.SceneColl.Where(p => p.TriggerGroup != null && p.ActionSelector != null))
                {
                    scene.TriggerGroup.CurrentCBusApplication = value;
                    scene.ActionSelector.CurrentCBusApplication = value;
                }
            }
        }

        public ICBusNetworkGlobalDelphiFunctions DelphiInterface
        {
            get
            {
                return _delphiInterface;
            }

            set
            {
                // Only scenes that have both a TriggerGroup and an ActionSelector receive the new
                // interface; the rest keep their old one.
                _delphiInterface = value;
                if (this.SceneColl == null)
                    return;

                foreach (var scene in this.SceneColl.Where(p => p.TriggerGroup != null && p.ActionSelector != null))
                {
                    scene.ActionSelector.DelphiInterface = value;
                    scene.TriggerGroup.DelphiInterface = value;
                }
            }
        }

        /// <summary>
        /// Group to 1-based channel numbers, built by UpdateAvailableGroups. One group can own
        /// several channels, e.g. { G: [1, 3] }.
        /// </summary>
        public Dictionary<CBusGroup, List<int>> AvailableGroups { get; set; }

        /// <summary>
        /// Element i holds the group assigned to channel i + 1. Entries can be null or carry the
        /// unused address, and UpdateAvailableGroups skips both.
        /// </summary>
        public List<CBusGroup> AvailableChannels { get; set; }
        public Dictionary<CBusGroup, BitArray> TriggerASFilter
        {
            get;    // Filter for the combo box as sources
            set;
        }
        public IntPtr MainWinHnd { get; set; }
        public CBusApplication PrimApp
        {
            get
            {
                return _primApp;
            }
            set
            {
                // An unchanged value returns early, so the scene components are not touched again.
                if (value == _primApp)
                    return;

                _primApp = value;
                if (this.SceneColl != null)
                {
                    foreach (var scene in this.SceneColl)
                    {
                        if (scene.SceneCPColl != null)
                        {
                            foreach ( var sceneComponent in scene.SceneCPColl)
                                sceneComponent.GroupColl.CurrentCBusApplication = value;
                        }
                    }
                }
            }
        }

        public bool HavingSceneInList
        {
            get
            {
                return _havingSceneInList;
            }
            private set
            {
                // Whether any scene is selected can change when the list empties or fills, so its
                // binding is refreshed here too.
                this.SetProperty(ref _havingSceneInList, value, () => HavingSceneInList);
                this.RefreshAnySceneSelected();
            }
        }


        public ObservableCollection<DimarScene> SceneColl
        {
            get;
            set;
        }

        public DimarScene CurrentScene
        {
            get
            {
                return _currentScene;
            }
            set
            {
                if (value == _currentScene)
                    return;

                _currentScene = value;
                OnPropertyChanged(() => CurrentScene);
            }
        }

        public bool IsAnySceneSelected
        {
            get
            {
                if ( this.SceneColl != null )
                    return this.SceneColl.Any(p => p.IsSelected);
                return false;
            }
        }

        public int MaxScenesNum
        {
            get
            {
                // -1 means no configuration is loaded, so the scene limit is unknown.
                if (Conf == null)
                    return -1;
                else
                    return Conf.GetSceneNum();
            }
        }

        public bool CanAddMoreScene
        {
            get
            {
                // A null collection counts as room for more scenes. Otherwise the scene count is
                // compared with the configured maximum.
                return SceneColl == null || SceneColl.Count < Conf.GetSceneNum();
            }
        }

        internal void RefreshAnySceneSelected()
        {
            OnPropertyChanged(() => IsAnySceneSelected);
        }
        #endregion

        #region Commands

        public ICommand AddScene
        {
            get
            {
                // Commands are created on first read and kept; a value assigned through the setter
                // replaces the default handler.
                if (_addScene == null)
                {
                    _addScene = new CommandBase(OnAdd);
                }
                return _addScene;
            }
            set
            {
                _addScene = value;
            }
        }

        public ICommand RemoveScene
        {
            get
            {
                if (_removeScene == null)
                {
                    _removeScene = new CommandBase(OnRemove);
                }
                return _removeScene;
            }
            set
            {
                _removeScene = value;
            }
        }

        public ICommand AddSceneComponent
        {
            get
            {
                if (_addSceneComponent == null)
                {
                    _addSceneComponent = new CommandBase(OnAddSceneComponent);
                }
                return _addSceneComponent;
            }
            set
            {
                _addSceneComponent = value;
            }
        }

        public ICommand RemoveSceneComponent
        {
            get
            {
                if (_removeSceneComponent == null)
                {
                    _removeSceneComponent = new CommandBase(OnRemoveComponent);
                }
                return _removeSceneComponent;
            }
            set
            {
                _removeSceneComponent = value;
            }
        }

        public ICommand EditCrossFadeTime
        {
            get
            {
                if (_editCrossFadeTime == null)
                {
                    _editCrossFadeTime = new CommandBase(OnEditCrossFadeTime);
                }
                return _editCrossFadeTime;
            }
            set
            {
                _editCrossFadeTime = value;
            }
        }

        #endregion

        #region Constructor and Init

        public ScenesTabVM(PelreNexConf conf, CBusBaseModel unit, ICBusNetworkGlobalDelphiFunctions delphiInterface, IntPtr hdl
                            ,List<CBusGroup> channelGroupAddrMap)
        {
            this.Conf = conf;
            this.Unit = unit;
            this.DelphiInterface = delphiInterface;
            this.MainWinHnd = hdl;
            // The trigger-control application is looked up by its fixed address on the unit's
            // network. With no unit or network it stays null.
            this.TriggerControl = this.Unit == null || this.Unit.Network == null? null:this.Unit.Network.GetApplicationByAddress(PelreNexConst.GetInstance().TriggerControlAddrInt, true);
            AvailableGroups = new Dictionary<CBusGroup, List<int>>();
            this.AvailableChannels = channelGroupAddrMap;
            // Initialize runs last because the collection it creates is what the TriggerControl
            // and DelphiInterface setters look for.
            Initialize();
        }

        public sealed override void Initialize()
        {
            if (SceneColl == null)
            {
                SceneColl = new ObservableCollection<DimarScene>();
                // The handler is attached once, when the collection is made; Initialize runs
                // again from Model2VM on the same collection.
                SceneColl.CollectionChanged += (sender, args) =>
                {
                    HavingSceneInList = SceneColl.Count > 0;
                };
            }
            // Clearing raises CollectionChanged, which recomputes HavingSceneInList. The explicit
            // false assignment below still covers a list that was already empty.
            SceneColl.Clear();
            foreach (var group in SceneColl)
                group.Initialize();
            CurrentScene = null;
            HavingSceneInList = false;
        }

        #endregion

        #region Command Methods

        private void OnEditCrossFadeTime(object obj)
        {
            if (this.CurrentScene == null)
                return;
            
            var ed = new SceneFadeTimeDialog();
            ed.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            // Setting the owner to the native main-window handle is what lets CenterOwner place
            // the dialog over that window.
            WindowInteropHelper helper = new WindowInteropHelper(ed);
            helper.Owner = this.MainWinHnd;

            this.CurrentScene.CrossFadeTimeVM.AttachToDialog(ed);
            // The scene's stored cross-fade time is updated only when the dialog was closed with
            // OK.
            if (this.CurrentScene.CrossFadeTimeVM.OKClicked)
                this.CurrentScene.UpdateCrossFadeTime();
        }

        private void OnAddSceneComponent(object obj)
        {
            if (this.CurrentScene == null)
                return;
            // The new component is not stored here; the constructor only receives the current
            // scene to attach to.
            new SceneComponent(this.CurrentScene);
        }

        private void OnRemoveComponent(object obj)
        {
            if (this.CurrentScene == null || this.CurrentScene.SceneCPColl == null)
                return;
           
            // The selected components are copied first, so removing them does not change the
            // collection while it is being enumerated.
            List<SceneComponent> compToRemove = new List<SceneComponent>(this.CurrentScene.SceneCPColl.Where(p => p.IsSelected));
            foreach (var comp in compToRemove)
            {
                // The group selection is cleared before the component leaves the scene.
                comp.GroupColl.ItemSelected = null;
                this.CurrentScene.SceneCPColl.Remove(comp);
            }
        }

        private void OnAdd(object obj)
        {
            SceneColl = SceneColl ?? new ObservableCollection<DimarScene>();
            // The default name uses the count before the add, so with 2 scenes the new one is "New
            // Scene 3". The scene is given this view model and is not added to SceneColl here.
            var newScene = new DimarScene("New Scene " + ( SceneColl.Count + 1).ToString(), this);
            this.CurrentScene = newScene;

            // CanAddMoreScene is a computed property, so its binding is refreshed by hand after
            // the count changes.
            OnPropertyChanged(() => CanAddMoreScene);
        }

        private void OnRemove(object obj)
        {
            if (SceneColl == null)
                return;
            // The selection is copied into a list before removal, for the same reason as in
            // OnRemoveComponent.
            List<DimarScene> toRemove = new List<DimarScene>(this.SceneColl.Where(p => p.IsSelected));

            foreach (var scenToRemove in toRemove)
            {
                if (scenToRemove.ActionSelector != null)
                    scenToRemove.ActionSelector.ItemSelected = null;
                SceneColl.Remove(scenToRemove);
            }

            // The last remaining scene becomes current, or null when none are left.
            this.CurrentScene = this.SceneColl.LastOrDefault();
            OnPropertyChanged(() => CanAddMoreScene);
        }

        #endregion

        #region Private Methods

        private void UpdateAvailableGroups()
        {
            // The dictionary is cleared and refilled, never replaced, so code holding a reference
            // to it sees the new contents.
            this.AvailableGroups.Clear();
            for( int i = 0 ; i < this.AvailableChannels.Count; i++)
            {
                var group = this.AvailableChannels[i];
                if ( group != null && group.AddressAsInt != PelreNexConst.GetInstance().UnusedAddrInt )
                {
                    if (!this.AvailableGroups.ContainsKey(group) || this.AvailableGroups[group] == null)
                    {
                        this.AvailableGroups[group] = new List<int>();
                    }
                    // Channel numbers are 1-based. For AvailableChannels [A, B, A, unused] the
                    // result is { A: [1, 3], B: [2] }.
                    this.AvailableGroups[group].Add( i + 1);
                }
            }

        }

        #endregion

        #region DataModel Mapping

        public void Model2VM()
        {
            // With no unit or attribute list the view model is left as it is; Initialize is not
            // called.
            if (this.Unit == null || this.Unit.PPAttributes == null)
                return;

            List<PPAttribute> attrColl = this.Unit.PPAttributes;
            Initialize();
            // Without a primary application the tab stays empty after Initialize, and no groups
            // are mapped.
            this.PrimApp = this.Unit.GetPrimaryApp(this.DelphiInterface, true);
            if (this.PrimApp == null)
                return;
            UpdateAvailableGroups();

            List<int> intValueColl = null;
            PPListHelpUtility.GetHexIntValue(attrColl, "SceneUsed", ref intValueColl);
            List<int> usedValueColl = new List<int>();
            for (int i = 0; i < intValueColl.Count; i++)
            {
                if (intValueColl[i] > 0)
                    usedValueColl.Add(i);
            }

            List<int> hasNameValueColl = null;
            PPListHelpUtility.GetHexIntValue(attrColl, "SceneHasName", ref hasNameValueColl);
            List<int> normalValueColl = null;
            PPListHelpUtility.GetHexIntValue(attrColl, "SceneNormal", ref normalValueColl);
            List<int> useRampValueColl = null;
            PPListHelpUtility.GetHexIntValue(attrColl, "SceneUsesRampRate", ref useRampValueColl);
            List<int> canFadeValueColl = null;
            PPListHelpUtility.GetHexIntValue(attrColl, "SceneCanFadeOff", ref canFadeValueColl);
            List<int> canTweakValueColl = null;
            PPListHelpUtility.GetHexIntValue(attrColl, "SceneCanTweak", ref canTweakValueColl);

            foreach (var idx in usedValueColl)
            {
                #region Parse the Scene attribute
                string name = "";
                // Slot indices are 0-based, but attribute names are 1-based and padded to three
                // digits: slot 0 reads "Scene001Name".
                if ( hasNameValueColl[idx] > 0 )
                    name = PPListHelpUtility.GetSingleStrValue(attrColl, string.Format("Scene{0,3:000}Name", idx + 1));
                else
                {
                    name = "New Scene " + (idx + 1 ).ToString();
                }

                DimarScene newScene = new DimarScene(name, this);
                // SceneNormal is the inverse of the cross-fade flag: 0 means cross-fade.
                newScene.IsCrossFadeScene = normalValueColl[idx] == 0;
                newScene.IsUseCBusRampRates = useRampValueColl[idx] > 0;
                newScene.IsFadeToOff = canFadeValueColl[idx] > 0;
                newScene.IsAdvMgr = canTweakValueColl[idx] > 0;
                List<int> constituent = new List<int>();
                // Data layout: [0] is the trigger group address and [1] the action selector
                // address. From index 2, each channel has four entries: fade seconds, fade
                // fraction, target level, on/off.
                PPListHelpUtility.GetHexIntValue(attrColl, string.Format("Scene{0,3:000}Data", idx + 1), ref constituent);
                newScene.TriggerGroup.Select(constituent[0], true);
                newScene.ActionSelector.Select(constituent[1], true);
                // A cross-fade scene takes its overall fade time from channel 1's fade entries,
                // the same entries VM2Model writes it to.
                if (newScene.IsCrossFadeScene)
                {
                    int fadeInSecHex = constituent[2];
                    int fadeInFrac = constituent[3];
                    newScene.CrossFadeTimeVM.TotalFadeTime = newScene.FadeTimeHex2Seconds(fadeInSecHex, fadeInFrac);
                }

                // (channels * 4 + 2) / 4 truncates to the channel count, e.g. 34 / 4 = 8. So i
                // runs over channels, and AvailableChannels[i] is channel i + 1.
                for (int i = 0; i < constituent.Count / 4; i++)
                {
                    int gpAddr = this.AvailableChannels[i].AddressAsInt;

                    // A group that spans several channels makes only one component, taken from its
                    // first channel that is in the scene. VM2Model writes the same values to all
                    // of that group's channels.
                    if (gpAddr != PelreNexConst.GetInstance().UnusedAddrInt && !newScene.SceneCPColl.Any(p => p.GroupColl != null &&
                                                                                p.GroupColl.GetSelected() != null && p.GroupColl.GetSelected().AddressAsInt == gpAddr))
                    {
                        int fadeInSecHex = constituent[2 + i * 4];
                        int fadeInFracHex = constituent[3 + i * 4];
                        if (fadeInFracHex == 255 && fadeInSecHex == 255)
                            continue;   //This group was not in the scene

                        // For channel i the level and on/off values sit at 4 + 4i and 5 + 4i. For
                        // i = 1 that is entries 8 and 9.
                        int targetLevelHex = constituent[4 + i * 4];
                        int onOff = constituent[5 + i * 4];
                        //Don't count off as a scene!
                        if (targetLevelHex == 255 && onOff == 248)
                            continue;

                        
                        // Stored levels at or above one below the offset point are shifted up by
                        // one, undoing the decrement in VM2Model. With offset point P, level P is
                        // stored as P - 1 and reads back as P.
                        if (targetLevelHex + 1 >= Conf.GetTagetLevelOffSetPoint())
                        {
                            targetLevelHex++;
                        }
                        // The shift can go one past the maximum, so the level is clamped.
                        if (targetLevelHex > PelreNexConst.GetInstance().MaxLevel)
                            targetLevelHex = PelreNexConst.GetInstance().MaxLevel;

                        var newSceneComponent = new SceneComponent(newScene);
                        newSceneComponent.GroupColl.Select(gpAddr, true);
                        newSceneComponent.FadeTimeVM.TotalFadeTime = newScene.FadeTimeHex2Seconds(fadeInSecHex, fadeInFracHex);
                        newSceneComponent.TargetLevel = targetLevelHex;
                    }


                }
                #endregion
            }

            // The first loaded scene becomes current, or null when none were used.
            if (SceneColl != null)
                this.CurrentScene = SceneColl.FirstOrDefault();
        }

        public void VM2Model()
        {
            if (this.Unit == null)
                return;

            List<PPAttribute> attrColl = this.Unit.PPAttributes;
            if (attrColl == null)
                return;
            if (SceneColl == null)
                return;

            List<int> valueColl = new List<int>();

            // Each flag list is reset to GetSceneNum() zeros, and only the first SceneColl.Count
            // entries are set. Scenes are saved to slots 1, 2, ... in list order, whatever slots
            // they were loaded from.
            valueColl.SetAll(Conf.GetSceneNum(),0 , true);
            for (int i = 0; i < SceneColl.Count; i++)
            {
                valueColl[i] = 1;
            }
            PPListHelpUtility.SetIntHexValue(attrColl, "SceneUsed", valueColl);

            valueColl.SetAll(Conf.GetSceneNum(), 0, true);
            for (int i = 0; i < SceneColl.Count; i++)
            {
                // Only a non-empty name gets its "SceneNNNName" attribute and a set SceneHasName
                // flag.
                if ( SceneColl[i].SceneName.Length > 0)
                {
                    valueColl[i] = 1;
                    PPListHelpUtility.SetSingleStrValue(attrColl, string.Format("Scene{0,3:000}Name", i + 1), SceneColl[i].SceneName);
                }
            }
            PPListHelpUtility.SetIntHexValue(attrColl, "SceneHasName", valueColl);

            valueColl.SetAll(Conf.GetSceneNum(), 0, true);
            for (int i = 0; i < SceneColl.Count; i++)
                valueColl[i] = SceneColl[i].IsCrossFadeScene? 0: 1;
            PPListHelpUtility.SetIntHexValue(attrColl, "SceneNormal", valueColl);

            valueColl.SetAll(Conf.GetSceneNum(), 0, true);
            for (int i = 0; i < SceneColl.Count; i++)
                valueColl[i] = SceneColl[i].IsUseCBusRampRates ? 1 : 0;
            PPListHelpUtility.SetIntHexValue(attrColl, "SceneUsesRampRate", valueColl);

            valueColl.SetAll(Conf.GetSceneNum(), 0, true);
            for (int i = 0; i < SceneColl.Count; i++)
                valueColl[i] = SceneColl[i].IsFadeToOff ? 1 : 0;
            PPListHelpUtility.SetIntHexValue(attrColl, "SceneCanFadeOff", valueColl);

            valueColl.SetAll(Conf.GetSceneNum(), 0, true);
            for (int i = 0; i < SceneColl.Count; i++)
                valueColl[i] = SceneColl[i].IsAdvMgr ? 1 : 0;
            PPListHelpUtility.SetIntHexValue(attrColl, "SceneCanTweak", valueColl);

            #region Set the constituent

            // Two header entries, then four per channel. For 8 channels that is 34 entries.
            int constituentNum = Conf.GetChannleNum() * 4 + 2;
            List<int> constituent = new List<int>();
            for (int j = 0; j < SceneColl.Count; j++)
            {
                // 255 in the fade entries marks a channel as not in the scene, and 255 with 248 in
                // the level and on/off entries marks it off. Model2VM skips both, so untouched
                // channels read back as absent.
                constituent.SetAll(constituentNum, 255, true); //For some reason 255 is the default value for the rest of the constituents
                // Indices 5, 9, 13, ... are each channel's on/off entry.
                for (int i = 5; i < constituent.Count; i+= 4)
                {
                    constituent[i] = 248;
                }

                // These dereferences need both selections to be set; Validate reports scenes that
                // lack them.
                constituent[0] = SceneColl[j].TriggerGroup.ItemSelected.Item.AddressAsInt;
                constituent[1] = SceneColl[j].ActionSelector.ItemSelected.Item.AddressAsInt;
                //Fill the constituent array with scene attribute

                if (SceneColl[j].SceneCPColl != null)
                {
                    for (int i = 0; i < SceneColl[j].SceneCPColl.Count; i++)
                    {
                        var curScene = SceneColl[j];

                        // Looks up the channels mapped to the component's group. One group can
                        // cover several channels, and each gets the same fade time and level. A
                        // component with no group, or a group missing from AvailableGroups, maps
                        // to no channels.
                        var selectedGroup = curScene.SceneCPColl[i].GroupColl.GetSelected();
                        List<int> channels;
                        if (selectedGroup == null || !AvailableGroups.TryGetValue(selectedGroup, out channels) || channels == null)
                            channels = new List<int>();
                        foreach (var channel in channels)
                        {
                            //  Set the FadeTime
                            int fadeTime = curScene.IsCrossFadeScene? curScene.CrossFadeTimeVM.TotalFadeTime:  curScene.SceneCPColl[i].FadeTimeVM.TotalFadeTime;
                            int fadeTimeHex;
                            int FadeTimeFracHex;
                            curScene.FadeTimeSeconds2Hex(fadeTime, out fadeTimeHex, out FadeTimeFracHex);

                            //Set the Group Component
                            int chanNum = channel - 1;
                            constituent[2 + 4 * chanNum] = fadeTimeHex;
                            constituent[3 + 4 * chanNum] = FadeTimeFracHex;

                            int targetLevel = curScene.SceneCPColl[i].TargetLevel;
                            // Reverse of the shift in Model2VM: levels at or above the offset
                            // point are stored one lower.
                            if (targetLevel >= Conf.GetTagetLevelOffSetPoint())
                                targetLevel--;

                            constituent[4 + 4 * chanNum] = targetLevel;
                            // 0 in the on/off entry marks the channel as on, the opposite of the
                            // 248 default.
                            constituent[5 + 4 * chanNum] = 0; //OnLevel
                        }

                        // This runs once per component, so a cross-fade scene writes entries 2 and
                        // 3 only when it has at least one component. It overwrites channel 1's
                        // fade entries with the overall fade time.
                        if (curScene.IsCrossFadeScene)
                        {
                            int fadeTimeHex;
                            int FadeTimeFracHex;
                            curScene.FadeTimeSeconds2Hex(curScene.CrossFadeTimeVM.TotalFadeTime, out fadeTimeHex, out FadeTimeFracHex);

                            //Set the Group Component
                            constituent[2] = fadeTimeHex;
                            constituent[3] = FadeTimeFracHex;
                        }
                    }
                }

                

                // Scene j is saved under the 1-based, three-digit name, e.g. j = 0 writes
                // "Scene001Data".
                PPListHelpUtility.SetIntHexValue(attrColl, string.Format("Scene{0,3:000}Data", j + 1), constituent );
            }


            #endregion
        }

        #endregion

        #region Validation

        public override bool Validate(out int errId, out string errMsg)
        {
            // The base checks run first. A failed scene check below overwrites their errId and
            // errMsg.
            base.Validate(out errId, out errMsg);

            if (SceneColl == null)
                return true;

            foreach (var scene in SceneColl)
            {
                // The first scene without a valid trigger group and action selector stops the
                // check with error 0x812.
                if (!scene.IsValidTGAS)
                {
                    errId = 0x812;
                    errMsg = "There are Scenes that require a Trigger Group and Action Selector to be set";
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Interface Implementation

        public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<CBusApplication> e)
        {
            // Any change to an observed application refreshes the trigger sources of every scene,
            // whatever the event carries.
            if (SceneColl == null )
                return;

            foreach (var scene in SceneColl)
            {
                scene.RefreshTriggerSources();
            }
        }

        public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<OutputChannelGroupInfo> e)
        {
            // Only changes to the channel-group property with a new value are handled. The group
            // map is rebuilt before the scenes resync against it.
            if (e == null || e.NewValue == null || !e.PropertyName.Equals(PelreNexGlobalName.GetInstance().ChannelGroup))
                return;
            UpdateAvailableGroups();
            foreach (var scene in SceneColl)
            {
                scene.SyncAvailableSceneComponents();
            }
        }

        public bool NeedDeleteSceneComponent(PropertyChangedEventArgsWithValue<OutputChannelGroupInfo> e)
        {
            if (e == null || e.NewValue == null || SceneColl == null)
                return false;

            // AvailableGroups is copied, rebuilt to test the current channel map, then swapped
            // back for the copy. Because the rebuild clears the original dictionary, the copy is
            // what keeps the old contents, so the check leaves the old map in place.
            Dictionary<CBusGroup, List<int>> orgAvailableGroups = new Dictionary<CBusGroup,List<int>>(AvailableGroups);
            UpdateAvailableGroups();
            bool needDelete = false;
            foreach ( var scene in SceneColl)
            {
                needDelete = scene.CheckIfNeedRemove();
                // The first scene that needs a removal ends the search.
                if (needDelete)
                    break;
            }

            AvailableGroups = orgAvailableGroups;
            return needDelete;
        }

        #endregion

        #region Accept Change


        internal void AcceptPropertyChange(PropertyChangedEventArgsWithValue<PrimAppInfo> e)
        {
            if (e == null || e.NewValue == null)
                return;

            // Only a different application triggers the update. PrimApp is set first so the
            // components get the new application before the group map is rebuilt and the scenes
            // resync.
            if ( e.NewValue.App != this.PrimApp)
            {
                this.PrimApp = e.NewValue.App;
                UpdateAvailableGroups();
                foreach (var scene in SceneColl)
                {
                    scene.SyncAvailableSceneComponents();
                }
            }
        }

        #endregion

    }
}
