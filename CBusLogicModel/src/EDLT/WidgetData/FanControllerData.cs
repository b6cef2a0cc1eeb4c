/*
 * Sets up a multi-level widget as a fan controller. It keeps the inherited byte layout and speed
 * handling and replaces only the defaults and the help topic.
 */
using System;
using System.ComponentModel;
using System.Windows;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;

namespace CBusLogicModel.EDLT.WidgetData
{
	public class FanControllerData : MultiLevelData
	{
		public FanControllerData(EDLTWidget cBusEDLTWidget, String widgetPrefix, BindingList<PPAttribute> attributes)
			: base(cBusEDLTWidget, widgetPrefix, attributes)
		{
        }

        public override void SetToDefault()
        {
            // The base defaults run first, so every assignment below overrides them. The
            // thresholds 84 and 170 differ and are above zero, so the fan starts as three-speed.
            base.SetToDefault();
            LowMedThreshold = 85 - 1;
            MedHighThreshold = 171 - 1;
            LabelDisplayType = 3;
            StatusDisplayType = 5;
            StatusIconOnIndex = 4;
            StatusIconOffIndex = 3;
            LabelValueIndex = 0;
            LabelValueText = "Fan";
            StatusValueText = "Off";
            LowStatusText = "Low";
            MedStatusText = "Medium";
            HighStatusText = "High";
        }

        public override String GetHelpContextId()
        {
            // Picks one of two help-context tables by the unit's catalog number.
            return ParentWidget.Unit.CatalogNumber == "R5045ED" ? SyvenexHelpContextIds.FanControlWidget : EDLTHelpContextIds.FanControlWidget;
        }
    }
}
