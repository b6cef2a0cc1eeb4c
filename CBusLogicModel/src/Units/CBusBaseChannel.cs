/*
 * Describes one channel of a unit as plain string properties. Each property carries the NWLoad
 * marker, which selects properties that are filled from the network by property name. The values
 * are kept as raw strings, and no parsing, validation or conversion happens in this class.
 */
using CBusLogicModel.Utilities;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.CustomAttributes;

namespace CBusLogicModel.Units
{
    public class CBusBaseChannel : CBusBaseObject
    {
        #region Network Related Parameters
        /// <summary>
        /// The property name itself serves as the parameter name wherever NWLoad properties are
        /// filled by name.
        /// </summary>
        [NWLoad]
        public string ChannelNumber { get; set; }
        [NWLoad]
        public string ChannelMode { get; set; }
        [NWLoad]
        public string ControlMode { get; set; }
        [NWLoad]
        public string Current { get; set; }
        [NWLoad]
        public string ErrorState { get; set; }
        [NWLoad]
        public string Groups { get; set; }
        [NWLoad]
        public string Level { get; set; }
        [NWLoad]
        public string Load { get; set; }
        [NWLoad]
        public string Logic { get; set; }
        [NWLoad]
        public string Name { get; set; }
        [NWLoad]
        public string Power { get; set; }
        #endregion
    }
}
