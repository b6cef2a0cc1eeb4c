/*
 * Pairs a programmable attribute with a second "enable" attribute so bound UI can show or enable
 * the setting only when it is active. The enable attribute counts as off when its integer equals
 * DisabledValue, and a negative DisabledValue means the setting is always enabled. Setting
 * IsEnabled to false writes DisabledValue. Setting it to true calls the overridable EnableLogic,
 * which writes 0 in the base class. PPAttributeDataSourceLogic ties the value to a bound list. For
 * a "Groups" list it checks the stored group address against the network, and its EnableLogic
 * seeds the value from the first list entry.
 */
using System;
using System.ComponentModel;
using CBusLogicModel;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.ProgramableProperties
{
    public class PPAttributeLogic : INotifyPropertyChanged
    {
        /// <summary>
        /// The enable attribute's value that means "disabled". Any negative value makes IsEnabled
        /// always read true.
        /// </summary>
        public readonly int DisabledValue;
        protected readonly PPAttribute _ppAttribute;
        protected readonly PPAttribute _ppEnableAttribute;
        /// <summary>
        /// Set to "Visible" when bHide is true and to "Enabled" otherwise.
        /// </summary>
        public readonly string propertyString;
        public CBusNetwork Network;
        public PPAttributeLogic(CBusNetwork network, PPAttribute ppAttribute, PPAttribute ppEnableAttribute, bool bHide,int disabledValue)
        {
            Network = network;
            _ppAttribute = ppAttribute;
            _ppEnableAttribute = ppEnableAttribute;
            _ppEnableAttribute.PropertyChanged += new PropertyChangedEventHandler(_ppEnableAttribute_PropertyChanged);
            DisabledValue = disabledValue;
               
            if (bHide)
                propertyString = "Visible";
            else
                propertyString = "Enabled";
        }
        void _ppEnableAttribute_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        public bool IsEnabled
        {
            // Example with DisabledValue 255: an enable value of 255 gives false and 3 gives true.
            // With DisabledValue -1 the result is true whatever the enable attribute holds.
            get
            {
                if (DisabledValue < 0)
                {
                    return true;
                }
                if (_ppEnableAttribute.ValueAsInt == DisabledValue)
                {
                    return false;
                }
                return true;
            }
            // The enable attribute is written and IsEnabled is raised only when the state actually
            // flips, so setting the current state again does nothing.
            set
            {
                if (!value == true)
                {
                    if (_ppEnableAttribute.ValueAsInt != DisabledValue)
                    {
                        _ppEnableAttribute.ValueAsInt = DisabledValue;
                        NotifyPropertyChanged("IsEnabled");
                    }
                }
                else
                {
                    if (_ppEnableAttribute.ValueAsInt == DisabledValue)
                    {
                        // For the getter to report true afterwards, EnableLogic must leave the
                        // enable attribute at a value other than DisabledValue.
                        EnableLogic();
                        NotifyPropertyChanged("IsEnabled");
                    }
                }
            }
        }
        /// <summary>
        /// The base setter always writes and raises PPAttributeValue, even when the value is
        /// unchanged. The data-source override raises it only on a real change.
        /// </summary>
        public virtual int PPAttributeValue
        {
            get { return _ppAttribute.ValueAsInt; }
            set
            {
                _ppAttribute.ValueAsInt = value;
                NotifyPropertyChanged("PPAttributeValue");
            }
        }
        protected virtual void EnableLogic()
        {
            _ppEnableAttribute.ValueAsInt = 0;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name, and only when at least one handler is
        /// attached.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
    /// <summary>
    /// The bound list's _listPropertyName decides the behaviour. Only "Groups" changes how the
    /// value is read.
    /// </summary>
    public class PPAttributeDataSourceLogic : PPAttributeLogic
    {
        public PPAttributeDataSourceLogic(CBusNetwork network, PPAttribute ppAttribute, PPAttribute ppEnableAttribute, bool bHide, int disabledValue, BindingListCBusObject<DataStore> dataSource)
            : 
            base(network, ppAttribute, ppEnableAttribute, bHide, disabledValue)
        {
            DataSource = dataSource;
            dataSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(dataSource_ListChanged);
        }
        /// <summary>
        /// For a "Groups" list with a stored value other than 255, the getter looks up the group
        /// under the application whose address is the list base object's value. If the group is
        /// missing, the getter writes 255 through the setter, which raises the event, and returns
        /// 255. For example, a stored 12 whose group no longer exists becomes 255. Otherwise the
        /// getter writes the group's address back, and the setter ignores it when it is equal.
        /// Reading this property can therefore change the attribute and fire PropertyChanged.
        /// </summary>
        public override int PPAttributeValue
        {
            get
            {
                if (DataSource._listPropertyName == "Groups")
                {
                    if (_ppAttribute.ValueAsInt != 255)
                    {
                        CBusObjects.CBusGroup group = Network.GetApplicationByAddress(DataSource.ListBaseObject.ValueAsInt, true).GetGroupByAddress(_ppAttribute.ValueAsInt, true, false);
                        
                        if (group == null)
                        {
                            PPAttributeValue = 255;
                            return 255;
                        }
                        PPAttributeValue = group.AddressAsInt;
                    }
                }
                    return _ppAttribute.ValueAsInt;
            }
            set
            {
                if (_ppAttribute.ValueAsInt != value)
                {
                    _ppAttribute.ValueAsInt = value;
                    NotifyPropertyChanged("PPAttributeValue");
                }
            }
        }
        void dataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if ( DataSource != null )
            {
                if (DataSource._listPropertyName == "Groups")
                {
                }
                else if (DataSource._listPropertyName == "Applications")
                {
                }
            }
        }
        public BindingListCBusObject<DataStore> DataSource { get; set; }
        /// <summary>
        /// Acts only while the enable attribute holds 255. It then sets the value to the first list
        /// entry's ValueAsInt, or to 0 when the list is empty. It leaves the enable attribute
        /// itself unchanged.
        /// </summary>
        protected override void EnableLogic()
        {
            if (_ppEnableAttribute.ValueAsInt == 255)
            {
                if (DataSource.Count > 0)
                {
                    PPAttributeValue = DataSource[0].ValueAsInt;
                }
                else
                {
                    PPAttributeValue = 0;
                }
            }
        }
    }
}
