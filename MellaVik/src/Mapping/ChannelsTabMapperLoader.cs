/**
 * @file ChannelsTabMapperLoader.cs
 * @brief The Mapper & Loader for the Model & ViewModel of the ProfileChannelGroup tab
 */

namespace MellaVik.Mapping
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Threading;
    using WPFCommonControls;
    using MVVMBase.DictionaryViewModel;
    using MellaVik.ViewModel.ChannelsTab;
    using MellaVik.ViewModel.SpecialScenesTab;
    using MellaVik.ViewModel.ScenesTab;
    using MellaVik.ViewModel.RecoveryTab;
    using CBusLogicModel.CBusObjects;
    using CBusLogicModel.Units.ArcDimmer;    

    /// <summary>Data Mapper for the Outputs tab
    /// </summary>
    public class ChannelsTabMapperLoader : DataMapper
    {
        /// <summary>Creates the Mapper</summary>
        /// <param name="key">Base key for this mapper's data</param>
        /// <param name="conf">Unit configuration</param>
        public ChannelsTabMapperLoader(string key, PelreNexConf conf) : base(key, conf)
        {

        }        

        /// <summary>Performs all operations for conversion from Model to View Model when this module receives notification.
        /// </summary>
        public override void FromModel()
        {
            // Without a unit or its network nothing is loaded and no entry is stored.
            if (Unit == null || Unit.Network == null) return;
           
            // create or get View model
            ChannelsTabVM channelsTabVM = Dict.ContainsKey(VMKey) ? (ChannelsTabVM)Dict[VMKey] : new ChannelsTabVM(this.Conf, this.Unit, Dict[PelreNexGlobalName.GetInstance().DelphiHost] as HydraCommon.ICBusNetworkGlobalDelphiFunctions);

            // just need handle, not the full fat form
            ArcDimmerUnitController arcDimmerUnitController = Dict.ContainsKey(PelreNexGlobalName.GetInstance().Controller) ? Dict[PelreNexGlobalName.GetInstance().Controller] as ArcDimmerUnitController : null;

            // The window handle is only set when a controller entry of the right type exists.
            if (arcDimmerUnitController != null)
            {
                channelsTabVM.MainWinHnd = arcDimmerUnitController.DelphiWindHandler;
            }

            // Get data and update model
            channelsTabVM.Model2VM();    //should do this first since it returns a new object so later linkages will not be broken

            // Handlers are attached after Model2VM because it replaces the row collection; rows
            // attached earlier would be lost. Removing first keeps one subscription per row on reload.
            foreach (ChannelOutPutRow row in channelsTabVM.ChannelColl)
            {             
                row.ChannelGroupSelectionChangedHandler -= OnChannelGroupSelectionChanged;
                row.ChannelGroupSelectionChangedHandler += OnChannelGroupSelectionChanged;
            }
            
            //register for ApplicationVM if it exists
            Dict.Register(PelreNexGlobalName.GetInstance().Applications, channelsTabVM);

            // update dictionary entry if error, replace if we created new 
            Dict[VMKey] = channelsTabVM;
        }

        /// <summary>Saves data from Dictionary entry's object into the Model
        /// </summary>
        public override void ToModel()
        {
            // Uses the fixed ChannelsTab key rather than VMKey, and indexes without a check, so a
            // missing entry throws.
            ChannelsTabVM channelsTabVM = (ChannelsTabVM)Dict[PelreNexGlobalName.GetInstance().ChannelsTab];

            if (channelsTabVM == null) return;

            channelsTabVM.VM2Model();

        }

        /// <summary>Propagate any changes to other tabs that rely on Outputs Channel configurations.
        /// 
        /// </summary>
        /// <param name="sender">Broadcasting ViewModel.</param>
        /// <param name="e">Event argument of change information.</param>
        private void OnChannelGroupSelectionChanged(object sender, MVVMBase.PropertyChangedEventArgsWithValue<OutputChannelGroupInfo> e)
        {
            // Fans a channel group change out to special scenes, scenes and recovery tabs in that
            // order.
            if (Dict == null) return;

            ChannelOutPutRow row = sender as ChannelOutPutRow;
            if (row == null) return;

            //1. Update SpecialScenesTabVM
            SpecialScenesTabVM specialScenesTabVM = Dict[PelreNexGlobalName.GetInstance().SpecialScenesTab] as SpecialScenesTabVM;
            if (specialScenesTabVM != null)
            {
                // Special scenes are updated even during data loading or when events are stopped,
                // before the early return below.
                specialScenesTabVM.AcceptPropertyChange(sender, e);
            }            

            // While loading, or when the parent stops events, scenes and recovery are not touched
            // and no confirmation is shown.
            if ((bool)Dict[PelreNexGlobalName.GetInstance().LoadingData] || row.ParentVM.StopEvent) return;

            //2. Update ScenesTabVM
            ScenesTabVM scenesTabVM = Dict[PelreNexGlobalName.GetInstance().ScenesTab] as ScenesTabVM;
            if (scenesTabVM != null)
            {
                bool changeInProfileGroup = true;
                // Confirmation is only asked when scene contents would be deleted and a controller
                // exists to own the dialog.
                if (scenesTabVM.NeedDeleteSceneComponent(e))
                {
                    ArcDimmerUnitController arcDimmerUnitController = Dict[PelreNexGlobalName.GetInstance().Controller] as ArcDimmerUnitController;
                    if (arcDimmerUnitController != null)
                    {
                        MessageBoxResult result = ConfirmDialog.Show(21030, "Are you sure you want to change this Channel's C-Bus Group assignment? \nThere are Scenes with contents using this C-Bus Group which will be removed", arcDimmerUnitController.DelphiWindHandler);
                        if (result == MessageBoxResult.No)
                        {
                            // Unsubscribes so reselecting the old group does not re-enter this
                            // handler.
                            row.ChannelGroupSelectionChangedHandler -= OnChannelGroupSelectionChanged;
                            // The revert is queued on the dispatcher because the selection cannot
                            // be changed inside its own change notification.
                            Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(() =>
                                { row.CBusGroupColl.Select(e.OldValue.Group); }));  //cannot change wihtin the gui notification, so let it finish first
                            // Resubscribes at once, before the queued revert runs, so that revert
                            // still raises this handler; it is then treated as an ordinary group
                            // change.
                            row.ChannelGroupSelectionChangedHandler += OnChannelGroupSelectionChanged;
                            // On refusal the scenes tab keeps its contents; the recovery tab below
                            // is still notified.
                            changeInProfileGroup = false;
                        }
                    }
                }
                if (changeInProfileGroup)
                {
                    scenesTabVM.AcceptPropertyChange(sender, e);
                }
            }

            // 3. Update RecoveryTab
            RecoveryTabVM recoveryTabVM = Dict[PelreNexGlobalName.GetInstance().RecoveryTab] as RecoveryTabVM;
            if (recoveryTabVM != null)
            {
                recoveryTabVM.AcceptPropertyChange(sender, e);
            }
        }
    }
}
