/*
 * Gives an unused widget slot its own type but behaves as BlankData, since it only passes its
 * constructor arguments to the base class.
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
    public class UnusedWidgetData : BlankData
    {
        public UnusedWidgetData(EDLTWidget cBusEDLTWidget, string widgetPrefix, BindingList<PPAttribute> attributes)
            : base(cBusEDLTWidget, widgetPrefix, attributes)
        {
        }
    }
}
