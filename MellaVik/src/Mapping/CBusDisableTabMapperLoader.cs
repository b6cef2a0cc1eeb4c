/**
 * @file CBusDisableTabMapperLoader.cs
 * @brief Data loading control for Network Address between Model and View Model
 */

namespace MellaVik.Mapping
{
    using HydraCommon;
    using MVVMBase.DictionaryViewModel;
    using MellaVik.ViewModel.CBusDisableTab;
    using MVVMBase.SharedControl;
    using CBusLogicModel.CBusObjects;

    /// <summary>Data loading control for Network Address between Model and View Model
    /// </summary>
    public class CBusDisableTabMapperLoader : DataMapper
    {
        /// <summary>Creates the Mapper</summary>
        /// <param name="key">Base key for this mapper's data</param>
        /// <param name="conf">Unit configuration</param>
        public CBusDisableTabMapperLoader(string key, PelreNexConf conf) : base(key, conf)
        {
        }

        /// <summary>Loads data from Model to instantiate the Dictionary entry's object if none present or use current object, then update dictionary entry state
        /// </summary>
        public override void FromModel()
        {
            // Reuses an existing view model so bindings already attached to it stay valid; a new
            // one is only built on first load.
            CBusDisableTabVM cBusDisableTabVM = Dict.ContainsKey(VMKey) ? (CBusDisableTabVM)Dict[VMKey] : new CBusDisableTabVM(this.Conf, this.Unit);

            // The Delphi host entry is looked up directly, so it must exist in the dictionary
            // before this loader runs; a wrong type yields null here.
            cBusDisableTabVM.NetworkVarVM.DelphiInterface = Dict[PelreNexGlobalName.GetInstance().DelphiHost] as HydraCommon.ICBusNetworkGlobalDelphiFunctions;
            
            // Application address 203 is looked up with the second argument true, and the result
            // is what the network variable view model works against.
            cBusDisableTabVM.NetworkVarVM.CurrentCBusApplication = Unit.Network.GetApplicationByAddress(PelreNexConst.GetInstance().EnableControlAddrInt, true);
            // Runs after the interface and application are set, since Model2VM may rely on both.
            cBusDisableTabVM.Model2VM();

            Dict[VMKey] = cBusDisableTabVM;
        }

        /// <summary>Saves data from Dictionary entry's object into the Model
        /// </summary>
        public override void ToModel()
        {
            // Saving with no loaded view model is a silent no-op here, unlike the fade times and
            // DMX loaders which throw.
            if (!Dict.ContainsKey(VMKey)) return;

            CBusDisableTabVM cBusDisableTabVM = Dict[VMKey] as CBusDisableTabVM;

            if (cBusDisableTabVM == null) return;

            cBusDisableTabVM.VM2Model();
        }
    }
}
