/*
 * Holds a multi-level widget's settings in numbered widget bytes. Bytes 7 and 8 are two thresholds
 * whose relation decides whether the widget counts as one-, two- or three-speed, and the Is*Speed
 * setters write matching pairs. Bytes 11 to 13 store the low, medium and high status texts as
 * static-text indexes. Bytes 9 and 10 hold label and status value indexes, read through the
 * display-type bits of byte 1. Subclasses replace SetToDefault values after calling it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Utilities;

namespace CBusLogicModel.EDLT.WidgetData
{
	public class MultiLevelData : StatusLabelAppGroupData, IWidgetDataStatusLabelValue, IWidgetDataStatusLabelDisplay
	{
        public MultiLevelData(EDLTWidget cBusEDLTWidget, String widgetPrefix, BindingList<PPAttribute> attributes)
			: base(cBusEDLTWidget, widgetPrefix, attributes)
		{
		}

        public Int32 LowMedThreshold
		{
			get { return WidgetByte(7).ValueAsInt; }
			set
			{
				// Writes only when the value changes, and raises no change notification.
				if (LowMedThreshold != value)
				{
					WidgetByte(7).ValueAsInt = value;
				}
			}
		}

		public Int32 MedHighThreshold
		{
			get { return WidgetByte(8).ValueAsInt; }
			set
			{
				if (MedHighThreshold != value)
				{
					WidgetByte(8).ValueAsInt = value;
				}
			}
		}

		public String LowMediumLabelText
		{
			get
			{
				// Widget type 4 gets speed wording chosen by IsTwoSpeed; any other type gets the
				// "1 to 2" range text.
				if (ParentWidget.WidgetType == 4)
				{
					if (IsTwoSpeed)
					{
						return @"Low/High";
					}
					return @"Low/Med";
				}
				return @"1 to 2";
			}
		}

		public Int32 LowStatusTextIndex
		{
			get { return WidgetByte(11).ValueAsInt; }
			set { WidgetByte(11).ValueAsInt = value; }
		}

		public virtual String LowStatusText
		{
			get
			{
				// Indexes outside 0 to 63 read as an empty string rather than indexing
				// StaticLabels; the same check guards the medium and high texts.
				if (LowStatusTextIndex < 0 || LowStatusTextIndex > 63)
				{
					return "";
				}
				return ParentWidget.Unit.StaticLabels[LowStatusTextIndex].Name;
			}
			set { if (value != null) LowStatusTextIndex = ParentWidget.Unit.GetStaticTextIndex(value); }
		}

		public Int32 MedStatusTextIndex
		{
			get { return WidgetByte(12).ValueAsInt; }
			set { WidgetByte(12).ValueAsInt = value; }
		}
		public virtual String MedStatusText
		{
			get
			{
				if (MedStatusTextIndex < 0 || MedStatusTextIndex > 63)
				{
					return "";
				}
				return ParentWidget.Unit.StaticLabels[MedStatusTextIndex].Name;
			}
			set { if (value != null) MedStatusTextIndex = ParentWidget.Unit.GetStaticTextIndex(value); }
		}

		public Int32 HighStatusTextIndex
		{
			get { return WidgetByte(13).ValueAsInt; }
			set { WidgetByte(13).ValueAsInt = value; }
		}

		public virtual String HighStatusText
		{
			get
			{
				if (HighStatusTextIndex < 0 || HighStatusTextIndex > 63)
				{
					return "";
				}
				return ParentWidget.Unit.StaticLabels[HighStatusTextIndex].Name;
			}
			set { if (value != null) HighStatusTextIndex = ParentWidget.Unit.GetStaticTextIndex(value); }
		}

		#region Implementation of IWidgetDataStatusLabelValue

		public override Int32 LabelValueIndex
		{
			get
			{
				// Bits 4-6 of byte 1 select how byte 9 is read. For example, byte 1 = 0x15 gives
				// 1, so a stored 7 is above 3 and reads as 0.
				Int32 upperBits = (WidgetByte(1).ValueAsInt >> 4) & 0x07;
				if (upperBits == 0x01 || upperBits == 0x02) // application & dynamic label
				{
					return WidgetByte(9).ValueAsInt < 0x04 ? WidgetByte(9).ValueAsInt : 0x00;
				}
				if (upperBits == 0x03) // dynamic label only
				{
					return WidgetByte(9).ValueAsInt < 0x40 ? WidgetByte(9).ValueAsInt : 0x00;
				}
				return WidgetByte(9).ValueAsInt; // static label and dynamic label disabled
			}
			set
			{
				WidgetByte(9).ValueAsInt = value;
				if (DynamicLabelSelected)
				{
					// DoNotFireNotifyPropertyChanged is static on WidgetBaseData and shared by
					// every widget, so it is set only around this one write and cleared straight
					// after.
					WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
					LabelDisplayType = 10;
					WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
				}
			}
		}

		#endregion Implementation of IWidgetDataStatusLabelValue

        public override Int32 StatusValueIndex
		{
			get
			{
				// Bits 0-2 of byte 1 select how byte 10 is read, with the same clamps as the label
				// index.
				Int32 lowerBits = (WidgetByte(1).ValueAsInt) & 0x07;
				if (lowerBits == 0x06 || lowerBits == 0x07) // application & dynamic label
				{
					return WidgetByte(10).ValueAsInt < 0x04 ? WidgetByte(10).ValueAsInt : 0x00;
				}
				if (lowerBits == 0x05) // dynamic label only
				{
					return WidgetByte(10).ValueAsInt < 0x40 ? WidgetByte(10).ValueAsInt : 0x00;
				}
				return WidgetByte(10).ValueAsInt; // static label and dynamic label disabled
			}
			set
			{
				WidgetByte(10).ValueAsInt = value;
				if (DynamicFunctionSelected)
				{
					WidgetBaseData.DoNotFireNotifyPropertyChanged = true;
					StatusDisplayType = 10;
					WidgetBaseData.DoNotFireNotifyPropertyChanged = false;
				}
			}
		}

		public Boolean TwoSpeedEditable
		{
			get { return IsTwoSpeed || IsThreeSpeed; }
		}
		public Boolean ThreeSpeedEditable
		{
			get { return IsThreeSpeed; }
		}
		/// <summary>
		/// Both thresholds at zero means one speed. Equal non-zero thresholds mean two speeds, and
		/// different thresholds with the first above zero mean three.
		/// </summary>
		public Boolean IsOneSpeed
		{
			get { return LowMedThreshold == MedHighThreshold && LowMedThreshold == 0; }// means Medium speed does not exist
			set
			{
				// Setting false does nothing. Setting true writes both bytes directly, skipping
				// the threshold setters, and notifies only this property's name.
				if (value)
				{
					WidgetByte(7).ValueAsInt = 0;
					WidgetByte(8).ValueAsInt = 0;
					NotifyPropertyChanged("IsOneSpeed");
				}
			}
		}
		public Boolean IsTwoSpeed
		{
			get { return LowMedThreshold == MedHighThreshold && LowMedThreshold != 0; }// means Medium speed does not exist
			set
			{
				if (value)
				{
					// Putting 127 in both bytes makes the thresholds equal and non-zero, which
					// IsTwoSpeed then reads as true.
					WidgetByte(8).ValueAsInt = WidgetByte(7).ValueAsInt = 127;
					NotifyPropertyChanged("IsTwoSpeed");
				}
			}
		}
		public Boolean IsThreeSpeed
		{
			get { return LowMedThreshold != MedHighThreshold && LowMedThreshold > 0; }
			set
			{
				if (value)
				{
					// 84 and 170 differ and the first is above zero, so IsThreeSpeed reads as
					// true.
					WidgetByte(7).ValueAsInt = 85 - 1;
					WidgetByte(8).ValueAsInt = 171 - 1;
					NotifyPropertyChanged("IsThreeSpeed");
				}
			}
		}

		public override HashSet<Int32> GetUsedStaticText()
		{
			var set = base.GetUsedStaticText();
            // The status and label indexes count only under these display types, while the three
            // speed texts always count.
            if (StatusDisplayType == 5)
			{
				set.Add(StatusValueIndex);
			}
            if (LabelDisplayType == 3)
			{
				set.Add(LabelValueIndex);
			}
			set.Add(LowStatusTextIndex);
			set.Add(MedStatusTextIndex);
			set.Add(HighStatusTextIndex);
			return set;
		}

		public override void SetToDefault()
		{
			base.SetToDefault();
			LowMedThreshold = 85 - 1;
			MedHighThreshold = 171 - 1;
            LabelDisplayType = 0;
            StatusDisplayType = 5;
			StatusIconOnIndex = 134;
			StatusIconOffIndex = 134;
		    LabelValueIndex = 0;
		    // Runs after the index assignment, so byte 9 ends up holding whatever
		    // GetStaticTextIndex returns for this text.
		    LabelValueText = "";
			StatusValueText = "Off"; 
			LowStatusText = "Low";
			MedStatusText = "Medium";
			HighStatusText = "High";
		}

	    public override void SetForcedValues()
	    {
	        base.SetForcedValues();
	        // Applied after the base forced values, so status display type 5 overrides anything
	        // the base sets.
	        StatusDisplayType = 5;
	    }

        public override String GetHelpContextId()
        {
            return ParentWidget.Unit.CatalogNumber == "R5045ED" ? SyvenexHelpContextIds.MultilevelWidget : EDLTHelpContextIds.MultilevelWidget;
        }
    }
}
