using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CustomAttributes;
using CBusLogicModel.Units;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.Units.EDLT.WidgetData.BaseObjects
{
    /// <summary>
    /// This abstract class is designed to contain helper functions that are used by the Widget type
    /// specific data classes.
    /// </summary>
    public abstract class WidgetBaseData : INotifyPropertyChanged, IDisposable
    {
        public delegate void CustomPropertyChanging(bool bFinished = false);

        private EDLTWidget _parentWidget;

        /// <summary>
        /// The attributes argument is not stored; widget bytes are looked up in the parent unit's
        /// PPAttributes.
        /// </summary>
        protected WidgetBaseData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes)
        {
            ParentWidget = cBusEDLTWidget;
            WidgetPrefix = widgetPrefix;
        }

        /// <summary>
        /// Used to loosely couple the view to the object
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Added for attributes within the unit used by widgets
        /// </summary>
        public event CustomPropertyChanging CustomPropertyChangingEvent;

        [IgnorePropertyForXML]
        public EDLTWidget ParentWidget
        {
            get
            {
                return _parentWidget;
            }
            set
            {
                // Null is ignored, so once a parent is set it cannot be cleared.
                if (value != null)
                {
                    _parentWidget = value;
                }
            }
        }

        /// <summary>
        /// Gets a list of all the Static Text indexes used
        /// </summary>
        /// <returns></returns>
        public virtual HashSet<int> GetUsedStaticText()
        {
            return new HashSet<int>();
        }


        /// <summary>
        /// Raises nothing while DoNotFireNotifyPropertyChanged is set or PropertyChanged has no
        /// subscriber. Otherwise the custom event is raised with false before the change and true
        /// after it.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null && !DoNotFireNotifyPropertyChanged)
            {
                if (CustomPropertyChangingEvent != null)
                    CustomPropertyChangingEvent(false);

                PropertyChanged(this, new PropertyChangedEventArgs(info));

                if (CustomPropertyChangingEvent != null)
                    CustomPropertyChangingEvent(true);
            }
        }

        /// <summary>
        /// Wrapper function to return the correct Enum for the current widget type.
        /// Used to populate the dropdown lists.
        /// </summary>
        /// <value>byte WidgetByte</value>
        /// <returns>PPAttribute</returns>
        /// <example>
        /// Widget number 1, is a Scene widget, widget byte 1 = SceneOpenLevel.
        /// WidgetByte(1) returns a PPAttribute to store the scene level to.
        /// </example>
        /// <remarks>The byte values are accessed by the property WidgetByte(x). When creating widget data
        /// classes, note that the "WidgetByte 1" is the first and "WidgetByte n" is the last.
        /// The PPAttribut names are of the format (base on the Widget Number): 
        /// Widget2WidgetByteValue1, Widget2WidgetByteValue2 - for the second widget.
        /// </remarks>
        public PPAttribute WidgetByte(int iWidgetByteIndex)
        {
            // Widget 2, byte 5 gives "Widget2WidgetByteValue5". Returns null when the unit has no
            // attribute of that name.
            PPAttribute attribute =
            GetAttribute(WidgetPrefix + "WidgetByteValue" + iWidgetByteIndex.ToString(CultureInfo.InvariantCulture));
                       
            return attribute;
        }


        /// <summary>
        /// Gets the value of two bytes as a signed word (Int16)
        /// </summary>
        /// <param name="highByteIndex">The high byte index.</param>
        /// <param name="lowByteIndex">The low byte index.</param>
        /// <returns></returns>
        protected Int16 GetIntValueFromTwoBytes(int highByteIndex, int lowByteIndex)
        {
            // Assumes each byte holds 0 to 255. High 0xFF and low 0xFE give 65534, which the Int16
            // cast wraps to -2.
            Int16 signedValue = (Int16)((WidgetByte(highByteIndex).ValueAsInt << 8) + WidgetByte(lowByteIndex).ValueAsInt);
            return signedValue;
        }


        /// <summary>
        /// Gets the int value from a value (-128 to 127)
        /// </summary>
        /// <param name="byteIndex">Index of the byte.</param>
        /// <returns></returns>
        protected int GetSignedIntFromByte(int byteIndex)
        {
            int iSignedValue = WidgetByte(byteIndex).ValueAsInt;
            // The sbyte cast maps 128 to 255 onto -128 to -1; for example 200 becomes -56, while 0
            // to 127 are unchanged.
            iSignedValue = (sbyte)(iSignedValue);
            return iSignedValue;
        }
        /// <summary>
        /// Sets the IntValue to two bytes
        /// </summary>
        /// <param name="hightByteIndex">Index of the hight byte.</param>
        /// <param name="lowByteIndex">Index of the low byte.</param>
        /// <param name="newValue">The raw int</param>
        protected void SetIntValueToTwoBytes(int hightByteIndex, int lowByteIndex, int newValue)
        {
            // Stores bits 8 to 15 and 0 to 7, so -2 becomes 0xFF and 0xFE. Bits above 16 are lost.
            WidgetByte(hightByteIndex).ValueAsInt = (newValue >> 8) & 0xFF;
            WidgetByte(lowByteIndex).ValueAsInt = (newValue) & 0xFF;
        }

        protected void SetSignedIntToByte(int byteIndex, int newValue)
        {
            // In an unchecked context the Byte cast keeps the low 8 bits, so -56 is stored as 200.
            WidgetByte(byteIndex).ValueAsInt = (Byte)newValue;
        }

        /// <summary>
        /// Utility function used by the WidgetByte functions.
        /// </summary>
        private PPAttribute GetAttribute(string strName)
        {
            // Returns null when the unit has no attribute list or no attribute with the name.
            if (ParentWidget.Unit.PPAttributes != null)
            {
                return ParentWidget.Unit.PPAttributes.FirstOrDefault(attribute => attribute.Name == strName);
            }

            return null;
        }

        /// <summary>
        /// Gets a list of icons / images  are connected to this
        /// widget
        /// </summary>
        /// <returns></returns>
        public virtual HashSet<TagDLT> GetDynamicIcons()
        {
            return new HashSet<TagDLT>();
        }

        /// <summary>
        /// Gets the Restore tabs application / group section for the apps & group window. 
        /// </summary>
        public virtual string GetRestoreLevelText()
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the help context id.
        /// </summary>
        /// <returns></returns>
        public virtual string GetHelpContextId()
        {
            return EDLTHelpContextIds.BlankWidget;
        }


        /// <summary>
        /// Gets the group for this widget. 
        /// </summary>
        /// <returns></returns>
        public virtual CBusGroup GetGroup()
        {
            return null;
        }

        /// <summary>
        /// The base reset clears only the restore level; type-specific data classes override this
        /// to reset their bytes.
        /// </summary>
        public virtual void SetToDefault()
        {
            ParentWidget.RestoreLevel = 0;
        }

        public virtual void UpdateLabelTypes()
        {

        }
        
        public virtual void SetForcedValues()
        {
            
        }

        /// <summary>
        /// Used in import to attach up the event handlers
        /// </summary>
        public virtual void AttachEventHandlers()
        {
            
        }

        /// <summary>
        /// Static, so the flag is shared by every widget data object in every unit. It must be
        /// cleared again after each suppressed block.
        /// </summary>
        public static bool DoNotFireNotifyPropertyChanged = false;
        protected string WidgetPrefix;
        [IgnorePropertyForXML]
        protected CommonConstants CommonConstants = new CommonConstants();

        /// <summary>
        /// Dispose only detaches handlers; subclasses that subscribe to events release them in
        /// DetachEventHandlers.
        /// </summary>
        public void Dispose()
        {
            DetachEventHandlers();
        }

        public virtual void DetachEventHandlers()
        {
            
        }
    }
}
