/*
 * Wraps a time-and-date widget's record, exposing byte 1 as DisplayType and otherwise keeping the
 * base widget's defaults. Its help id comes from the Syvenex table for R5045ED units and from the
 * EDLT table for all other units.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CBusLogicModel.Units.EDLT;
using SharpCGateCommunicator;
using CBusLogicModel.Units.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;
using CBusLogicModel.Units.SystemMacros;
using SharpLogger;

namespace CBusLogicModel.EDLT.WidgetData
{
    public class TimeAndDateData : WidgetBaseData
    {
        public TimeAndDateData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes) 
            : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
        }
        
        public int DisplayType
        {
            get 
            {
                // Byte 1 is read and written whole, with no range check and no change notice.
                return WidgetByte(1).ValueAsInt;
            }
            set
            {
                WidgetByte(1).ValueAsInt = value;
            }

        }
        public override void SetToDefault()
        {
            // Adds nothing to the base defaults.
            base.SetToDefault();
        }

        public override string GetHelpContextId()
        {
            // Units with catalogue number R5045ED take their help topic from the Syvenex table.
            if (ParentWidget.Unit.CatalogNumber == "R5045ED")
            {
                return SyvenexHelpContextIds.TimeDateWidget;
            }
            return EDLTHelpContextIds.TimeDateWidget;
        }
    }
}
