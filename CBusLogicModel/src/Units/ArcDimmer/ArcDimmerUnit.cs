/*
 * A unit type built on CBusBaseGOC2 that adds one network command, clearing the unit's stored log.
 * The command returns whether sending it succeeded.
 */
using RemObjects.Hydra;

using CBusLogicModel.CustomAttributes;
using CBusLogicModel.Interface;
using CBusLogicModel.Utilities;
using CBusLogicModel.ProgramableProperties;



namespace CBusLogicModel.Units.ArcDimmer
{
    public class ArcDimmerUnit : CBusBaseGOC2
    {

        public ArcDimmerUnit(string projectName, string networkAddress, string unitAddress, string unitID, bool databaseUnit, ICBusNetwork network, string unitCaption = null)
                : base(projectName, networkAddress, unitAddress, unitID, databaseUnit, network, unitCaption)
        {
        }
        public bool ClearLogData()
        {
            // The address is the network address, then "/p/", then the unit address. For example,
            // network "254" and unit "12" give "254/p/12".
            string sendingAddress = _strNetworkAddress + "/p/" + StrUnitAddress;

            return CGateCommunicatorFactory.Do(sendingAddress, "ClearLog", 15000);
        }
    }
}
