/**
 * @file DMXTabMapperLoader.cs
 * @brief The Mapper & Loader for the Model & ViewModel of the DMX configuration tab
 */

namespace MellaVik.Mapping
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;    
    using MVVMBase.DictionaryViewModel;
    using MellaVik.ViewModel.DMXTab;
    using CBusLogicModel.CBusObjects;
    using CBusLogicModel.Units.ArcDimmer;

    /// <summary>Data Mapper for the DMX tab
    /// </summary>
    public class DMXTabMapperLoader : DataMapper
    {
        /// <summary>Creates the Mapper</summary>
        /// <param name="key">Base key for this mapper's data</param>
        /// <param name="conf">Unit configuration</param>
        public DMXTabMapperLoader(string key, PelreNexConf conf)
            : base(key, conf)
        {
        }

        /// <summary>Loads data from Model to instantiate the Dictionary entry's object if none present or use current object, then update dictionary entry state
        /// </summary>
        public override void FromModel()
        {
            // Direct indexing, so a missing controller key throws; an entry of another type gives
            // a zero window handle instead.
            ArcDimmerUnitController arcDimmerUnitController = Dict[PelreNexGlobalName.GetInstance().Controller] as ArcDimmerUnitController;

            IntPtr mainWinHnd = (arcDimmerUnitController==null)?IntPtr.Zero: arcDimmerUnitController.DelphiWindHandler;

            // create or get View model
            DMXTabVM dmxTabVM = Dict.ContainsKey(VMKey) ? (DMXTabVM)Dict[VMKey]: new DMXTabVM(Conf, this.Unit as ArcDimmerUnit, Dict[PelreNexGlobalName.GetInstance().DelphiHost] as HydraCommon.ICBusNetworkGlobalDelphiFunctions, mainWinHnd);
                        
            // Get data and update model
            dmxTabVM.Model2VM();

            // update dictionary entry if error, replace if we created new 
            Dict[VMKey] = dmxTabVM;


        }
        

        /// <summary>Saves data from Dictionary entry's object into the Model
        /// </summary>
        public override void ToModel()
        {
            if (!Dict.ContainsKey(VMKey)) throw new System.IO.InvalidDataException("Cannot save DMX data!!");

            // Get desired Model Set we are mapping to
            DMXTabVM dmxTabVM = Dict[VMKey] as DMXTabVM;

            if (dmxTabVM == null) return;
            

            // finally update model
            dmxTabVM.VM2Model();
        }
    }
}
