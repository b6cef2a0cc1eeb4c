/*
 * Holds the error-reporting settings of one unit: two mode switches, a refresh interval, a device
 * ID, an enable group, a trigger group and two action selectors. Model2VM reads these from the
 * unit's PPAttributes as hex integers, and VM2Model writes them back. Validate requires both
 * action selectors whenever the trigger group is set to something other than the unused address.
 * The trigger group and both action selectors share one application and one BitArray filter.
 * Picking an address in either selector blocks it in the filter and rebuilds the other selector's
 * list, while picking a trigger group resets the filter. AcceptPropertyChange rebuilds all four
 * address combos when the application changes.
 */
using System.Collections;
using MellaVik.BaseViewModels;
using MellaVik.Mapping;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.Units;
using HydraCommon;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.Mapping;
using MVVMBase.SharedControl;

namespace MellaVik.ViewModel.ErrorReportingTab
{
    public class ErrorReportingTabVM : DimarVMBase, IListenPropertyChange<CBusApplication>
    {
        private bool _enableLiveErrRpt;
        private bool _enableKeepMostSrvErr;
        /// <summary>
        /// Both action selectors use this as their AddressFilter, indexed 0 to MaxLevel. It stays
        /// null until a trigger group with an item is first selected.
        /// </summary>
        protected BitArray TriggerASFilter { get; set; }

        public ErrorReportingTabVM(CBusBaseModel unit, PelreNexConf conf, ICBusNetworkGlobalDelphiFunctions delphiInterface)
        {
            Unit = unit;
            Conf = conf;
            RefreshInterval = new RefreshIntervalComboVM();
            DeviceID = new DeviceIDComboVM();

            // The enable group resolves its application at EnableControlAddrInt and the trigger
            // group below at TriggerControlAddrInt; with no unit or no network, both get a null
            // application.
            NetworkVarErrRpt = new CBusGroupVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance())
            {
                DelphiInterface = delphiInterface,
                CurrentCBusApplication = Unit == null || Unit.Network == null ? null : Unit.Network.GetApplicationByAddress(PelreNexConst.GetInstance().EnableControlAddrInt, true)
            };

            TriggerGPRpt = new CBusGroupVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance())
            {
                DelphiInterface = delphiInterface,
                CurrentCBusApplication = Unit == null || Unit.Network == null ? null : Unit.Network.GetApplicationByAddress(PelreNexConst.GetInstance().TriggerControlAddrInt, true)
            };
            // When the new trigger group has an item, the filter is reset to all true, unblocking
            // every address, and the same instance is handed to both selectors; both lists are
            // rebuilt even when no item was chosen.
            TriggerGPRpt.SelectItemHandler += (sender, value) =>
            {
                if (value != null && value.NewValue != null && value.NewValue.Item != null)
                {
                    // Created once with MaxLevel + 1 bits, one for each address from 0 to
                    // MaxLevel; later trigger selections reuse the same instance.
                    TriggerASFilter = TriggerASFilter ?? new BitArray(PelreNexConst.GetInstance().MaxLevel + 1);
                    TriggerASFilter.SetAll(true);
                    ActionSelectorClearRpt.AddressFilter = TriggerASFilter;
                    ActionSelectorFullRpt.AddressFilter = TriggerASFilter;
                }
                ActionSelectorClearRpt.RefreshActionSelectorList(sender, value);
                ActionSelectorFullRpt.RefreshActionSelectorList(sender, value);
            };

            // Both action selectors take the trigger group's application as it stands at
            // construction, so they draw their items from the same application.
            ActionSelectorClearRpt = new CBusLevelVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance())
            {
                DelphiInterface = delphiInterface,
                CurrentCBusApplication = TriggerGPRpt.CurrentCBusApplication,
            };
            // Choosing a clear-report selector blocks that address and frees the previous one,
            // then rebuilds the full-report list so the filter change shows there; the full-report
            // handler below mirrors this.
            ActionSelectorClearRpt.SelectItemHandler += (sender, value) =>
            {
                if (value == null)
                {
                    return;
                }
                UpdateTriggerFilter(value);
                ActionSelectorFullRpt.RefreshDataList(false);
            };

            ActionSelectorFullRpt = new CBusLevelVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance())
            {
                DelphiInterface = delphiInterface,
                CurrentCBusApplication = TriggerGPRpt.CurrentCBusApplication,
            };
            ActionSelectorFullRpt.SelectItemHandler += (sender, value) =>
            {
                if (value == null)
                {
                    return;
                }
                UpdateTriggerFilter(value);
                ActionSelectorClearRpt.RefreshDataList(false);
            };

            // Runs Initialize so a new instance starts with both switches off and every combo at
            // its default.
            Initialize();
        }

        public sealed override void Initialize()
        {
            EnableKeepMostSrvErr = false;
            EnableLiveErrRpt = false;
            RefreshInterval.Initialize();
            NetworkVarErrRpt.Initialize();
            // The trigger group is reset before the two action selectors, whose lists its
            // selection handler rebuilds.
            TriggerGPRpt.Initialize();

            ActionSelectorFullRpt.Initialize();
            ActionSelectorClearRpt.Initialize();
            DeviceID.Initialize();
        }

        /// <summary>
        /// Blocks the newly chosen address and frees the previous one. Both indexes must be at most
        /// MaxLevel, the filter's last index.
        /// </summary>
        private void UpdateTriggerFilter(PropertyChangedEventArgsWithValue<ComboItem<CBusLevel, string>> value)
        {
            if (value.NewValue != null && value.NewValue.Item != null)
            {
                TriggerASFilter[value.NewValue.Item.AddressAsInt] = false;
            }
            if (value.OldValue != null && value.OldValue.Item != null)
            {
                TriggerASFilter[value.OldValue.Item.AddressAsInt] = true;
            }
        }


        /// <summary>
        /// Each change also raises EnablePeriodRefresh, whose value derives from both switches.
        /// </summary>
        public bool EnableLiveErrRpt
        {
            get { return _enableLiveErrRpt; }
            set
            {
                SetProperty(ref _enableLiveErrRpt, value, () => EnableLiveErrRpt);
                OnPropertyChanged(() => EnablePeriodRefresh);
            }
        }

        public bool EnableKeepMostSrvErr
        {
            get { return _enableKeepMostSrvErr; }
            set
            {
                SetProperty(ref _enableKeepMostSrvErr, value, () => EnableKeepMostSrvErr);
                OnPropertyChanged(() => EnablePeriodRefresh);

                // Turning keep-most on forces live reporting on through the backing field and
                // raises its change by hand; turning it off leaves live reporting as it was. This
                // is why an ErrorMode of 2 always means both switches are on.
                if (value)
                {
                    _enableLiveErrRpt = true;
                    OnPropertyChanged(() => EnableLiveErrRpt);
                }
            }
        }

        /// <summary>
        /// True when either switch is on. It is read-only, and both setters raise its change.
        /// </summary>
        public bool EnablePeriodRefresh
        {
            get { return EnableKeepMostSrvErr || EnableLiveErrRpt; }
        }

        public RefreshIntervalComboVM RefreshInterval { get; set; }

        public DeviceIDComboVM DeviceID { get; set; }

        public CBusGroupVM NetworkVarErrRpt { get; set; }
        public CBusGroupVM TriggerGPRpt { get; set; }

        public CBusLevelVM ActionSelectorFullRpt { get; set; }
        public CBusLevelVM ActionSelectorClearRpt { get; set; }

        // datamodel to viemodel
        public void Model2VM()
        {
            // Does nothing without a unit or its attributes. Otherwise it resets every control
            // first, so each read below starts from the defaults.
            if (Unit == null || Unit.PPAttributes == null)
            {
                return;
            }
            Initialize();

            var ppAttributes = Unit.PPAttributes;

            int intValue = 0;
            // ErrorMode counts the switches that are on: 0 is both off, 1 is live only, 2 is both,
            // since keep-most implies live.
            PPListHelpUtility.GetSingleHexIntValue(ppAttributes, "ErrorMode", ref intValue);
            EnableLiveErrRpt = intValue > 0;
            EnableKeepMostSrvErr = intValue > 1;

            PPListHelpUtility.GetSingleHexIntValue(ppAttributes, "ErrorRefreshTime", ref intValue);
            // The stored value is the list index plus 3, clamped into range: 5 selects index 2
            // (640), 1 clamps to index 0, and 9 clamps to index 4 (2520).
            var index = intValue - 3;
            if (index < 0)
            {
                index = 0;
            }
            if (index > RefreshInterval.DataList.Count - 1)
            {
                index = RefreshInterval.DataList.Count - 1;
            }
            RefreshInterval.Select(RefreshInterval.DataList[index]);

            PPListHelpUtility.GetSingleHexIntValue(ppAttributes, "EnableErrorGroup", ref intValue);
            NetworkVarErrRpt.Select(intValue, true);

            // Kept apart from intValue so that both action-selector checks below compare against
            // the trigger group read here.
            var tgIntValue = 0;
            if (PPListHelpUtility.GetSingleHexIntValue(ppAttributes, "TriggerErrorGroup", ref tgIntValue))
            {
                TriggerGPRpt.Select(tgIntValue, true);
            }

            // Action selectors are read only when the trigger group is not the unused address,
            // matching the condition VM2Model writes under.
            if (tgIntValue != PelreNexConst.GetInstance().UnusedAddrInt &&
                PPListHelpUtility.GetSingleHexIntValue(ppAttributes, "TriggerErrorAcSel", ref intValue))
            {
                ActionSelectorFullRpt.Select(intValue, true);
            }

            if (tgIntValue != PelreNexConst.GetInstance().UnusedAddrInt &&
                PPListHelpUtility.GetSingleHexIntValue(ppAttributes, "TriggerErrorClearAcSel", ref intValue))
            {
                ActionSelectorClearRpt.Select(intValue, true);
            }

            PPListHelpUtility.GetSingleHexIntValue(ppAttributes, "ErrorReportDeviceID", ref intValue);
            DeviceID.Select(intValue);
        }

        /// <summary>
        /// Writes the same keys with the same encodings that Model2VM reads; does nothing without a
        /// unit or its attributes.
        /// </summary>
        public void VM2Model()
        {
            if (Unit == null || Unit.PPAttributes == null)
            {
                return;
            }
            var ppAttributes = Unit.PPAttributes;

            int intValue = 0;
            if (EnableLiveErrRpt)
            {
                intValue++;
            }
            if (EnableKeepMostSrvErr)
            {
                intValue++;
            }
            PPListHelpUtility.SetSingleHexValue(ppAttributes, "ErrorMode", intValue);

            // Finds the selected interval's position: with 640 selected the index is 2, so 5 is
            // written. If nothing matches, the loop ends at Count and 8 is written, which reads
            // back clamped to the last entry.
            var index = 0;
            for (; index < RefreshInterval.DataList.Count; index++)
            {
                if (RefreshInterval.GetSelected() == RefreshInterval.DataList[index].Item)
                {
                    break;
                }
            }
            PPListHelpUtility.SetSingleHexValue(ppAttributes, "ErrorRefreshTime", index + 3);
            
            // A group left unselected, which Validate accepts, is written as the unused address.
            PPListHelpUtility.SetSingleHexValue(ppAttributes, "EnableErrorGroup", NetworkVarErrRpt.GetSelected() == null ? PelreNexConst.GetInstance().UnusedAddrInt : NetworkVarErrRpt.GetSelected().AddressAsInt);
            var tgIntValue = TriggerGPRpt.GetSelected() == null ? PelreNexConst.GetInstance().UnusedAddrInt : TriggerGPRpt.GetSelected().AddressAsInt;
            PPListHelpUtility.SetSingleHexValue(ppAttributes, "TriggerErrorGroup", tgIntValue);

            // When the trigger group is the unused address, or no selector is chosen, the
            // action-selector keys are not written at all.
            if (tgIntValue != PelreNexConst.GetInstance().UnusedAddrInt && ActionSelectorFullRpt.GetSelected() != null)
            {
                PPListHelpUtility.SetSingleHexValue(ppAttributes, "TriggerErrorAcSel", ActionSelectorFullRpt.GetSelected().AddressAsInt);
            }

            if (tgIntValue != PelreNexConst.GetInstance().UnusedAddrInt && ActionSelectorClearRpt.GetSelected() != null)
            {
                PPListHelpUtility.SetSingleHexValue(ppAttributes, "TriggerErrorClearAcSel", ActionSelectorClearRpt.GetSelected().AddressAsInt);
            }
            PPListHelpUtility.SetSingleHexValue(ppAttributes, "ErrorReportDeviceID", DeviceID.GetSelected());
        }

        /// <summary>
        /// Valid whenever no trigger group is chosen or it is the unused address. Otherwise both
        /// action selectors must be chosen, or error 2066 is returned with its message.
        /// </summary>
        public override bool Validate(out int errId, out string errMsg)
        {
            base.Validate(out errId, out errMsg);
            if (TriggerGPRpt == null || TriggerGPRpt.GetSelected() == null || TriggerGPRpt.GetSelected().AddressAsInt == PelreNexConst.GetInstance().UnusedAddrInt)
            {
                return true;
            }

            if (ActionSelectorFullRpt.GetSelected() == null || ActionSelectorClearRpt.GetSelected() == null)
            {
                errId = 2066;
                errMsg = "Action Selector to be set";
                return false;
            }
            return true;
        }

        /// <summary>
        /// On any application change, rebuilds the data source of all four address combos and
        /// reapplies their selections, group combos first and level combos after.
        /// </summary>
        public void AcceptPropertyChange(object s, PropertyChangedEventArgsWithValue<CBusApplication> e)
        {
            NetworkVarErrRpt.RefreshDataSourceAndReSelect();
            TriggerGPRpt.RefreshDataSourceAndReSelect();
            ActionSelectorFullRpt.RefreshDataSourceAndReSelect();
            ActionSelectorClearRpt.RefreshDataSourceAndReSelect();
        }
    }

    /// <summary>
    /// Interval combo over RefreshIntervalList whose entries display as minutes and seconds.
    /// </summary>
    public sealed class RefreshIntervalComboVM : PrimiBasicComboVM<int>
    {
        public RefreshIntervalComboVM()
            : base(RefreshIntervalList.List, null)
        {
        }

        /// <summary>
        /// Treats the value as seconds: 640 shows as "10 minutes 40 seconds", and 1260 as "21
        /// minutes " with a trailing space, because its seconds part is zero.
        /// </summary>
        protected override string GetItemDispName(int data)
        {
            var text = new System.Text.StringBuilder((data / 60).ToString());
            text.Append(" minutes ");

            var second = data % 60;
            if (second > 0)
            {
                text.Append(second);
                text.Append(" seconds");
            }
            return text.ToString();
        }

        public override void Initialize()
        {
            // The default is 640, the middle entry of the five, which is stored in
            // ErrorRefreshTime as 5.
            Select(640);
        }
    }
}
