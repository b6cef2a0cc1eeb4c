/*
 * FromModel reuses the view model stored under VMKey, or builds one with the Delphi host taken
 * from the shared Dict. It then copies group names from the channels tab view model, runs Model2VM
 * and stores the result. ToModel only runs VM2Model when a Special Scenes view model is stored.
 * Names appear only if the channels tab is already in Dict; otherwise GroupNameMap keeps what it
 * held.
 */
using MellaVik.ViewModel.ChannelsTab;
using MellaVik.ViewModel.SpecialScenesTab;

namespace MellaVik.Mapping
{
    /// <summary>Data Mapper for the Special Scenes tab; channel group names come from the channels tab.
    /// </summary>
    public class SpecialScenesTabMapperLoader : DataMapper
    {
        public SpecialScenesTabMapperLoader(string key, PelreNexConf conf) : base(key, conf)
        {
        }

        public override void FromModel()
        {
            // Without a unit or network nothing is stored, so a later ToModel returns early.
            if (Unit == null || Unit.Network == null) return;

            SpecialScenesTabVM specialsVM = Dict.ContainsKey(VMKey)
                ? (SpecialScenesTabVM)Dict[VMKey]
                : new SpecialScenesTabVM(Conf, Unit, Dict[PelreNexGlobalName.GetInstance().DelphiHost] as HydraCommon.ICBusNetworkGlobalDelphiFunctions);

            // GroupNameMap is keyed by channel number from 1, so channels[0] is stored under key 1.
            var channelsVM = Dict.ContainsKey(PelreNexGlobalName.GetInstance().ChannelsTab)
                ? Dict[PelreNexGlobalName.GetInstance().ChannelsTab] as ChannelsTabVM : null;
            if (channelsVM != null)
            {
                var channels = channelsVM.ChannelColl;
                for (int i = 1; i <= channels.Count; i++)
                {
                    ChannelOutPutRow channel = channels[i - 1];
                    // A channel with no selected group leaves its earlier map entry, if any, in
                    // place.
                    if (channel != null && channel.CBusGroupColl != null && channel.CBusGroupColl.ItemSelected != null)
                    {
                        specialsVM.GroupNameMap[i] = channel.CBusGroupColl.ItemSelected.Name;
                    }
                }
            }

            specialsVM.Model2VM();
            // Storing the view model, even a reused one, registers a newly built one for ToModel
            // and the other tabs.
            Dict[VMKey] = specialsVM;
        }

        public override void ToModel()
        {
            if (!Dict.ContainsKey(VMKey)) return;
            var specialsVM = Dict[VMKey] as SpecialScenesTabVM;
            if (specialsVM == null) return;
            specialsVM.VM2Model();
        }
    }
}
