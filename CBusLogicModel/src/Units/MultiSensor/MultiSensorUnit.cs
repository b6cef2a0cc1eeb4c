/*
 * A unit type that adds nothing to CBusBaseGOC2. Its public constructor forwards every argument to
 * the protected base constructor, with unitCaption defaulting to null.
 */
using RemObjects.Hydra;

using CBusLogicModel.CBusObjects;
using CBusLogicModel.CustomAttributes;
using CBusLogicModel.Interface;
using CBusLogicModel.Utilities;
using CBusLogicModel.ProgramableProperties;


namespace CBusLogicModel.Units.MultiSensor
{
    public class MultiSensorUnit : CBusBaseGOC2
    {
        public MultiSensorUnit(string projectName, string networkAddress, string unitAddress, string unitID, bool databaseUnit, ICBusNetwork network, string unitCaption = null)
                : base(projectName, networkAddress, unitAddress, unitID, databaseUnit, network, unitCaption)
        {
        }
    }
}
