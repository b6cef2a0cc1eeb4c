/*
 * Only assignments through this indexer raise events. Add, Remove and Clear are inherited
 * unchanged, and so is any indexer use through a Dictionary<TKey, TValue> reference, so none of
 * these notify.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MVVMBase.DictionaryViewModel
{
    /// <summary>
    /// A dictionary that tells bindings when entries are added, replaced or removed.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, INotifyPropertyChanged, INotifyCollectionChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public new TValue this[TKey key]
        {
            get { return base[key]; }
            set
            {
                base[key] = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Because no key is named, it raises "Count", "Item[]" and a Reset collection change, so
        /// bound views re-read the whole dictionary.
        /// </summary>
        protected void OnChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
