/**
 * @file CBusFadeTimesTabMapperLoader.cs
 * @brief The Mapper & Loader for the Model & ViewModel of the FadeTimes tab
 */

 
namespace MellaVik.Mapping
{
    using MVVMBase.DictionaryViewModel;
    using MellaVik.ViewModel.FadeTimesTab;
    using CBusLogicModel.CBusObjects;
    using CBusLogicModel.Units;
    using CBusLogicModel.Units.ArcDimmer;


    /// <summary>Data Mapper for the FadeTimes tab  
    /// </summary>
    public class CBusFadeTimesTabMapperLoader : DataMapper
    {
        /// <summary>Creates the Mapper</summary>
        /// <param name="key">Base key for this mapper's data</param>
        /// <param name="conf">Unit configuration</param>
        public CBusFadeTimesTabMapperLoader(string key, PelreNexConf conf) : base(key, conf)
        {
        }

        /// <summary>Loads data from Model to instantiate the Dictionary entry's object if none present or use current object, then update dictionary entry state
        /// </summary>
        public override void FromModel()
        {
            // create or get View model
            CBusFadeTimesTabVM cBusFadeTimesTabVM = Dict.ContainsKey(VMKey) ? (CBusFadeTimesTabVM)Dict[VMKey] : new CBusFadeTimesTabVM(this.Conf, this.Unit);

            // Model2VM runs before the window handle is assigned, so loading must not need
            // DelphiWndHandler.
            cBusFadeTimesTabVM.Model2VM();

            // Direct indexing and a hard cast: a missing controller entry or another type throws
            // rather than leaving the handle unset.
            cBusFadeTimesTabVM.DelphiWndHandler = ((ArcDimmerUnitController)(Dict[PelreNexGlobalName.GetInstance().Controller])).DelphiWindHandler;

            Dict[VMKey] = cBusFadeTimesTabVM;
        }

        /// <summary>Saves data from Dictionary entry's object into the Model
        /// </summary>
        public override void ToModel()
        {
            // Saving before the tab was ever loaded is treated as an error and throws.
            if (!Dict.ContainsKey(VMKey)) throw new System.IO.InvalidDataException("Cannot save C-Bus FadeTimes data!!");

            // Get desired Model Set we are mapping to
            CBusFadeTimesTabVM cBusFadeTimesTabVM = Dict[VMKey] as CBusFadeTimesTabVM;

            // An entry of another type is skipped without saving.
            if (cBusFadeTimesTabVM == null) return;

            cBusFadeTimesTabVM.VM2Model();
        }
    }
}
