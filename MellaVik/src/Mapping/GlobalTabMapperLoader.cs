/*
 * Maps the global tab. FromModel reuses or creates the view model, copies in the window handler
 * from the controller held in Dict, refreshes it from the model and caches it under VMKey. ToModel
 * writes a cached view model back, or returns when none of that type is present.
 */
using MellaVik.BaseViewModels;
using MellaVik.ViewModel.GlobalTab;
using CBusLogicModel.Units.ArcDimmer;
using CBusLogicModel.Units;
using MVVMBase.DictionaryViewModel;

namespace MellaVik.Mapping
{
    public class GlobalTabMapperLoader : DataMapper
    {
        public GlobalTabMapperLoader(string key, PelreNexConf conf)
            : base(key, conf)
        {
        }

        public override void FromModel()
        {
            var vm = Dict.ContainsKey(VMKey)
                         ? ((CBusGlobalTabVM)Dict[VMKey])
                         : new CBusGlobalTabVM(Conf, Unit);
            // This runs on every load, so a reused view model also gets the controller's current
            // handler. The direct cast fails if that entry is of another type.
            vm.DelphiWndHandler = ((ArcDimmerUnitController)Dict[PelreNexGlobalName.GetInstance().Controller]).DelphiWindHandler;
            vm.Model2VM();
            Dict[VMKey] = vm;
        }

        public override void ToModel()
        {
            if (!Dict.ContainsKey(VMKey))
            {
                return;
            }
            var vm = Dict[VMKey] as CBusGlobalTabVM;
            if (vm == null)
            {
                return;
            }
            vm.VM2Model();
        }
    }
}
