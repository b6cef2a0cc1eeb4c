/*
 * Base model for units that adds status and identity parameters as string properties marked with
 * NWLoad. CBusBaseUnitController.UpdatePSyncData reflects over the unit's runtime type and finds
 * every public property carrying NWLoad, including inherited ones. It sets each one to the string
 * the unit's parameter lookup returns for that property's name. Each property name is therefore
 * also the parameter name requested from the network, and renaming one changes what is fetched.
 */
using System;

using CBusLogicModel.Utilities;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.CustomAttributes;

namespace CBusLogicModel.Units
{
    public class CBusBaseGOC2 : CBusBaseModel
    {
        /// <summary>
        /// Protected, so only subclasses such as ArcDimmerUnit and MultiSensorUnit create
        /// instances. All arguments pass unchanged to CBusBaseModel.
        /// </summary>
        protected CBusBaseGOC2(string projectName, string networkAddress, string unitAddress, string unitID, bool databaseUnit, ICBusNetwork network, string unitCaption) : base(projectName, networkAddress, unitAddress, unitID, databaseUnit, network, unitCaption)
        {
        }

        #region DCP Related Parameters
        /// <summary>
        /// The values are stored exactly as returned, so flags such as the ...Active ones stay
        /// strings rather than booleans.
        /// </summary>
        [NWLoad]
        public string SummaryFlags { get; set; }

        [NWLoad]
        public string DCPManufacturer { get; set; }

        [NWLoad]
        public string DCPType { get; set; }

        [NWLoad]
        public string DCPVersion { get; set; }

        [NWLoad]
        public string DCPBackupGenActive { get; set; }

        [NWLoad]
        public string DCPPanic1InputActive { get; set; }

        [NWLoad]
        public string DCPPanic2InputActive { get; set; }

        [NWLoad]
        public string DCPPanic3InputActive { get; set; }

        [NWLoad]
        public string DCPHalogenCleanupActive { get; set; }
        #endregion

        #region Network Related Parameters
        /// <summary>
        /// A derived class that adds its own NWLoad property is filled in the same way. Such a
        /// property must accept a string, because the reflection loop always assigns one.
        /// </summary>
        [NWLoad]
        public string Serial { get; set; }

        [NWLoad]
        public string ErrorFlags { get; set; }

        [NWLoad]
        public string RemoteOnActive { get; set; }

        [NWLoad]
        public string SlotGroups { get; set; }

        [NWLoad]
        public string ClockGenActive { get; set; }

        [NWLoad]
        public string GeneratingClock { get; set; }

        [NWLoad]
        public string Groups { get; set; }

        [NWLoad]
        public string BurdenActive { get; set; }

        [NWLoad]
        public string PartName { get; set; }

        [NWLoad]
        public string LearnActive { get; set; }

        [NWLoad]
        public string RemoteOffActive { get; set; }

        [NWLoad]
        public string LocalToggleActive { get; set; }

        [NWLoad]
        public string MainsPresent { get; set; }

        [NWLoad]
        public string Area { get; set; }

        [NWLoad]
        public string Version2 { get; set; }

        [NWLoad]
        public string UnitBlock { get; set; }

        #endregion
    }
}
