using MellaVik.ViewModel.StatusTab;

namespace MellaVik.Mapping
{
    /// <summary>Data Mapper for the Status tab, which is read only.
    /// </summary>
    public class StatusTabMapperLoader : DataMapper
    {
        public StatusTabMapperLoader(string key, PelreNexConf conf) : base(key, conf)
        {
        }

        public override void FromModel()
        {
            StatusTabVM tabVM = Dict.ContainsKey(VMKey) ? (StatusTabVM)Dict[VMKey] : new StatusTabVM(Conf, Unit);
            tabVM.Model2VM();
            Dict[VMKey] = tabVM;
        }

        public override void ToModel()
        {
            // The tab has no ToModel because the data is not modified.
        }
    }
}
