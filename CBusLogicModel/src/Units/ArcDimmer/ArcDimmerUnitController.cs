/*
 * Controller for an ArcDimmerUnit that stores the UI, the unit and the network in the base
 * controller's properties and exposes log clearing to callers.
 */
using RemObjects.Hydra.CrossPlatform;
using HydraCommon;

using CBusLogicModel;
using CBusLogicModel.Interface;
using CBusLogicModel.Utilities;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CustomAttributes;


namespace CBusLogicModel.Units.ArcDimmer
{
    public class ArcDimmerUnitController : CBusBaseUnitController
    {
        public ArcDimmerUnitController(IUserInterface ui, ArcDimmerUnit unit, CBusNetwork network)
        {
            this.UI = ui;
            this.Unit = unit;
            this.Network = network;
        }
        /// <summary>
        /// The callback runs after the clear whatever its result, so it must not be null. Unit must
        /// hold an ArcDimmerUnit for the cast to succeed.
        /// </summary>
        public void ClearLogData(CallBack callback)
        {
            ((ArcDimmerUnit)Unit).ClearLogData();
            callback();
        }
    }
}
