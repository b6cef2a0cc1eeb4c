/*
 * Base for MRA widget data. It packs three fields into byte 1 and keeps the icons and a function
 * variant in bytes 2, 3 and 6; subclasses add their own bytes on top.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData.MRA;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.EDLT.WidgetData.MRA
{
	public abstract class MRAData : WidgetBaseData
	{
		protected MRAData(EDLTWidget cBusEDLTWidget, String widgetPrefix, System.ComponentModel.BindingList<PPAttribute> attributes)
			: base(cBusEDLTWidget, widgetPrefix, attributes)
		{
		}

        /// <summary>
        /// Byte 1 holds the status display type in bits 0-2, the zone in bits 3-5 and the
        /// multiplexer in bits 6-7. For example, 0x2B gives type 3, zone 5 and multiplexer 0.
        /// </summary>
        public Int32 StatusDisplayType
		{
            get
            {
                return WidgetByte(1).ValueAsInt & 0x07; // 00000111
            }
			set
			{
			    var curValue = WidgetByte(1).ValueAsInt;
                // Keeps bits 3-7 of the current byte and adds the new type into bits 0-2. It
                // notifies StatusDisplayValueEditable because that property is derived from this
                // one.
                WidgetByte(1).ValueAsInt = value + (curValue & 0xF8); // 11111000
				NotifyPropertyChanged("StatusDisplayValueEditable");
			}
		}

		public Boolean StatusDisplayValueEditable
		{
            get { return StatusDisplayType == 5; }
		}

		public Int32 Zone
		{
            get { return (WidgetByte(1).ValueAsInt >> 3) & 0x07; } // 00111000
            // Masks out only bits 3-5. For example, setting Zone to 2 on byte 0x2B gives 16 + 3 =
            // 0x13.
            set { int curValue = WidgetByte(1).ValueAsInt;WidgetByte(1).ValueAsInt = (value << 3) + (curValue & 0xC7); } // 11000111
		}

		public Int32 Multiplexer
		{
            get { return (WidgetByte(1).ValueAsInt >> 6) & 0x03; } // 11000000
            set { int curValue = WidgetByte(1).ValueAsInt; WidgetByte(1).ValueAsInt = (value << 6) + (curValue & 0x3F); } // 00111111
		}

		public virtual Int32 BigIconOnIndex
		{
			get { return WidgetByte(2).ValueAsInt; }
			set { WidgetByte(2).ValueAsInt = value; }
		}

		public Int32 BigIconOffIndex
		{
			get { return WidgetByte(3).ValueAsInt; }
			set { WidgetByte(3).ValueAsInt = value; }
		}

		public Int32 FunctionVariant
		{
			get { return WidgetByte(6).ValueAsInt; }
			set
			{
				// Writes and notifies only when the value changes.
				if (WidgetByte(6).ValueAsInt != value)
				{
					WidgetByte(6).ValueAsInt = value;
					NotifyPropertyChanged("FunctionVariant");
				}	
			}
		}

		public override void SetToDefault()
		{
			base.SetToDefault();
            FunctionVariant = 0;
            StatusDisplayType = 0;
		}
	}
}
