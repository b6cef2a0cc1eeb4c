/*
 * Widget data for a blank widget: it adds no settings beyond the base widget data and only
 * supplies its own help context.
 */
using System.ComponentModel;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

namespace CBusLogicModel.EDLT.WidgetData
{
    /// <summary>
    /// Blank
    /// </summary>
    public class BlankData : WidgetBaseData
    {
        public BlankData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes)
            : base(cBusEDLTWidget, widgetPrefix, attributes) { }

        /// <summary>
        /// Help lookups for this widget go to the blank-widget topic.
        /// </summary>
        public override string GetHelpContextId()
        {
            return EDLTHelpContextIds.BlankWidget;
        }
    }
}
