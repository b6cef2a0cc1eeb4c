/**
 * @file LogicTabMapperLoader.cs
 * @brief The Mapper & Loader for the Model & ViewModel of the Logic channels tab
 */

namespace MellaVik.Mapping
{
    using System.Collections.Generic;
    using MVVMBase.DictionaryViewModel;
    using MellaVik.ViewModel.LogicTab;
    using CBusLogicModel.CBusObjects;
    using MVVMBase.Mapping;

    /// <summary>Data Mapper for the Logic tab
    /// </summary>
    public class LogicTabMapperLoader : DataMapper
    {
        /// <summary>Creates the Mapper</summary>
        /// <param name="key">Base key for this mapper's data</param>
        /// <param name="conf">Unit configuration</param>
        public LogicTabMapperLoader(string key, PelreNexConf conf) : base(key, conf)
        {
        }

        /// <summary>Loads data from Model to instantiate the Dictionary entry's object if none present or use current object, then update dictionary entry state
        /// </summary>
        public override void FromModel()
        {
            // With no unit there is nothing to load and no view model is stored under this key.
            if (Unit == null) return;

            // create or get View model
            LogicTabVM logicTabVM = Dict.ContainsKey(VMKey) ? (LogicTabVM)Dict[VMKey] : new LogicTabVM(this.Conf, this.Unit, Dict[PelreNexGlobalName.GetInstance().DelphiHost] as HydraCommon.ICBusNetworkGlobalDelphiFunctions);
            
            // The view model is built with the Delphi host passed in; a missing key makes the
            // indexer throw.
            logicTabVM.Model2VM();

            // The handler is added only when the view model is first stored, so a reused view
            // model rebroadcasts each change once.
            if (!Dict.ContainsKey(VMKey))
            logicTabVM.ChannelGroupChangedHandler += (sender, arg) =>
            {
                // Passes true to BroadcastPropertyChange so other tabs learn of logic channel
                // group changes.
                Dict.BroadcastPropertyChange(sender, arg, true);
            };  // re-broadcast property change

            Dict[VMKey] = logicTabVM;
        }

        /// <summary>Saves data from Dictionary entry's object into the Model
        /// </summary>
        public override void ToModel()
        {                        
            // Indexes without a ContainsKey check, so saving before loading throws from the
            // dictionary lookup.
            LogicTabVM logicTabVM = Dict[VMKey] as LogicTabVM;

            if (logicTabVM == null) return;

            logicTabVM.VM2Model();
        }
    }
}
