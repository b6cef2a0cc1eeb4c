/*
 * Models one potentiometer, whose function is picked from a list, together with its setting text
 * and an optional block group. Several potentiometers share a pool of functions through a
 * mediator. When the selection changes, SelectedFunction passes the new name, the previous name
 * and ElementNumber to FunctionChangeDelegate. Each other potentiometer receives this in
 * FunctionChangeNotification, removes the taken function from its own list, returns the released
 * one and re-sorts by FuncIdx. AlertImgShown combines LowLuxPos, the selected function and
 * Setting. PotFunc and BlockGp are the list items, and BlockGp derives its display text from its
 * addresses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GlobalCommon;

namespace MultiSensorPage.ViewModel.SubViewModel
{
    public class PotentiometerVM : BaseVM
    {
        private PotFunc _function;
        private string _setting;
        private ObservableCollection<PotFunc> _functionList;
        private ObservableCollection<BlockGp> _blockList;
        private BlockGp _block;
        private bool _isBlockEnabled;
        private int _functionIdx;
        private int _LowLuxPos;
        #region function mapping

        /// <summary>
        /// Maps each display name to its FuncIdx. The index sets list order (the unused tag is 0,
        /// so it sorts first) and decides IsBlockEnabled, which is on only for index 2.
        /// </summary>
        private readonly Dictionary<string, int> FuncMap = new Dictionary<string, int>
            {
                { MultiSensorConst.GetInstance().UnusedAddrTag, 0 },
                { "Light Level & Sunset Adjust", 1 },
                { "Block Timer Adjust", 2 },
                { "Occupancy Sensitivity Adjust", 3},
            };
        public PotentiometerVM()
        {

            FunctionList = new ObservableCollection<PotFunc>( );
            foreach (var item in FuncMap)
            {
                FunctionList.Add(new PotFunc() { DispName = item.Key, FuncIdx = item.Value } );
            }

            Sort(FunctionList);
            // Selects the unused entry. No delegate is set yet, so no notice goes out, and the
            // LastSelection this sets is cleared on the next lines.
            SelectedFunction = FunctionList.First();

            _setting = "Unknown";
            LastSelection = null;
        }

        private void Sort(ObservableCollection<PotFunc> functionList)
        {
            // Replaces the collection instead of reordering it in place, so the FunctionList
            // setter raises a change; anything still holding the old collection no longer sees
            // updates.
            FunctionList = new ObservableCollection<PotFunc> (functionList.OrderBy(i => i.FuncIdx));
        }

        public NotifyFunctionChangeDelegate FunctionChangeDelegate { get; set; }

        public PotFunc SelectedFunction
        {
            get { return _function; }
            set
            {
                if (value == null)
                    return;
                IsBlockEnabled = value.FuncIdx == 2;
                SetProperty(ref _function, value, () => SelectedFunction);
                FunctionIdx = value.FuncIdx;

                //Notify Mediator
                if (FunctionChangeDelegate != null)
                {
                    // Sent before LastSelection is updated, so the mediator receives the previous
                    // name as the released function.
                    FunctionChangeDelegate(value.DispName, LastSelection, ElementNumber);
                }
                LastSelection = value.DispName;
                OnPropertyChanged(() => AlertImgShown);
            }
        }

        public string LastSelection{ get; set;}
        public int ElementNumber { get; set; }

        public string Setting
        {
            get { return _setting; }
            set {
                SetProperty(ref _setting, value, () => Setting);
                OnPropertyChanged(() => AlertImgShown);
            }
        }

        public ObservableCollection<PotFunc> FunctionList
        {
            get { return _functionList; }
            set { SetProperty(ref _functionList, value, () => FunctionList); }
        }

        public ObservableCollection<BlockGp> BlockList
        {
            get { return _blockList; }
            set { SetProperty(ref _blockList, value, () => BlockList); }
        }

        public BlockGp Block
        {
            get { return _block; }
            set { SetProperty(ref _block, value, () => Block); }
        }

        public bool IsBlockEnabled
        {
            get { return _isBlockEnabled; }
            set { SetProperty(ref _isBlockEnabled, value, () => IsBlockEnabled); }
        }

        public int LowLuxPos
        {
            get { return _LowLuxPos; }
            set
            {
                _LowLuxPos = value;
                OnPropertyChanged(() => AlertImgShown);
            }
        }

        public bool AlertImgShown
        {
            get
            {
                // Example: LowLuxPos 5, function "Light Level & Sunset Adjust" and a Setting
                // containing "to" gives true; a Setting of "Unknown" or LowLuxPos 11 gives false.
                return LowLuxPos <= 10 && SelectedFunction.DispName == "Light Level & Sunset Adjust" && Setting != "Unknown" && Setting.IndexOf("to", StringComparison.InvariantCulture) >= 0;
            }
        }
        public int FunctionIdx 
        {
          get{return _functionIdx; }
          set{ SetProperty( ref _functionIdx, value, () => FunctionIdx); }
        }

        public bool IsNetworkUnit { get; set; }
        public bool EnableSaveToNetwork { get; set; }

        #endregion

        public void FunctionChangeNotification(string curSelection, string lastSelection, int elementNum)
        {
            // Skips this potentiometer's own notice, identified by element number.
            if (elementNum == ElementNumber)
                return;

            // Example: if element 1 moves from "Block Timer Adjust" to "Occupancy Sensitivity
            // Adjust", this list drops Occupancy, takes Block Timer back and sorts by index 0, 1,
            // 2.
            removeFromList(curSelection);

            if (curSelection != lastSelection)
                AddToList(lastSelection);

            Sort(FunctionList);
        }

        private void AddToList(string lastSelection)
        {
            // Null, empty and unused names are never added, and a name already in the list is
            // skipped, so there are no duplicates.
            if (String.IsNullOrEmpty(lastSelection) || lastSelection == MultiSensorConst.GetInstance().UnusedAddrTag)
                return;

            foreach (var item in FunctionList)
            {
                if (item.DispName == lastSelection)
                    return;
            }

            // Only names known to FuncMap come back, each with its mapped index.
            if (FuncMap.ContainsKey(lastSelection))
                FunctionList.Add(new PotFunc() {DispName = lastSelection, FuncIdx = FuncMap[lastSelection]});
        }

        private void removeFromList(string curSelection)
        {
            if (String.IsNullOrEmpty(curSelection) || curSelection == MultiSensorConst.GetInstance().UnusedAddrTag)
                return;

            // The unused entry and "Light Level & Sunset Adjust" are never removed, so every
            // potentiometer can select them at the same time.
            if (curSelection == "Light Level & Sunset Adjust")
                return;


            string itemToRemove = null;
            foreach (var item in FunctionList)
            {
                if (item.DispName == curSelection)
                {
                    itemToRemove = item.DispName;
                    break;
                }
            }

            if (String.IsNullOrEmpty(itemToRemove))
                return;
            FunctionList.Remove(FunctionList.First(x => x.DispName.Equals(itemToRemove)));
        }
    }

    public class PotFunc : BaseVM
    {
        private string _dispName;
        private int _funcIdx;
        public string DispName
        {
            get { return _dispName; }
            set { SetProperty( ref _dispName, value, () => DispName ); }
        }

        public int FuncIdx
        {
            get { return _funcIdx; }
            set { SetProperty(ref _funcIdx, value, () => FuncIdx); }
        }
    }

    public class BlockGp : BaseVM
    {
        private int _blockAddr;
        private int _groupAddr;
        private string _dispName;
        

        /// <summary>
        /// Block Address - used for Block Timer Lengthen option
        /// </summary>
        public int BlockAddr
        {
            get
            {
                return _blockAddr;
            }
            set
            {
                SetProperty(ref _blockAddr, value, () => BlockAddr);
                DispName = getName();
            }
        }

        /// <summary>
        /// Group Address - used for Block Timer Lengthen option
        /// </summary>
        public int GroupAddr
        {
            get
            {
                return _groupAddr;
            }
            set
            {
                SetProperty(ref _groupAddr, value, () => GroupAddr);
                DispName = getName();
            }
        }

        /// <summary>
        /// Used for display in ComboBox
        /// </summary>
        public string DispName
        {
            get { return _dispName; }
            set { SetProperty(ref _dispName, value, () => DispName); }
        }

        private string getName()
        {
            string grpName = "Group " + GroupAddr;
            if (GroupAddr == MultiSensorConst.GetInstance().UnusedAddrInt)
            {
                grpName = MultiSensorConst.GetInstance().UnusedAddrTag;
            }
            // The block number is shown one-based: BlockAddr 0 with GroupAddr 5 gives "1: Group
            // 5", and a group equal to UnusedAddrInt shows the unused tag instead. Both address
            // setters call this method, so the name tracks whichever address changed last.
            return (BlockAddr + 1) + ": " + grpName;
        }
    }
    
}
