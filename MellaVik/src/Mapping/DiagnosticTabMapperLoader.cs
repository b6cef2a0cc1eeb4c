/**
 * @file DiagnosticTabMapperLoader.cs
 * @brief The Mapper & Loader for the Model & ViewModel of the Diagnostic channels tab
 */

namespace MellaVik.Mapping
{
    using MVVMBase.DictionaryViewModel;
    using MellaVik.ViewModel.DiagnosticTab;

    /// <summary>Data Mapper for the Diagnostic tab
    /// </summary>
    public class DiagnosticTabMapperLoader : DataMapper
    {
        /// <summary>Creates the Mapper</summary>
        /// <param name="key">Base key for this mapper's data</param>
        /// <param name="conf">Unit configuration</param>
        public DiagnosticTabMapperLoader(string key, PelreNexConf conf) : base(key, conf)
        {
        }

        /// <summary>Loads data from Model to instantiate the Dictionary entry's object if none present or use current object, then update dictionary entry state
        /// </summary>
        public override void FromModel()
        {                        
            // create or get View model
            DiagnosticTabVM diagnosticTabVM = Dict.ContainsKey(VMKey) ? (DiagnosticTabVM)Dict[VMKey] : new DiagnosticTabVM((CBusLogicModel.Units.ArcDimmer.ArcDimmerUnitController)Dict[PelreNexGlobalName.GetInstance().Controller], this.Unit, this.Conf);
            
            // The controller is cast directly; only a new view model needs it, a reused one skips
            // the lookup.
            diagnosticTabVM.Model2VM();

            Dict[VMKey] = diagnosticTabVM;            
        }

        /// <summary>Saves data from Dictionary entry's object into the Model
        /// </summary>
        public override void ToModel()
        {
                        
            // Do nothing since diagnostic is readonly
        }
    }
}
