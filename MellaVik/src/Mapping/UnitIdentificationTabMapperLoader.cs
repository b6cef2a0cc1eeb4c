/*
 * Loads the Unit Identification view model and passes its primary-application changes to the
 * channels and scenes view models in the shared Dict. While LoadingData is true, changes are
 * ignored. Otherwise the handler may ask whether to create missing groups, then applies the change
 * to the channels view model with StopEvent set and afterwards to the scenes view model. ToModel
 * writes back only when a view model of this type is stored.
 */
using CBusLogicModel.Units.ArcDimmer;
using MellaVik.ViewModel.ChannelsTab;
using MellaVik.ViewModel.ScenesTab;
using MellaVik.ViewModel.UnitIdentificationTab;
using MVVMBase;
using WPFCommonControls;

namespace MellaVik.Mapping
{
    /// <summary>Data Mapper for the Unit Identification tab; passes primary-application changes on to
    /// the channels and scenes tabs.
    /// </summary>
    public class UnitIdentificationTabMapperLoader : DataMapper
    {
        public UnitIdentificationTabMapperLoader(string key, PelreNexConf conf) : base(key, conf)
        {
        }

        public override void FromModel()
        {
            // isNew decides both whether to build the view model and whether to subscribe below.
            bool isNew = !Dict.ContainsKey(VMKey);
            UnitIdentificationTabVM unitIDVM = isNew
                ? new UnitIdentificationTabVM(Conf, Unit, Dict[PelreNexGlobalName.GetInstance().DelphiHost] as HydraCommon.ICBusNetworkGlobalDelphiFunctions)
                : (UnitIdentificationTabVM)Dict[VMKey];

            unitIDVM.Model2VM();

            // Subscribed once, when the view model is created, so reloads do not pile up handlers.
            if (isNew)
            {
                unitIDVM.PrimAppChangeHandler += PrimAppChangeHandler;
            }
            Dict[VMKey] = unitIDVM;
        }

        private void PrimAppChangeHandler(object sender, PropertyChangedEventArgsWithValue<PrimAppInfo> e)
        {
            // Changes raised while LoadingData is true come from loading the model, so they
            // trigger no prompt or relay.
            if (Dict == null || (bool)Dict[PelreNexGlobalName.GetInstance().LoadingData]) return;

            ChannelsTabVM channelVM = Dict.ContainsKey(PelreNexGlobalName.GetInstance().ChannelsTab)
                ? Dict[PelreNexGlobalName.GetInstance().ChannelsTab] as ChannelsTabVM : null;
            if (channelVM == null) return;

            // If needed create all the C-Bus objects for the selected application
            if (channelVM.NeedCreateCBusObj(e))
            {
                // The prompt names the new application by its TagName.
                var message = "Some groups do not exists on application '" + e.NewValue.App.TagName + "'.\nDo you want to create the missing groups";
                var controller = Dict[PelreNexGlobalName.GetInstance().Controller] as ArcDimmerUnitController;
                // The dialog is owned by the window handle of the controller stored in Dict.
                var result = ConfirmDialog.Show(1044, message, controller.DelphiWindHandler);
                // Only a Yes sets AutoCreate; any other answer sets it to false.
                e.NewValue.AutoCreate = result == System.Windows.MessageBoxResult.Yes;
            }

            // StopEvent keeps the group changes this causes from asking the scenes confirmation.
            channelVM.StopEvent = true;
            // The channels view model gets the change before the scenes view model; the scenes one
            // is told without the sender.
            channelVM.AcceptPropertyChange(sender, e);
            channelVM.StopEvent = false;

            ScenesTabVM scenesVM = Dict.ContainsKey(PelreNexGlobalName.GetInstance().ScenesTab)
                ? Dict[PelreNexGlobalName.GetInstance().ScenesTab] as ScenesTabVM : null;
            if (scenesVM != null)
            {
                scenesVM.AcceptPropertyChange(e);
            }
        }

        public override void ToModel()
        {
            if (!Dict.ContainsKey(VMKey)) return;
            var unitIDVM = Dict[VMKey] as UnitIdentificationTabVM;
            if (unitIDVM == null) return;
            // Writes the tab's values back to the unit.
            unitIDVM.VM2Model();
        }
    }
}
