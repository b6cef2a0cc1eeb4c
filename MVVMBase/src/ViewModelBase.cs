/*
 * Derived setters call SetProperty with their field and a lambda such as () => Name. The lambda's
 * member name becomes the PropertyChanged name, so renaming a property keeps its notifications
 * right. OnPropertyChangedWithValue sends old and new values to a handler the caller passes in,
 * not to PropertyChanged. Initialize and Validate are hooks: the base does nothing and reports
 * valid with id 0 and an empty message.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using CBusLogicModel.Units;

namespace MVVMBase
{
    /// <summary>
    /// Base of every view model: property change notification by expression, value-carrying
    /// change events, validation and the unit the view model reads and writes.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ViewModelBase()
        {
        }

        /// <summary>
        /// The unit whose parameters this view model shows.
        /// </summary>
        public CBusBaseModel Unit { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual bool Validate(out int errId, out string errMsg)
        {
            errId = 0;
            errMsg = "";
            return true;
        }

        protected static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression;
            // A Convert node wraps the member access when the lambda's type differs from the
            // property's, so it is unwrapped. Anything that is not a member access gives null,
            // which WPF reads as "all properties changed".
            if (body == null && property.Body is UnaryExpression unary) body = unary.Operand as MemberExpression;
            return body == null ? null : body.Member.Name;
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(GetPropertyName(property)));
        }

        protected bool SetProperty<T>(ref T field, T value, Expression<Func<T>> property)
        {
            // object.Equals handles null on either side. An unchanged value returns false without
            // raising, so two-way bindings do not loop.
            if (Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(property);
            return true;
        }

        protected void OnPropertyChangedWithValue<T>(PropertyChangedWithValueEventHandler<T> handler, string propertyName, T oldValue, T newValue)
        {
            // A null handler means no subscribers, so nothing is raised.
            if (handler != null) handler(this, new PropertyChangedEventArgsWithValue<T>(propertyName, oldValue, newValue));
        }

        protected void OnPropertyChangedWithValue<T>(PropertyChangedWithValueEventHandler<T> handler, Expression<Func<T>> property, T oldValue, T newValue)
        {
            OnPropertyChangedWithValue(handler, GetPropertyName(property), oldValue, newValue);
        }
    }
}
