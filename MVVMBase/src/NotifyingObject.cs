using System;
using System.ComponentModel;

namespace MVVMBase
{
    /// <summary>
    /// For MVVM, this supports passing in arbitrary property values that will in-turn
    /// announce their own property changes.  It is most useful for any CBusModel
    /// object that is added to an ObservableCollection or NotifyingDictionary
    ///  so that their actual CBus model object can be unwrapped and used easily
    /// </summary>
    public class NotifyingObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Wraps any object so that swapping the wrapped object raises a change for bindings to
        /// Value.
        /// </summary>
        public Object Value
        {
            get { return _value; }
            set
            {
                // Compares references, so assigning an equal but distinct object still raises a
                // change, while mutating the held object raises nothing.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }
        private Object _value;

        public NotifyingObject(Object value)
        {
            // The constructor stores the value without raising PropertyChanged.
            _value = value;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
