/*
 * A name/value pair used as a display and binding item. Value is kept as a string and read back as
 * an int or a bool, and changes to Name raise PropertyChanged. Several read-only properties format
 * the pair for lists. An object built from a TagDLT holds that tag's image by reference and leaves
 * it undisposed; any image on other objects is disposed with them. Ordering is by Name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace CBusLogicModel.Utilities
{
    public class DataStore : INotifyPropertyChanged, IComparable, IDisposable
    {
        private string _formattedDisplay;
        private string _name;
        private bool _sharedImage;

        #region Constructors

        public DataStore(string strName, string strValue)
        {
            Name = strName;
            Value = strValue;
        }

        public virtual void Dispose()
        {
            if (Image != null && !_sharedImage)
            {
                Image.Dispose();
            }
        }

        /// <summary>
        /// Defaults the value to 255, which GetValueName and DisplayValuePad3Name show as "".
        /// </summary>
        public DataStore(string strName) : this(strName, 255)
        {
        }

        public DataStore(string strName, int iValue)
        {
            Name = strName;
            ValueAsInt = iValue;
        }

        public DataStore(string strName, bool bValue)
        {
            Name = strName;
            ValueAsBool = bValue;
        }

        public DataStore(TagDLT tempTag)
        {
            Name = tempTag.TagValue;
            ValueAsInt = tempTag.Variant;

            if (tempTag.Image != null)
            {
                // This keeps the tag's image reference, not a copy; the shared list that owns the
                // image disposes it, so Dispose on this object leaves it.
                Image = tempTag.Image;
                _sharedImage = true;
            }
        }

        protected DataStore()
        {
            Name = "";
            Value = "";
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public string FormattedDisplay
        {
            get
            {
                // Falls back to Name when nothing has been set or the text is empty.
                if (_formattedDisplay == null || _formattedDisplay.Length == 0)
                {
                    return Name;
                }
                return _formattedDisplay;
            }
            set { _formattedDisplay = value; }
        }

        public string Value { get; set; }

        public Image Image { get; set; }

        public int ValueAsInt
        {
            // int.Parse throws on empty or non-numeric text, such as the "" set by the protected
            // constructor.
            get { return int.Parse(Value); }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public bool ValueAsBool
        {
            // Only the exact lowercase "true" counts as true.
            get { return Value == "true"; }
            set { Value = value ? "true" : "false"; }
        }

        public string GetValueName
        {
            get
            {
                // Example: Value "5" with Name "Hall" is padded with seven spaces, giving "5
                // - Hall"; Value "12" gives "12 - Hall".
                if (ValueAsInt == 255)
                {
                    return "";
                }
                var tmp = Value;
                if (tmp.Length < 2)
                {
                    tmp += "       ";
                }
                return tmp + " - " + Name;
            }
        }

        public string DisplayValuePad3Name
        {
            get
            {
                if (ValueAsInt == 255)
                {
                    return "";
                }
                var tmp = Value;
                // Like GetValueName but with one padding space: "5  - Hall".
                if (tmp.Length < 2)
                {
                    tmp += " ";
                }
                return tmp + " - " + Name;
            }
        }

        public string DisplayVariantName
        {
            get
            {
                // With an image, Value "0" gives "Variant 1"; without one, the result is a space
                // plus Name.
                var tmp = "Variant " + (ValueAsInt + 1);

                if (Image == null)
                {
                    tmp = " " + Name;
                }

                return tmp;
            }
        }

        #endregion

        #region Funcions & Methods

        //DataStore is used as a utility object in lots or forms
        //we need to make sure we can properly debug it.
        public override string ToString()
        {
            return Name + " - " + Value;
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            return Compare(obj);
        }

        public virtual int Compare(object obj)
        {
            // The cast throws for objects that are not DataStore; the comparison of Names is
            // culture-sensitive.
            var d = (DataStore)obj;
            return string.Compare(Name, d.Name);
        }

        #endregion

        #region PropertyChanged event

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
