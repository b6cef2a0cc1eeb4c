/*
 * Groups the inputs a key macro function needs, split by press phase into short press, short ramp,
 * long press and long ramp, each a list of MicroFunctions.InputValues. GETInputValues joins the
 * four lists in that order, and HasInputvalue searches the joined list.
 */
using System.Collections.Generic;
using System.Linq;

namespace CBusLogicModel.Units.EDLT.Utilities
{
    public class MacroFunction
    {

        /// <summary>
        /// These fields start as null, and the constructor stores the lists it is given as they
        /// are; a null list makes AddRange throw in GETInputValues.
        /// </summary>
        public List<MicroFunctions.InputValues> LongPress = null;
        public List<MicroFunctions.InputValues> LongRamp = null;
        public List<MicroFunctions.InputValues> ShortPress = null;
        public List<MicroFunctions.InputValues> ShortRamp = null;
        
        /// <summary>
        /// Not set by the constructor, so it stays 0 until assigned.
        /// </summary>
        public int MacroFunctionType
        {
            get;
            set;
        }

        public MacroFunction(List<MicroFunctions.InputValues> shortPress, List<MicroFunctions.InputValues> shortRamp, List<MicroFunctions.InputValues> longPress, List<MicroFunctions.InputValues> longRamp)
        {
            this.ShortPress = shortPress;
            this.ShortRamp = shortRamp;
            this.LongPress = longPress;
            this.LongRamp = longRamp;
        }

        public List<MicroFunctions.InputValues> GETInputValues()
        {
            List <MicroFunctions.InputValues> inputValues = new List<MicroFunctions.InputValues>();
            // Duplicates across phases are kept in the joined list.
            inputValues.AddRange(this.ShortPress);
            inputValues.AddRange(this.ShortRamp);
            inputValues.AddRange(this.LongPress);
            inputValues.AddRange(this.LongRamp);
            return inputValues;
        }

        public bool HasInputvalue(MicroFunctions.InputValues inputValue)
        {
            List<MicroFunctions.InputValues> inputValues = GETInputValues();
            // Builds the joined list on every call and returns true when any phase holds the
            // value.
            return inputValues.Any(popInputValues => popInputValues == inputValue);
        }
    }
}
