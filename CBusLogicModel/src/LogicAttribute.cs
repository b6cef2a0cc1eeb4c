/*
 * Exposes a named boolean computed on every read by calling _gvf, and raises PropertyChanged for
 * "Value" whenever any PPAttribute passed to the constructor raises its own PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace CBusLogicModel
{
    public class LogicAttribute : INotifyPropertyChanged
    {
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Fields
        public GetValueFunction _gvf;
        #endregion

        #region Properties
        #region Public Properties
        public string Name { get; set; }

        public bool Value
        {
            get { return _gvf(); }
            // Assignments are ignored; the value exists only as the result of _gvf.
            set { }
        }
        #endregion
        #region Private Properties
        #endregion
        #endregion

        #region Methods
        #region Constructors
        public LogicAttribute(
            string name, 
            IEnumerable<PPAttribute> dependants, 
            GetValueFunction gvf)
        {
            Name = name;
            _gvf = gvf;

            foreach (PPAttribute pp in dependants)
            {
                // Each dependant's change is forwarded whatever property it names, so listeners
                // re-read Value and get a fresh _gvf() result.
                pp.PropertyChanged += new PropertyChangedEventHandler(DependantChanged);
            }
        }
        #endregion

        #region Pulic Methods
        #endregion

        #region Private Methods
        private void DependantChanged(object sender, PropertyChangedEventArgs e)
        {
            // Signal that our logic has changed
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Value"));
        }
        #endregion
        #endregion
    }
}
