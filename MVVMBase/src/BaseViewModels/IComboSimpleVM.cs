/*
 * Describes a combo view model with only an item list and a selection.
 */
using System.Collections.ObjectModel;


namespace MVVMBase.BaseViewModels
{
public interface IComboSimpleVM<T,V> 
{
    ObservableCollection<ComboItem<T,V>> DataList { get; set; }
    ComboItem<T,V> ItemSelected { get; set; }
}

}
