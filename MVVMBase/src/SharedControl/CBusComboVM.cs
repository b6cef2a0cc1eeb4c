/*
 * Combo view models for a chain of CBus project objects: applications within a network, groups
 * within an application and levels within a group, each list taken from a current parent object.
 * Changing a parent calls RefreshDataSource, which points the source at the parent's collection
 * and rebuilds DataList through RefreshDataList, optionally keeping only addresses whose bit is
 * set in AddressFilter. Selecting an address that has no entry can ask DelphiInterface to create
 * the object without a dialog, then polls the parent until it appears or a timeout passes. The Add
 * and Edit commands open dialogs through the same interface, and an add then selects the object it
 * returns.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using MVVMBase;
using System.Threading;
using MVVMBase.BaseViewModels;
using MVVMBase.Mapping;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using HydraCommon;
using ICommand = System.Windows.Input.ICommand;

namespace MVVMBase.SharedControl
{
    public abstract class CBusComboVM<T> : BasicComboVM<T>
    where T:CBusBaseObject
    {
        private bool _isEnabled = true;
        /// <summary>
        /// Constants of the unit family using this combo (the unused address, the creation timeout).
        /// </summary>
        protected UnitConst UnitConstants = new UnitConst();

        /// <summary>
        /// Look of the combo box in the view, e.g. "BLACK".
        /// </summary>
        public string ColorStyle { get; set; }

        public ICBusNetworkGlobalDelphiFunctions DelphiInterface { get; set; }
        public IntPtr MainWinHnd { get; set; }

        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                OnPropertyChanged(()=>IsEnabled);
            }
        }

        /// <summary>
        /// Selects by numeric address. When no entry has that address and createNewCBusObj is
        /// false, the first entry is chosen and true is returned. Otherwise an address from 0 up to
        /// just below UnitConstants.UnusedAddrInt goes to CreateNewCBusObj before the final lookup.
        /// Once DataList exists, the result is true on every path, even when nothing ends up
        /// selected.
        /// </summary>
        public bool Select(int item, bool createNewCBusObj = true)
        {
            if (DataList == null) return false;

            if (DataList.All(x => x.Item.AddressAsInt != item))
            {
                if (!createNewCBusObj)
                {
                    ItemSelected = DataList.FirstOrDefault();
                    return true;
                }
                // Negative numbers and the unused address itself never create an object; they only
                // reach the lookup below, which picks a matching entry if one exists or sets null.
                if (item >= 0 && item < UnitConstants.UnusedAddrInt)
                {
                   CreateNewCBusObj(item);   
                }
               
            }
            // After a creation the derived reload has already added the new object, so this lookup
            // finds it; if the wait timed out, the selection becomes null.
            ItemSelected = DataList.FirstOrDefault(x => x.Item.AddressAsInt == item);
            return true;
        }

        protected override string GetItemDispName(T data)
        {
            return data.TagName;
        }

        /// <summary>
        /// Sealed so that every derived combo starts by selecting the unused address, which lies
        /// outside the creation range in Select, so nothing is created.
        /// </summary>
        public sealed override void Initialize()
        {
            Select(UnitConstants.UnusedAddrInt);   
        }

        private BitArray _addressFilter;
        //Whose value is to be used as filter to filter the selection, Bit 
        // in 0 to 255 corresponds to i-th object to be included or not.
        public BitArray AddressFilter
        {
            get { return _addressFilter; }
            // A new filter rebuilds with clean set, so entries it now excludes are dropped,
            // including the selected one, and selection then falls back as in the refresh.
            // Changing bits inside the same BitArray does not come through here.
            set
            {
                if (_addressFilter == value) return;
                _addressFilter = value;
                RefreshDataList(true);
            }
        }


       /// <summary>
       /// Rebuilds while keeping the selected ComboItem instance when it can. With clean false and
       /// an item selected, every other entry is removed and the selected object stays put;
       /// otherwise the list is emptied. Source objects are then added if they pass AddressFilter
       /// and are not listed yet.
       /// </summary>
       public void RefreshDataList(bool clean = false)
        {
            DataList = DataList ?? new ObservableCollection<ComboItem<T,string>>();

            if (_dataSource == null)
            {
                DataList.Clear();
                return;
            }

            ComboItem<T, string> oldSel = null;

            if (ItemSelected!=null) oldSel= ItemSelected;

            if (oldSel == null || clean)
            {
                DataList.Clear();
            }
            else
            {
                // The Where runs over a copy of the list, so it can be evaluated lazily while the
                // loop removes items from DataList itself.
                var rList =
                    new ObservableCollection<ComboItem<T, string>>(DataList)
                        .Where(v => v.Item != ItemSelected.Item);

                foreach (var item in rList)
                {
                    DataList.Remove(item);
                }
            }

            // For example, a filter 256 bits long with bit 12 set admits the object at address 12,
            // while an object at address 300 lies beyond its length and is left out.
            foreach (var ds in _dataSource.Where(x =>
                  ( AddressFilter == null
                   || (AddressFilter.Length > x.AddressAsInt 
                       && AddressFilter[x.AddressAsInt])))) //if bit doesn't exist in the array, default to false with this statement
            {
                var clist = DataList;
                // Skips objects already listed, which keeps the retained selected entry from
                // appearing twice.
                if (clist.All(x => x.Item != ds))
                {
                    DataList.Add(new ComboItem<T, string>() { Item = ds, Name = GetItemDispName(ds) });
                }
            }

            if (AutoSelectAfterRefresh && oldSel!=null)
            {
                // Restores by the same object first, then by its address without creating
                // anything; the address path picks the first entry when there is no match.
                if (!Select(oldSel.Item))
                {
                    if (!Select(oldSel.Item.AddressAsInt, false) ) ItemSelected = DataList.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Remembers the selected address, with -1 meaning nothing was selected, then reloads from
        /// the parent with a clean rebuild. It then selects that address again, and if the address
        /// is now missing and in range, it is created through CreateNewCBusObj.
        /// </summary>
        public void RefreshDataSourceAndReSelect()
        {
            int oldSel=-1;
            if (GetSelected() != null)
            {
                oldSel = GetSelected().AddressAsInt;
            }
            RefreshDataSource(true);
            if (oldSel != -1)
            {
                Select(oldSel, true);
            }

        }

        /// <summary>
        /// The implementations below set _dataSource from the current parent, or null when a parent
        /// is missing, and then call RefreshDataList with the same clean flag.
        /// </summary>
        public abstract void RefreshDataSource(bool clean = false);
        /// <summary>
        /// Select calls this for an in-range address that has no entry and then looks the address
        /// up again, so an object that reaches the source here gets selected.
        /// </summary>
        protected abstract void CreateNewCBusObj(int item);
    }
    
    public class CBusGroupVM : CBusComboVM<CBusGroup>, ICbxAddEditVM<CBusGroup, string>
    {
        private CommandBase _addDataCmd;
        private CommandBase _editDataCmd;
        private CBusApplication _currentCBusApplication;

        public CBusGroupVM()
        {
        }

        public CBusGroupVM(CBusApplication ca, ICBusNetworkGlobalDelphiFunctions idcs)
        {
            CurrentCBusApplication = ca;
            DelphiInterface = idcs;
        }

        public CBusGroupVM(GlobalName globalName, UnitConst unitConst)
        {
            UnitConstants = unitConst;
        }

        public CBusGroupVM(CBusApplication ca, ICBusNetworkGlobalDelphiFunctions idcs, GlobalName globalName, UnitConst unitConst)
        {
            UnitConstants = unitConst;
            CurrentCBusApplication = ca;
            DelphiInterface = idcs;
        }


        public CBusApplication CurrentCBusApplication
        {
            get
            {
                return _currentCBusApplication;
            }
            set
            {
                if (_currentCBusApplication == value) return;
                _currentCBusApplication = value;
                if (AddressFilter!=null)
                {
                    // Every filter bit is set before the reload, so all groups of the new
                    // application pass; the BitArray is changed in place, so the AddressFilter
                    // setter does not run.
                    AddressFilter.SetAll(true);
                }
                RefreshDataSource(true);
            }
        }


        public override void RefreshDataSource(bool clean = false)
        {
            _dataSource = _currentCBusApplication==null?null:_currentCBusApplication.Groups;
            RefreshDataList(clean);
        }

        protected override void CreateNewCBusObj(int item)
        {
            // Nothing is created without an application or an interface, or when the application
            // itself sits at the unused address.
            if (CurrentCBusApplication == null ||
                 DelphiInterface == null ||
                 CurrentCBusApplication.AddressAsInt==UnitConstants.UnusedAddrInt) return;

            // The group address is passed as text, for example 5 becomes "5"; a false result from
            // the call skips the wait.
            var sta = DelphiInterface.AddCBusGroupNoGUI(CurrentCBusApplication.Network.ProjectName,
                CurrentCBusApplication.Network.Address,
                CurrentCBusApplication.Address,
                item.ToString());

            var wt = new Stopwatch();
            wt.Start();
            // Polls every 300 ms until the application's Groups show the new address or
            // UnitConstants.MaxDelayCreatePrjObj milliseconds have passed, and blocks the calling
            // thread for that whole time.
            while (sta &&
                   CurrentCBusApplication.Groups.All(
                              x => x.AddressAsInt != item) &&
                   wt.ElapsedMilliseconds < UnitConstants.MaxDelayCreatePrjObj)
            {
                Thread.Sleep(300);
            }

            wt.Stop();

            // A non-clean reload adds the new group while keeping the current selection object,
            // and Select then moves the selection to the new entry.
            RefreshDataSource(false);
        }

        public ICommand AddDataCmd
        {
            get
            {
                // Created on first read; a value given to the setter is cast to CommandBase, so
                // any other ICommand type throws InvalidCastException.
                return _addDataCmd ??
                       (_addDataCmd = new CommandBase(p => OnAddRequest()));
            }
            set
            {
                _addDataCmd = (CommandBase)value;
            }
        }

        public ICommand EditDataCmd
        {
            get
            {
                return _editDataCmd ??
                       (_editDataCmd = new CommandBase(p => OnEditRequest()));
            }
            set
            {
                _editDataCmd = (CommandBase)value;
            }
        }

        void OnAddRequest()
        {
            if (DelphiInterface == null) return;
            string res;
            // The dialog returns the new address as text in res; only a numeric answer is
            // selected, through Select(int), which may create the group if it is not yet listed.
            DelphiInterface.AddCBusGroupWithGUI(MainWinHnd.ToInt32(), CurrentCBusApplication.Network.ProjectName, CurrentCBusApplication.Network.Address
                , CurrentCBusApplication.Address, out res);
            int resInt;
            if (int.TryParse(res, out resInt))
            {
                Select(resInt);
            }
        } //Create group

        void OnEditRequest()
        {
            if (DelphiInterface == null || ItemSelected == null) return;
            // Edits the selected group in a dialog; the list is not reloaded here.
            DelphiInterface.EditCBusGroupWithGUI(MainWinHnd.ToInt32(), CurrentCBusApplication.Network.ProjectName,
                CurrentCBusApplication.Network.Address
                , CurrentCBusApplication.Address, ItemSelected.Item.Address);
        } //Edit Group
    }

    public class CBusApplicationVM : CBusComboVM<CBusApplication>, ICbxAddEditVM<CBusApplication, string>
    {
        private CommandBase _addDataCmd;
        private CommandBase _editDataCmd;
        private ICBusNetwork _currentCBusNetwork;

        public CBusApplicationVM() 
        {
        }
        public CBusApplicationVM(ICBusNetwork cbn, ICBusNetworkGlobalDelphiFunctions idcs)
        {
            CurrentCBusNetwork = cbn;
            DelphiInterface = idcs;
            SelectedItemPropertyName = "DimarPrimApp";
        }

        public CBusApplicationVM(ICBusNetwork cbn, ICBusNetworkGlobalDelphiFunctions idcs, GlobalName globalName, UnitConst unitConst)
            : this(cbn, idcs)
        {
            UnitConstants = unitConst;
        }

        

        public ICBusNetwork CurrentCBusNetwork
        {
            get
            {
                return _currentCBusNetwork;
            }
            set
            {
                if (_currentCBusNetwork == value) return;
                _currentCBusNetwork = value;
                RefreshDataSource(true);
            }
        }

        public ICommand AddDataCmd
        {
            get
            {
                return _addDataCmd ??
                       (_addDataCmd = new CommandBase(p => OnAddRequest()));
            }
            set
            {
                _addDataCmd = (CommandBase)value;
            }
        }

        public ICommand EditDataCmd
        {
            get
            {
                return _editDataCmd ??
                       (_editDataCmd = new CommandBase(p => OnEditRequest()));
            }
            set
            {
                _editDataCmd = (CommandBase)value;
            }
        }


        void OnAddRequest()
        {
            if (DelphiInterface == null) return;
            string res;
            DelphiInterface.AddCBusApplicationWithGUI(MainWinHnd.ToInt32(), CurrentCBusNetwork.ProjectName, CurrentCBusNetwork.Address
                , out res);
            int resInt;
            if (int.TryParse(res, out resInt))
            {
                Select(resInt);
            }
        } //Create CBA

        void OnEditRequest()
        {
            if (DelphiInterface == null || ItemSelected == null) return;
            DelphiInterface.EditCBusApplicationWithGUI(MainWinHnd.ToInt32(), CurrentCBusNetwork.ProjectName,
                CurrentCBusNetwork.Address
                , ItemSelected.Item.Address);
        } //Edit CBA

        public override void RefreshDataSource(bool clean = false)
        {
            // A missing network gives a null source, and RefreshDataList then empties the list.
            _dataSource = _currentCBusNetwork == null ? null : _currentCBusNetwork.Applications;
            RefreshDataList(clean);
        }

        protected override void CreateNewCBusObj(int item)
        {
            // Unlike the group and level versions, there is no unused-address check on the parent;
            // the creation, polling and reload work the same way.
            if (CurrentCBusNetwork == null || DelphiInterface == null) return;

            var sta = DelphiInterface.AddCBusAppNoGUI(CurrentCBusNetwork.ProjectName,
                CurrentCBusNetwork.Address,
                item.ToString());

            var wt = new Stopwatch();
            wt.Start();
            while (sta &&
                   _currentCBusNetwork.Applications.All(
                              x => x.AddressAsInt != item) &&
                   wt.ElapsedMilliseconds < UnitConstants.MaxDelayCreatePrjObj)
            {
                Thread.Sleep(300);
            }

            wt.Stop();

            RefreshDataSource(false);
        }
    }
    //Action Levels
    public class CBusLevelVM : CBusComboVM<CBusLevel>, ICbxAddEditVM<CBusLevel, string>
    {
        private CommandBase _addDataCmd;
        private CommandBase _editDataCmd;
        private CBusApplication _currentCBusApplication;
        private CBusGroup _currentCBusGroup;

        public CBusLevelVM()
        {

        }
        public CBusLevelVM(CBusApplication ca, CBusGroup cg, ICBusNetworkGlobalDelphiFunctions idcs)
        {
            CurrentCBusApplication = ca;
            CurrentCBusGroup = cg;
            DelphiInterface = idcs;
        }

        public CBusLevelVM(GlobalName globalName, UnitConst unitConst)
        {
            UnitConstants = unitConst;
        }

        public CBusGroup CurrentCBusGroup
        {
            get { return _currentCBusGroup; }
            set
            {
                if (_currentCBusGroup == value) return;
                _currentCBusGroup = value;
                // Each new group reloads with a clean rebuild, so its levels replace the previous
                // group's levels completely.
                RefreshDataSource(true);
            }
        }

        public CBusApplication CurrentCBusApplication
        {
            get { return _currentCBusApplication; }
            set
            {
                if (_currentCBusApplication == value) return;
                _currentCBusApplication = value;
                // Clearing the group makes its setter reload with no group, which empties the list
                // until a group is set again.
                CurrentCBusGroup = null;           
            }
        }

        public ICommand AddDataCmd
        {
            get
            {
                return _addDataCmd ??
                       (_addDataCmd = new CommandBase(p => OnAddRequest()));
            }
            set { _addDataCmd = (CommandBase)value; }
        }

        public ICommand EditDataCmd
        {
            get
            {
                return _editDataCmd ??
                       (_editDataCmd = new CommandBase(p => OnEditRequest()));
            }
            set { _editDataCmd = (CommandBase)value; }
        }



        void OnAddRequest()
        {
            if (CurrentCBusApplication == null || CurrentCBusGroup == null || DelphiInterface == null) return;
            string res;
            DelphiInterface.AddCBusLeveLWithGUI(MainWinHnd.ToInt32(), CurrentCBusApplication.Network.ProjectName,
                CurrentCBusApplication.Network.Address
                , CurrentCBusApplication.Address,
                CurrentCBusGroup.Address, out res);
            // The returned text is matched against display names, which are TagName values here,
            // not against addresses, and no match leaves the selection unchanged.
            Select(res);
        } //Create level

        void OnEditRequest()
        {
            if (DelphiInterface == null || ItemSelected==null) return;
            DelphiInterface.EditCBusLevelWithGUI(MainWinHnd.ToInt32(), CurrentCBusApplication.Network.ProjectName,
                CurrentCBusApplication.Network.Address
                , CurrentCBusApplication.Address, CurrentCBusGroup.Address, ItemSelected.Item.Address);
        } //Edit level

        

        public override void RefreshDataSource(bool clean = false)
        {
            // Needs both parents; with either one missing, the source is null and the list is
            // cleared.
            _dataSource = (_currentCBusApplication == null || _currentCBusGroup == null) ?
                null : _currentCBusGroup.Levels;
            RefreshDataList(clean);
        }

        
        protected override void CreateNewCBusObj(int item)
        {
            if (CurrentCBusApplication == null ||
                 CurrentCBusGroup == null ||
                DelphiInterface == null ||
                CurrentCBusGroup == null || CurrentCBusGroup.AddressAsInt == UnitConstants.UnusedAddrInt) return;

            var sta = DelphiInterface.AddCBusLevelNoGUI(CurrentCBusApplication.Network.ProjectName,
                CurrentCBusApplication.Network.Address,
                CurrentCBusApplication.Address,
                CurrentCBusGroup.Address,
                item.ToString());

            var wt = new Stopwatch();
            wt.Start();
            // Waits, as the other combos do, for the group's Levels to show the new address,
            // checking every 300 ms up to the configured limit.
            while (sta && CurrentCBusGroup.Levels.All(
                              x => x.AddressAsInt != item) &&
                   wt.ElapsedMilliseconds < UnitConstants.MaxDelayCreatePrjObj)
            {
                Thread.Sleep(300);
            }

            wt.Stop();
            
            RefreshDataSource(false);
        }


        /// <summary>
        /// Fits the SelectItemHandler signature of a group combo. It disables this combo when the
        /// new group is at the unused address and then shows that group's levels. A null new value
        /// is ignored, so clearing the group selection leaves the levels as they were.
        /// </summary>
        public void RefreshActionSelectorList(object sender,
            PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
        {
            if (e.NewValue == null) return;
            var item = e.NewValue;
            if (item == null || item.Item == null) return;
            IsEnabled = item.Item.AddressAsInt != UnitConstants.UnusedAddrInt;
            CurrentCBusGroup = item.Item;
        }

    }
}
