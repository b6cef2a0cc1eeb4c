/*
 * Describes a combo view model offering add and edit commands over an observable list of items, a
 * current selection and a selection-change event.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using MVVMBase;


namespace MVVMBase.BaseViewModels
{
public interface ICbxAddEditVM<T,V> 
{
    ICommand AddDataCmd { get; set; }
    ICommand EditDataCmd { get; set; }
    ObservableCollection<ComboItem<T,V>> DataList { get; set; }
    ComboItem<T,V> ItemSelected { get; set; }
    event PropertyChangedWithValueEventHandler<ComboItem<T,V>> SelectItemHandler;
}

}
