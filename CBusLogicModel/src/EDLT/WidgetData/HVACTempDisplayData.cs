/*
 * Holds the settings of an HVAC temperature display widget, with each property reading or writing
 * one numbered widget byte. Byte 1 stores an air-conditioning group address, which is checked
 * against the network's groups on every read. Byte 6 stores a static-text index that
 * LabelValueText converts to and from a label name. GetUsedStaticText reports that index, and
 * SetToDefault gives every field a starting value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CBusLogicModel.EDLT.WidgetData.WidgetDataInterfaces;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Utilities;
using System.ComponentModel;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

namespace CBusLogicModel.EDLT.WidgetData
{
	public class HVACTempDisplayData : WidgetBaseData
	{
		public HVACTempDisplayData(EDLTWidget cBusEDLTWidget, String widgetPrefix, BindingList<PPAttribute> attributes)
			: base(cBusEDLTWidget, widgetPrefix, attributes)
		{
		}

		public BindingList<CBusGroup> ZoneGroups
		{
			// Lists the groups of the network's air-conditioning application, which are the
			// choices for ZoneGroup.
			get { return ParentWidget.Unit.Network.GetApplicationByAddress(CBusApplicationConstants.AirConditioning).Groups; }
		}

		public Boolean IsGroupEditable
		{
			// Reading this runs the ZoneGroup getter, so it can also rewrite byte 1 to 0xFF when
			// the stored group no longer exists.
			get { return ZoneGroup != 0xFF; }
		}

		public Int32 ZoneGroup
		{
			get
			{
				// Byte 1 is looked up in the air-conditioning application rather than returned
				// raw, so a group that has gone from the network is caught here.
				var group = ParentWidget.Unit.Network.GetApplicationByAddress(CBusApplicationConstants.AirConditioning).GetGroupByAddress(WidgetByte(1).ValueAsInt);
				if (@group == null)
				{
					// Writes the 0xFF marker back into byte 1 through the setter, which raises
					// ZoneGroup's change notification if the byte held another value.
					ZoneGroup = 0xFF;
					return 0xFF;
				}
				return group.AddressAsInt;
			}
			set
			{
				if (WidgetByte(1).ValueAsInt != value)
				{
					WidgetByte(1).ValueAsInt = value;
					NotifyPropertyChanged("ZoneGroup");
				}
			}
		}

		public Int32 Zone
		{
			get { return WidgetByte(2).ValueAsInt; }
			set { WidgetByte(2).ValueAsInt = value; }
		}

		public Int32 Precision
		{
			get { return WidgetByte(3).ValueAsInt; }
			set
			{
				if (WidgetByte(3).ValueAsInt != value)
				{
					WidgetByte(3).ValueAsInt = value;
				}
			}
		}
        
		
		public Int32 DisplayUnits
		{
			get { return WidgetByte(4).ValueAsInt; }
			set { WidgetByte(4).ValueAsInt = value;}
		}

		public Int32 BigIconIndex
		{
			get { return WidgetByte(5).ValueAsInt; }
			set { WidgetByte(5).ValueAsInt = value; }
		}

        public Int32 FunctionStatusText
        {
            get { return WidgetByte(6).ValueAsInt; }
            set { WidgetByte(6).ValueAsInt = value; }
        }

        public virtual String LabelValueText
		{
            get
            {
                // Indexes outside 0 to 63 give an empty label instead of indexing StaticLabels.
                if (FunctionStatusText < 0 || FunctionStatusText > 63)
                {
                    return "";
                }
                return ParentWidget.Unit.StaticLabels[FunctionStatusText].Name;
            }
            set
            {
                // Null is ignored; any other text is turned into a static-text index and stored in
                // byte 6.
                if (value != null)
                    FunctionStatusText = ParentWidget.Unit.GetStaticTextIndex(value);
            }
		}

        public BindingList<DataStore> SelectableLabelVariants
        {
            get { return ParentWidget.Unit.StaticTextSuggest; }
        }

        public Boolean SelectableStatusText
        {
            get { return true; }
        }

        public override HashSet<Int32> GetUsedStaticText()
        {
            var tmp = base.GetUsedStaticText();
            // Added whatever the display settings are.
            tmp.Add(FunctionStatusText);
            return tmp;
        }

        public override void SetToDefault()
        {
            base.SetToDefault();
            ZoneGroup = 0xFF;
            Zone = 0;
            Precision = 0;
            BigIconIndex = 135;
            DisplayUnits = 0;
            // Goes through the text setter, so byte 6 ends up holding that label's index.
            LabelValueText = "Temperature";
        }

        public override String GetHelpContextId()
        {
            return ParentWidget.Unit.CatalogNumber == "R5045ED" ? SyvenexHelpContextIds.HvacTemperatureDisplayWidget : EDLTHelpContextIds.HvacTemperatureDisplayWidget;
        }
    }
}
