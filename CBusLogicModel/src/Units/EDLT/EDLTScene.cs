/*
 * Holds one scene of an EDLT unit: a bindable list of group items plus the raw trigger group,
 * action selector, name index and primary/secondary application choice. Names, application names,
 * trigger lookups and the available group lists are resolved on every read through the owning unit
 * and its network, where trigger data lives under the trigger control application, so only indexes
 * and addresses are stored here. AddGroup and CopyFrom count the items of all the unit's scenes at
 * 3 bytes each against a 191-byte budget and throw SceneStorageFullException when one more item
 * would not fit. The TriggerGroup and ActionSelector getters write a reset value back through
 * their setters when a lookup fails, so reading them can raise change notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.Units.EDLT
{
    public class EDLTScene : INotifyPropertyChanged
    {
        private int _actionSelector;
        private bool _canEdit;
        private BindingList<DataStore> _currentDynamicLabels = new BindingList<DataStore>();
        private int _nameIndex;
        private int _PriSecApplication;
        private int _triggerGroup;
        private readonly int _SceneIndex;
        private int _labelValueIndex;


        /// <summary>
        /// Trigger group 255 stands for no trigger and action selector -1 for none. Unit is
        /// assigned before SceneName because the SceneName setter looks the name up through Unit.
        /// </summary>
        public EDLTScene(EDLTUnit unit, int sceneIndex)
        {
            Unit = unit;
            Items = new BindingList<EDLTSceneItem>();
            _PriSecApplication = 0;
            _canEdit = true;
            _triggerGroup = 255;
            _actionSelector = -1;
            SceneName = "";
            // SceneIndex is one-based: a sceneIndex of 0 is stored as 1.
            _SceneIndex = sceneIndex + 1;
            Items.ListChanged += Items_ListChanged;
        }

        /// <summary>
        /// Fields are written directly here, so no PropertyChanged events fire during construction
        /// and the name index is taken as given rather than looked up by text.
        /// </summary>
        public EDLTScene(EDLTUnit unit, int priSecApplication, bool canEdit, int triggerGroup, int actionSelector,
            int nameIndex,
            int sceneIndex)
        {
            Unit = unit;
            Items = new BindingList<EDLTSceneItem>();
            Items.ListChanged += Items_ListChanged;
            _PriSecApplication = priSecApplication;
            _canEdit = canEdit;
            _triggerGroup = triggerGroup;
            _actionSelector = actionSelector;
            _nameIndex = nameIndex;
            _SceneIndex = sceneIndex + 1;
        }

        /// <summary>
        ///     Items in the scene
        /// </summary>
        public BindingList<EDLTSceneItem> Items { get; set; }

        /// <summary>
        ///     Unit that this scene belongs to
        /// </summary>
        private EDLTUnit Unit { get; set; }


        public int SceneIndex
        {
            get { return _SceneIndex; }
        }

        /// <summary>
        /// Clears this scene's items before copying, so its old items no longer count against the
        /// storage budget. If scene is null the items stay cleared and the other fields keep their
        /// values. Fields are copied without notifications, and every copied item is made editable
        /// whatever the source item's CanEdit was. If the budget check throws partway, the items
        /// already copied remain.
        /// </summary>
        public void CopyFrom(EDLTScene scene, bool storageCheck = true)
        {
            Items.Clear();
            if (scene != null)
            {
                _PriSecApplication = scene.PriSecApplication;
                _canEdit = scene.CanEdit;
                _triggerGroup = scene.TriggerGroup;
                _actionSelector = scene.ActionSelector;
                _nameIndex = scene.NameIndex;
                foreach (var item in scene.Items)
                {
                    // Example: with 63 items across all scenes, 3 × 63 + 3 = 192 exceeds 191 and
                    // the add is refused; with 62 items, 186 + 3 = 189 fits. When storageCheck is
                    // false the check is computed but items are added past the budget.
                    if (Unit.Scenes.Sum(s => 3 * s.Items.Count) + 3 > 191) // one more 3-byte item must fit in 191 bytes
                    {
                        if (storageCheck)
                        {
                            throw new SceneStorageFullException("Scenes Storage Full");
                        }
                    }


                    Items.Add(new EDLTSceneItem(item.Group, true, item.RampRate, item.Level));
                }
            }
        }

        /// <summary>
        ///     Add and CBusGroup to the scene
        /// </summary>
        /// <param name="group">CBusGroup to add</param>
        public void AddGroup(CBusGroup group)
        {
            if (Unit.Scenes.Sum(s => 3 * s.Items.Count) + 3 > 191) // one more 3-byte item must fit in 191 bytes
            {
                throw new SceneStorageFullException("Scenes Storage Full");
            }
            // A newly added group starts editable, at level 0 with ramp rate 0.
            Items.Add(new EDLTSceneItem(group, true, 0, 0));
        }


        /// <summary>
        ///     Scene name.
        /// </summary>
        public virtual string SceneName
        {
            get
            {
                // Indexes outside 0 to 63 give an empty name instead of indexing StaticLabels.
                if (NameIndex < 0 || NameIndex > 63)
                    return "";

                return Unit.StaticLabels[NameIndex].Name;
            }
            set
            {
                // A null name is ignored and NameIndex keeps its value.
                if (value != null)
                    NameIndex = Unit.GetStaticTextIndex(value);
            }
        }

        public int NameIndex
        {
            get { return _nameIndex; }
            set
            {
                // Notifies on every set, even when the value is unchanged, and also raises
                // SceneName because the name is derived from this index.
                _nameIndex = value;
                NotifyPropertyChanged("NameIndex");
                NotifyPropertyChanged("SceneName");
            }
        }

        /// <summary>
        ///     Focus area of this scene.
        /// </summary>
        public int PriSecApplication
        {
            get { return _PriSecApplication; }
            set
            {
                // Notifications fire only on a real change; ApplicationName is raised too because
                // it is looked up by this value.
                if (_PriSecApplication != value)
                {
                    _PriSecApplication = value;
                    NotifyPropertyChanged("PriSecApplication");
                    NotifyPropertyChanged("ApplicationName");
                }
            }
        }

        /// <summary>
        ///     String of groups used.
        /// </summary>
        public string GroupsUsedDescription
        {
            get
            {
                if (Items.Count == 0)
                    return "Empty";
                return Items.Count + " Groups";
            }
        }

        /// <summary>
        ///     Application Name of focus group.
        /// </summary>
        public string ApplicationName
        {
            // PriSecApplication is used directly as the index into the unit's PrimSecApplication
            // list.
            get { return Unit.PrimSecApplication[PriSecApplication].Name; }
        }


        /// <summary>
        ///     Group Address.
        /// </summary>

        public int TriggerGroup
        {
            get
            {
                // The stored address is checked against the trigger control application's groups
                // on each read; when no group matches, the setter resets it to 255, which notifies
                // TriggerGroup, TriggerGroupName and AvailableActionSelectors.
                var group = Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress).GetGroupByAddress(_triggerGroup);
                if (group == null)
                {
                    TriggerGroup = 255;
                    return 255;
                }
                return group.AddressAsInt;
            }
            set
            {
                if (_triggerGroup != value)
                {
                    _triggerGroup = value;
                    NotifyPropertyChanged("TriggerGroup");
                    NotifyPropertyChanged("TriggerGroupName");
                    NotifyPropertyChanged("AvailableActionSelectors");
                }
            }
        }

        /// <summary>
        ///     TriggerGroup Name.
        /// </summary>
        public string TriggerGroupName
        {
            get { return Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress).GetGroupByAddress(TriggerGroup).TagName; }
        }


        public bool TriggerGroupEditable
        {
            get
            {
                // 255 or a negative address means no trigger group is set.
                if (TriggerGroup == 255 || TriggerGroup < 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        ///     Action selector.
        /// </summary>
        public int ActionSelector
        {
            get
            {
                // Without a trigger group the action selector always reads as -1, whatever is
                // stored.
                if (!TriggerGroupEditable)
                    return -1;

                if (_actionSelector != -1)
                {
                    var level = Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress).GetGroupByAddress(TriggerGroup).GetLevelByAddress(_actionSelector);
                    if (level == null)
                    {
                        // The stored selector no longer matches a level of the trigger group, so
                        // it is reset through the setter, which also clears the dynamic labels and
                        // notifies.
                        ActionSelector = -1;
                        return -1;
                    }
                    return level.AddressAsInt;
                }
                ActionSelector = -1;
                return -1;
            }
            set
            {
                // Without a trigger group the set is ignored and nothing is notified. Otherwise
                // only an address that matches a level of the trigger group is kept; any other
                // value stores -1.
                if (TriggerGroupEditable)
                {

                    var level = Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress).GetGroupByAddress(TriggerGroup).GetLevelByAddress(value);
                    if (level != null)
                        _actionSelector = level.AddressAsInt;
                    else
                        _actionSelector = -1;
                    // Dynamic labels are refreshed before the notifications, so handlers for
                    // ActionSelector see the matching label list.
                    RefreshDynamicLables(_actionSelector);
                    NotifyPropertyChanged("ActionSelector");
                    NotifyPropertyChanged("ActionSelectorName");
                }
            }
        }

        /// <summary>
        /// Every path clears CurrentDynamicLabels; it is then filled with the level's DynamicAll
        /// entries only when addr is 0 to 255 and the application, group and level are all found.
        /// The same list instance is cleared and refilled, so bound views see list-change events
        /// instead of a CurrentDynamicLabels property change.
        /// </summary>
        public void RefreshDynamicLables(int addr)
        {
            if (TriggerGroup == 255)
            {
                CurrentDynamicLabels.Clear();
                return;
            }
            CurrentDynamicLabels.Clear();

            if (addr < 0 || addr > 255)
                return;

            if (Unit == null || Unit.Network == null)
                return;

            var app = Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress);
            if (app == null)
                return;

            var group = app.GetGroupByAddress(TriggerGroup, false, false);
            if (group == null)
                return;

            var level = group.GetLevelByAddress(addr, false);
            if (level == null)
                return;

            var dynamics = level.DynamicAll;
            foreach (var dynamic in dynamics)
            {
                CurrentDynamicLabels.Add(dynamic);
            }
        }

        /// <summary>
        /// Plain storage with no range check and no notification.
        /// </summary>
        public int LabelValueIndex
        {
            get
            {
                return _labelValueIndex;
            }
            set
            {
                _labelValueIndex = value;
            }
        }


        /// <summary>
        ///     Action selector name.
        /// </summary>

        public string ActionSelectorName
        {
            get
            {
                if (TriggerGroup == 255)
                    return "";
                return Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress).GetGroupByAddress(TriggerGroup).GetLevelByAddress(ActionSelector).TagName;
            }
        }

        /// <summary>
        /// Editable only when both a trigger group and a valid action selector are present.
        /// </summary>
        public bool ActionSelectorEditable
        {
            get
            {
                if (TriggerGroup == 255 || ActionSelector < 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        ///     True if the user can edit this scene. False if can be seen but not edited.
        /// </summary>
        public bool CanEdit
        {
            get { return _canEdit; }
            set
            {
                _canEdit = value;
                NotifyPropertyChanged("CanEdit");
            }
        }

        /// <summary>
        /// List of CBusGroups that are available to the EDLT unit
        /// </summary>
        public BindingList<CBusGroup> AvailableTriggerGroups
        {
            get { return Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress).Groups; }
        }

        /// <summary>
        /// Returns a new empty list when there is no trigger group, so callers get a list rather
        /// than null.
        /// </summary>
        public BindingList<CBusLevel> AvailableActionSelectors
        {
            get
            {
                if (TriggerGroup == 255)
                    return new BindingList<CBusLevel>();
                return Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress).GetGroupByAddress(TriggerGroup).Levels;
            }
        }


        /// <summary>
        /// Replacing the list raises a notification; RefreshDynamicLables edits the current list in
        /// place instead.
        /// </summary>
        public BindingList<DataStore> CurrentDynamicLabels
        {
            get
            {
                return _currentDynamicLabels;
            }
            set
            {
                _currentDynamicLabels = value;
                NotifyPropertyChanged("CurrentDynamicLabels");
            }
        }
        /// <summary>
        ///     List of all available groups
        /// </summary>
        public List<CBusGroup> AvailableGroups
        {
            // PriSecApplication 0 selects the application named by the unit's PrimaryApplication
            // attribute and any other value the SecondaryApplication one. Group 255 is dropped,
            // then every group already used by an item is removed by reference comparison. A new
            // list is built on each read, so edits to it do not affect the scene.
            get
            {
                List<CBusGroup> allGroups;
                if (PriSecApplication == 0)
                    allGroups =
                        Unit.Network.GetApplicationByAddress(Unit.GetPPAttribute("PrimaryApplication").ValueAsInt)
                            .Groups.ToList();
                else
                    allGroups =
                        Unit.Network.GetApplicationByAddress(Unit.GetPPAttribute("SecondaryApplication").ValueAsInt)
                            .Groups.ToList();

                //remove incomplete (255 - broadcast)
                allGroups = allGroups.Where(g => g.AddressAsInt != 255).ToList();
                //remove those already in scene 

                foreach (var item in Items)
                    allGroups = allGroups.Where(i => i != item.Group).ToList();

                return allGroups;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
        }

        private void NotifyPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public void CheckGroupsAndTrigger()
        {
            var app = Unit.Network.GetApplicationByAddress(CBusApplicationConstants.TriggerControllAddress);
            var group = app.GetGroupByAddress(TriggerGroup);

            var level = group.GetLevelByAddress(_actionSelector);
        }
    }

    /// <summary>
    /// Thrown by AddGroup and CopyFrom when one more 3-byte item would not fit in the 191 item bytes.
    /// </summary>
    public class SceneStorageFullException : System.Exception
    {
        public SceneStorageFullException(string message) : base(message)
        {

        }
    }
}
