using System.Linq;


using CBusLogicModel;
using CBusLogicModel.Units;
using HydraCommon;
using MellaVik.Mapping;


namespace MellaVik.ViewModel
{
    /// <summary>
    /// Defines extension methods on unit models,
    /// keeping the model apart from the view models.
    /// </summary>
    internal static class PPListExtensionMethods
    {
        /// <summary>
        /// Gets the primary application of the unit, will create new if required.
        /// </summary>
        public static CBusApplication GetPrimaryApp(this CBusBaseModel unit,
            ICBusNetworkGlobalDelphiFunctions delphiInterface = null, bool create = true)
        {
            if (unit == null || unit.Network == null || unit.PPAttributes == null)
            {
                return null;
            }

            // Default used when the unit has no readable Application attribute.
            int mode = 56;

            PPListHelpUtility.GetSingleHexIntValue(unit.PPAttributes, "Application", ref mode);

            if (unit.Network.Applications.All(x => (x.AddressAsInt != mode)))
            {
                // 255 is never created; the lookup below then returns whatever the network holds
                // for it, possibly nothing.
                if (create && mode != 255)
                {
                    CreateNewApp(unit, delphiInterface, mode);
                }
            }

            return unit.Network.GetApplicationByAddress(mode, false);
        }

        /// <summary>
        /// Work around when no application created yet, create it first.
        /// Waits until the application appears or the maximum delay passes.
        /// </summary>
        public static void CreateNewApp(this CBusBaseModel unit,
            ICBusNetworkGlobalDelphiFunctions delphiInterface, int appAddr)
        {
            if (unit == null || unit.Network == null || delphiInterface == null)
            {
                return;
            }

            // The application is added by address string on the unit's project and network.
            bool result = delphiInterface.AddCBusAppNoGUI(unit.Network.ProjectName, unit.Network.Address, appAddr.ToString());

            System.Diagnostics.Stopwatch st = new System.Diagnostics.Stopwatch();
            st.Start();
            // Polls every 300 ms until the new application appears, the add call failed, or
            // MaxDelayCreatePrjObj milliseconds pass; it returns quietly on timeout.
            while (result && unit.Network.Applications.All(x => (x.AddressAsInt != appAddr)) 
                && st.ElapsedMilliseconds < PelreNexConst.GetInstance().MaxDelayCreatePrjObj)
            {
                System.Threading.Thread.Sleep(300);
            }
            st.Stop();
        }
    }

}
