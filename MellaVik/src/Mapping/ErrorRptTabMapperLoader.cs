/*
 * Maps the error-reporting tab. FromModel reuses the view model cached under VMKey, or builds one
 * from Unit, Conf and the host object stored under the global host key, refreshes it from the
 * model and caches it. ToModel writes a cached view model back and does nothing when none exists.
 */
#region Using

using MellaVik.ViewModel.ErrorReportingTab;
using MVVMBase.DictionaryViewModel;
using HydraCommon;

#endregion Using

namespace MellaVik.Mapping
{
    public class ErrorRptTabMapperLoader : DataMapper
    {
        public ErrorRptTabMapperLoader(string key, PelreNexConf conf)
            : base(key, conf)
        {
        }

        public override void FromModel()
        {
            var vm = Dict.ContainsKey(VMKey) ? ((ErrorReportingTabVM)Dict[VMKey]) : new ErrorReportingTabVM(Unit, Conf, Dict[PelreNexGlobalName.GetInstance().DelphiHost] as ICBusNetworkGlobalDelphiFunctions);
            vm.Model2VM();
            Dict[VMKey] = vm;
        }

        public override void ToModel()
        {
            if (!Dict.ContainsKey(VMKey))
            {
                return;
            }
            // The as-cast yields null when the entry under VMKey is of another type, and that case
            // is skipped like a missing key.
            var vm = Dict[VMKey] as ErrorReportingTabVM;
            if (vm == null)
            {
                return;
            }
            vm.VM2Model();
        }
    }    
}
