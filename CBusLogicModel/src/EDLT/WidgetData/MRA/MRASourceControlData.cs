/*
 * Adds a static-text label in byte 7 to the MRA base data for a source control widget. It keeps
 * the on and off icons equal and supplies the widget's defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData.MRA;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

namespace CBusLogicModel.EDLT.WidgetData.MRA
{
	public class MRASourceControlData : MRAData
	{
		public MRASourceControlData(EDLTWidget cBusEDLTWidget, String widgetPrefix, BindingList<PPAttribute> attributes)
			: base(cBusEDLTWidget, widgetPrefix, attributes)
		{
		}

		public Int32 LabelValueIndex
		{
			get { return WidgetByte(7).ValueAsInt; }
			set { WidgetByte(7).ValueAsInt = value; }
		}
		public virtual String LabelValueText
		{
			get
			{
			    // Indexes outside 0 to 63, including the default 0xFF, read as an empty label.
			    if (LabelValueIndex < 0 || LabelValueIndex > 63)
			    {
			        return "";
			    }
                return ParentWidget.Unit.StaticLabels[LabelValueIndex].Name;
			}
			set { if (value != null) LabelValueIndex = ParentWidget.Unit.GetStaticTextIndex(value); }
		}

		#region Overrides of MRAData

		public override HashSet<Int32> GetUsedStaticText()
		{
			var tmp = base.GetUsedStaticText();
			// Added even when it holds 0xFF.
			tmp.Add(LabelValueIndex);
			return tmp;
		}

        public override Int32 BigIconOnIndex
        {
            get { return base.BigIconOnIndex; }
            // Writes the same value to the off icon, so both icon bytes stay equal when set
            // through this property.
            set { BigIconOffIndex = value; base.BigIconOnIndex = value; }
        }

		public override void SetToDefault()
		{
			base.SetToDefault();
			FunctionVariant = 0;
			LabelValueIndex = 0xFF;
            // Goes through the override above, so bytes 2 and 3 both become 138.
            BigIconOnIndex = 138;
		}

        public override String GetHelpContextId()
        {
            return ParentWidget.Unit.CatalogNumber == "R5045ED" ? SyvenexHelpContextIds.MraSourceWidget : EDLTHelpContextIds.MraSourceWidget;
        }

		#endregion
	}
}
