/*
 * Adds a derived logic attribute, QuickStatusGroupEnabled, to an EDLT unit; its value comes from
 * the unit's QuickStatusMode programmable property.
 */
using System.Collections.Generic;
using CBusLogicModel.Units.EDLT;

namespace CBusLogicModel.EDLT
{
    class EDLTUnitLogic : CBusUnitLogic
    {

        public EDLTUnitLogic(EDLTUnit _unit) : base(_unit)
        {
            LogicAttributes.Add(new LogicAttribute("QuickStatusGroupEnabled", new List<PPAttribute> { Unit.GetPPAttribute("QuickStatusMode") },
                new GetValueFunction(GetQuickStatusGroupEnabled)
                ));
        }

        /// <summary>
        /// Returns true only when QuickStatusMode exists and its integer value is above zero. A
        /// missing property gives false.
        /// </summary>
        public bool GetQuickStatusGroupEnabled()
        {
            return Unit.GetPPAttribute("QuickStatusMode") != null &&
                   Unit.GetPPAttribute("QuickStatusMode").ValueAsInt > 0;
        }
        

    }
}
