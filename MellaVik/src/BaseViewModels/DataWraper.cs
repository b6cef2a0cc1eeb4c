/*
 * Holds one value of type T and raises a change notification for Data only when an assigned value
 * differs from the stored one.
 */
using System.Collections.Generic;
using MVVMBase;
using System.Linq.Expressions;

namespace MellaVik.BaseViewModels
{
    public class DataWraper<T> : ViewModelBase
    {
        #region Fields

        private T _data;

        #endregion Fields

        #region Properties

        public T Data
        {
            get { return _data; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_data, value))
                    return;
                _data = value;
                OnPropertyChanged(() => Data);
            }
        }

        #endregion Properties

        /// <summary>
        /// Unwraps implicitly to the stored value; a null wrapper throws when Data is read.
        /// </summary>
        public static implicit operator T(DataWraper<T> d)
        {
            return d.Data;
        }
    }
}
