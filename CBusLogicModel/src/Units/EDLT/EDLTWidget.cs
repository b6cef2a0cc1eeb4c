/*
 * Represents one configurable widget slot of a unit and keeps its settings as named PPAttribute
 * entries prefixed by its number, for example Widget3WidgetType. WidgetType drives everything
 * else: a change stores the new type, rebuilds WidgetData as the type-specific data object through
 * CreateData, resets that object to defaults while the shared static notification flag is raised,
 * and then announces the change. Switching to Date first blanks the following widget in the unit's
 * list, when there is one. ToString and WidgetTypeName map the numeric type to a display name from
 * CommonConstants.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using CBusLogicModel.CustomAttributes;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData;
using CBusLogicModel.EDLT.WidgetData;
using CBusLogicModel.EDLT.WidgetData.MRA;

namespace CBusLogicModel.Units.EDLT
{
    /// <summary>
    /// This class represents a EDLT Widget - ie the data relevent to a widget.
    /// As each widget has different data associated with it, a different inherited object is created. e.g. a lighting widget, time and date widget etc.
    /// </summary>
    public class EDLTWidget : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Derived from _widgetNumber by the WidgetNumber setter, so assign the number through that
        /// property to keep the two in step.
        /// </summary>
        public string _widgetPrefix;
        public int _widgetNumber;

        /// <summary>
        /// Leaves Unit, Attributes and the prefix unset. Until WidgetNumber is assigned the prefix
        /// is null, so attribute lookups use bare names such as WidgetType.
        /// </summary>
        public EDLTWidget()
        {
        }

        /// <summary>
        /// The number must be set before CreateData runs, because CreateData reads WidgetType
        /// through the prefixed attribute name to pick the data class.
        /// </summary>
        public EDLTWidget(EDLTUnit cBusUnit, int widgetNumber, BindingList<PPAttribute> attributes)
        {
            Unit = cBusUnit;
            Attributes = attributes;
            WidgetNumber = widgetNumber;
            CreateData();
        }

        /// <summary>
        /// The widget number as relevent to its position in the unit configuration
        /// </summary>
        public int WidgetNumber
        {
            get
            {
                return _widgetNumber;
            }
            set
            {
                _widgetNumber = value;
                // Example: number 3 gives the prefix Widget3, so the type is read from the
                // attribute Widget3WidgetType.
                _widgetPrefix = "Widget" + _widgetNumber.ToString(CultureInfo.InvariantCulture);
            }
        }

        [IgnorePropertyForXML]
        public BindingList<PPAttribute> Attributes { get; set; }

        public WidgetBaseData WidgetData { get; set; }

        public EDLTUnit Unit { get; set; }

        #region Properties

        public virtual int WidgetType
        {
            get
            {
                // GetAttribute never returns null, so a missing attribute reads as the value a new
                // PPAttribute holds rather than throwing.
                int iValue = GetAttribute(_widgetPrefix + "WidgetType").ValueAsInt;
                
                // Convert old Remove Me widgets to Blank, so when the Widget is actually changed they are removed and
                // don't end up put back in.
                if (iValue == (int)WidgetType_Values.RemoveMe)
                {
                    // This assignment goes through the full setter. Merely reading a stored
                    // RemoveMe therefore rebuilds the data object, applies defaults and raises
                    // WidgetType.
                    this.WidgetType = (int)WidgetType_Values.Blank;
                    iValue = (int) WidgetType_Values.Blank;
                }
                return iValue;
            }
            set
            {
                // Writing the same value does nothing: there is no rebuild, no defaults and no
                // notification.
                if (GetAttribute(_widgetPrefix + "WidgetType").ValueAsInt != value)
                {
                    // Before a switch to Date (two slots), the next widget (list index = this number)
                    // is set to type 0 while data notifications are suppressed; widget 21 has none.
                    if (value == (int)WidgetType_Values.Date && _widgetNumber < Unit.Widgets.Count)
                    {
                        // The flag is static, so while it is raised no WidgetBaseData instance
                        // anywhere in the process raises PropertyChanged.
                        WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
                        Unit.Widgets[_widgetNumber].WidgetType = (int)WidgetType_Values.Blank;
                        WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
                    }

                    // The new type must be stored before CreateData, which selects the data class
                    // from the stored value.
                    GetAttribute(_widgetPrefix + "WidgetType").ValueAsInt = value;
                    CreateData();
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
                    // Defaults are applied to the freshly built data object with notifications
                    // suppressed; the base SetToDefault sets RestoreLevel to 0.
                    WidgetData.SetToDefault();
                    WidgetBaseData.DoNotFireNotifyPropertyChanged = false;

                    // Raised through this widget's own event, which the static flag does not gate.
                    NotifyPropertyChanged("WidgetType");
                }
            }
        }

        public virtual string WidgetTypeName
        {
            get
            {
                // Falls back to ToString, which looks the type up in CommonConstants;
                // EDLTPageWidget overrides this with a fixed name.
                return ToString();
            }
        }

        /// <summary>
        /// Gets or sets the restore level.
        /// </summary>
        /// <value>The restore level.</value>
        public virtual int RestoreLevel
        {
            get
            {
                // Stored per widget under the prefixed name, for example Widget3RestoreLevel.
                return GetAttribute(_widgetPrefix + "RestoreLevel").ValueAsInt;
            }
            set
            {
                GetAttribute(_widgetPrefix + "RestoreLevel").ValueAsInt = value;
            }
        }

        /// <summary>
        /// Gets the Restore tabs application / group string for the apps & group window. 
        /// </summary>
        public string RestoreLevelAppGroupString
        {
            get
            {
                // Delegates to the current data object. The base implementation returns an empty
                // string, so types that do not override it show nothing.
                return WidgetData.GetRestoreLevelText();
            }
        }


        #endregion

        /// <summary>
        /// Builds WidgetData for the currently stored type and replaces any previous object.
        /// </summary>
        private void CreateData()
        {
            // Dispose of any existing data object first
            if (WidgetData != null)
            {
                // Dispose calls DetachEventHandlers, which lets the old data object unhook
                // whatever handlers its type attached before it is dropped.
                this.WidgetData.Dispose();
                this.WidgetData = null;
            }

            // Reading WidgetType here already turns a stored RemoveMe into Blank, so the RemoveMe
            // case is reached only through an override that reports RemoveMe.
            switch (WidgetType)
            {
                case (int)WidgetType_Values.Blank:
                    WidgetData = new BlankData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.RemoveMe:
                    WidgetType = (int)WidgetType_Values.Blank;
                    break;
                case (int)WidgetType_Values.Lighting:
                    WidgetData = new LightingData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.ShutterRelay:
                    WidgetData = new ShutterRelayData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.FanControl:
                    WidgetData = new FanControllerData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.Timer:
                    WidgetData = new TimerData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.Scene:
                    WidgetData = new SceneData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.MRA_ZoneControl:
                    WidgetData = new MRAZoneControlData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.MRA_SourceSelect:
                    WidgetData = new MRASourceSelectData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.MRA_SourceControl:
                    WidgetData = new MRASourceControlData(this, _widgetPrefix, Attributes);
                    break;
                // Time and Date share the same data class.
                case (int)WidgetType_Values.Time:
                    WidgetData = new TimeAndDateData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.Date:
                    WidgetData = new TimeAndDateData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.Measurement:
                    WidgetData = new MeasurementData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.HVAC_Temp_Display:
                    WidgetData = new HVACTempDisplayData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.Enable:
                    WidgetData = new EnableData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.RCP:
                    WidgetData = new RCPData(this, _widgetPrefix, Attributes);
                    break;
                case (int)WidgetType_Values.MultiLevel:
                    WidgetData = new MultiLevelData(this, _widgetPrefix, Attributes);
                    break;
                // Any unrecognised type value gets a BlankData object.
                default:
                    WidgetData = new BlankData(this, _widgetPrefix, Attributes);
                    break;
            }
        }

        /// <summary>
        /// Copies another widget's type and raw bytes into this one. Setting WidgetType first
        /// rebuilds and defaults the data only when the type differs, and the byte loop then
        /// overwrites those defaults.
        /// </summary>
        public void CreateData(EDLTWidget oldWidget)
        {
            WidgetType = oldWidget.WidgetType;

            // Bytes 1 to 31 are copied by index. Each is read under the old widget's prefix and
            // written under this widget's prefix, and bytes the old widget lacks are skipped.
            for (int i = 1; i < 32; i++)
            {
                if (oldWidget.WidgetData.WidgetByte(i) == null)
                    continue;

                this.WidgetData.WidgetByte(i).Value = oldWidget.WidgetData.WidgetByte(i).Value;
            }
            // Raised on the data object, so it is suppressed while the static flag is set.
            this.WidgetData.NotifyPropertyChanged("WidgetType");
        }

        public PPAttribute GetAttribute(string strName)
        {
            // Returns the first attribute with the exact name. A miss yields a new PPAttribute
            // that is not in the list, so writes to it are not kept.
            PPAttribute attribute = Attributes.FirstOrDefault(ppAttribute => ppAttribute.Name == strName);

            return attribute ?? new PPAttribute();
        }
    #region INotification Members

    public event PropertyChangedEventHandler PropertyChanged;
    public event PropertyChangingEventHandler PropertyChanging;

    private void NotifyPropertyChanged(string info)
    {
        if (this.PropertyChanged != null)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }

    private void NotifyPropertyChanging(string info)
    {
        if (this.PropertyChanging != null)
        {
            this.PropertyChanging(this, new PropertyChangingEventArgs(info));
        }
    }

    #endregion

        public override string ToString()
        {
            // A new CommonConstants is built on every call, and an unmatched type value is shown
            // as Blank.
            var targetTypes = new CommonConstants().WidgetTypes;
            var value = targetTypes.FirstOrDefault(t => t.ValueAsInt == this.WidgetType);
            if (value != null)
            {
                return value.Name;
            }
            return "Blank";
        }
    }
}
