using System.ComponentModel;

namespace MVVMBase
{
    /// <summary>
    /// A property change that carries the old and the new value.
    /// </summary>
    public class PropertyChangedEventArgsWithValue<T> : PropertyChangedEventArgs
    {
        public T OldValue { get; private set; }
        public T NewValue { get; private set; }

        public PropertyChangedEventArgsWithValue(string propertyName, T newValue) : base(propertyName)
        {
            NewValue = newValue;
        }

        public PropertyChangedEventArgsWithValue(string propertyName, T oldValue, T newValue) : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }

    public delegate void PropertyChangedWithValueEventHandler<T>(object sender, PropertyChangedEventArgsWithValue<T> e);

    /// <summary>
    /// A view model that takes property changes broadcast through a NotifyingDictionary.
    /// </summary>
    public interface IListenPropertyChange<T>
    {
        void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<T> e);
    }
}
