/*
 * Holds a base unit and a list of named logic attributes. GetLogicAttribute returns the first
 * attribute whose Name exactly matches the given string, or null when none does.
 */
using System.ComponentModel;
using System.Linq;
using CBusLogicModel.CustomAttributes;
using CBusLogicModel.Units;
using CBusLogicModel.Units.EDLT;

namespace CBusLogicModel
{
    public class CBusUnitLogic
    {
        protected CBusBaseUnit Unit;

        protected BindingList<LogicAttribute> LogicAttributes { get; set; }

        public CBusUnitLogic(CBusBaseUnit _unit)
        {
            LogicAttributes = new BindingList<LogicAttribute>();
            Unit = _unit;
        }

        public LogicAttribute GetLogicAttribute(string strName)
        {
            return LogicAttributes.FirstOrDefault(logicAttribute => logicAttribute.Name == strName);
        }
    }
}
