/*
 * Turns a sequence of values into a list of display items for a combo box, each pairing a value
 * with a name, and tracks the chosen item with change notifications. Setting DataSource calls
 * RefreshDataList, which rebuilds DataList in place. When AutoSelectAfterRefresh is on, it then
 * restores the earlier selection or falls back to the first entry. Display names come from
 * GetItemDispName, which uses ItemNameMAP when it holds the value and ToString otherwise.
 * EnumBasicComboVM fills the source with every value of an enum type, and PrimiBasicComboVM takes
 * a given list and name map through InitialiseList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MVVMBase;

namespace MVVMBase.BaseViewModels
{
    public abstract class BasicComboVM<T>:ViewModelBase
    {
        /// <summary>
        /// When true, RefreshDataList tries to keep the previous selection after rebuilding and
        /// falls back to the first entry if it is gone; it acts only when something was selected
        /// before.
        /// </summary>
        public bool AutoSelectAfterRefresh = true;

        protected ComboItem<T, string> _itemSelected;
        protected ObservableCollection<ComboItem<T, string>> _dataList;
        protected IEnumerable<T> _dataSource;



        public ObservableCollection<ComboItem<T, string>> DataList
        {
            get { return _dataList; }
            set
            {
                if (_dataList == value) return;
                _dataList = value;
                OnPropertyChanged(() => DataList);
            }
        }


        /// <summary>
        /// Raised through OnPropertyChangedWithValue with the old and new item on each change of
        /// ItemSelected, under the name held in SelectedItemPropertyName.
        /// </summary>
        public event PropertyChangedWithValueEventHandler<ComboItem<T, string>> SelectItemHandler;

        public string SelectedItemPropertyName { get; set; }

        public ComboItem<T, string> ItemSelected
        {
            get
            {
                return _itemSelected;
            }
            set
            {
                // An unchanged value returns early, so neither notification fires when the same
                // item is assigned again.
                if (_itemSelected == value) return;
                var oldValue = _itemSelected;
                _itemSelected = value;
                // The valued event goes out before the plain property notification, so
                // SelectItemHandler listeners see the change first.
                OnPropertyChangedWithValue(SelectItemHandler, SelectedItemPropertyName, oldValue, value);
                OnPropertyChanged(() => ItemSelected);
            }
        }

 
        public IEnumerable<T> DataSource
        {
            get
            {
               return _dataSource;
            }
            set
            {
                // Assigning the same sequence instance does not rebuild, so changes inside the
                // same collection need an explicit RefreshDataList call.
                if (_dataSource == value) return;
                _dataSource = value;

                RefreshDataList();
            }
        }

        //All editing should be done on the parent ViewModels, as these ViewModel are just there to simplify code writing
        public virtual void RefreshDataList()
        {
            // DataList is created once and then reused: its items are cleared and re-added, so
            // bindings to that collection see the changes.
            DataList = DataList ?? new ObservableCollection<ComboItem<T, string>>();

            if (_dataSource == null)
            {
                DataList.Clear();
                return;
            }

            // The selection is saved before Clear because the ComboItem objects made below are new
            // instances, not the ones held before.
            ComboItem<T,string> oldSel=null;
            if (ItemSelected != null) oldSel = ItemSelected;
            DataList.Clear();

            foreach (var ds in _dataSource)
            {
                DataList.Add(new ComboItem<T, string>() {Item = ds, Name=GetItemDispName(ds)});
            }

            if (AutoSelectAfterRefresh&&oldSel!=null)
            {
                // Looks for an entry equal to the old one; if none matches, the first entry is
                // chosen, or null when the list is empty.
                if (!Select(oldSel))
                {
                    ItemSelected = DataList.FirstOrDefault();
                }
            }
        }

        public virtual bool Select(ComboItem<T,string> item)
        {
            if (DataList == null) return true;
            if (DataList.Any(x => x.Equals(item)))
            {
                ItemSelected = DataList.First(x => x.Equals(item));
                return true;
            }
            return false;
        }

        public virtual bool Select(T item)
        {
            if (DataList == null) return true;
            if (DataList.Any(x => x.Equals(item)))
            {
                ItemSelected = DataList.First(x => x.Equals(item));
                return true;
            }
            return false;
        }
    
        /// <summary>
        /// Matches on display name: the first entry whose Name equals the text wins, and no match
        /// leaves the selection unchanged.
        /// </summary>
        public void Select(string item)
        {
            if (DataList == null) return;
            if (DataList.Any(x => x.Name.Equals(item)))
            {
                ItemSelected = DataList.First(x => x.Name.Equals(item));
            }
        }

        /// <summary>
        /// With nothing selected this returns default(T), which is null for class types and a zero
        /// value for structs.
        /// </summary>
        public T GetSelected()
        {
            if (ItemSelected == null) return default(T);
            return ItemSelected.Item;
        }

        public Dictionary<T, string> ItemNameMAP { get; set; }

        protected virtual string GetItemDispName(T data)
        {            
            // Values missing from the map, or every value when no map is set, fall back to
            // ToString.
            if (ItemNameMAP == null) return data.ToString();
            var res = ItemNameMAP.TryGetValue(data, out string disRes);
            if (!res) return data.ToString();
            return disRes;
        }
    }

    //Add as less as possible to this object, as it should be hosted on a UserControl
    // to be used in other usercontrols / controls, created on themselves
    public abstract class EnumBasicComboVM<T> : BasicComboVM<T>, IComboSimpleVM<T, string>
    where T : struct, IConvertible
    {
        /// <summary>
        /// Loads every defined value of the enum T straight into the field, so DataList stays empty
        /// until RefreshDataList runs.
        /// </summary>
        protected EnumBasicComboVM()
        {
            _dataSource = Enum.GetValues(typeof (T)).Cast<T>();
        }
    }

    public class PrimiBasicComboVM<T> : BasicComboVM<T>, IComboSimpleVM<T,string>
where T : struct
    {
        protected PrimiBasicComboVM()
        {
            
        }

        public PrimiBasicComboVM(IEnumerable<T> comboList, Dictionary<T, string> comboMap = null)
        {
           InitialiseList(comboList,comboMap);
        } 

        /// <summary>
        /// Sets the source and name map on the fields first and then rebuilds once, so the map is
        /// in place before any names are computed.
        /// </summary>
        public void InitialiseList(IEnumerable<T> comboList, Dictionary<T, string> comboMap)
        {
            _dataSource = comboList;
            ItemNameMAP = comboMap;
            RefreshDataList();
        }
    }

}
