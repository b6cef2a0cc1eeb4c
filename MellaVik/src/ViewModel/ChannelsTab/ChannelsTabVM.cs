/*
 * Backs the channels tab: it builds one ChannelOutPutRow per configured channel, keeps the list of
 * nominal RMS line voltages, and holds two dimming-curve dialog view models keyed "A" and "B".
 * Model2VM reads the unit's PPAttributes into the rows and curve view models, and VM2Model writes
 * them back in channel order. Setting NormalRMSLineVoltSelected pushes the new voltage ceiling
 * into every row's RMS voltage combo. The two AcceptPropertyChange listeners point each row's
 * group combo at a new primary application or refresh its groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using MellaVik.Mapping;
using MellaVik.ViewModel.UnitIdentificationTab;
using MellaVik.BaseViewModels;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.Units;
using HydraCommon;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.SharedControl;
using WPFCommonControls;

namespace MellaVik.ViewModel.ChannelsTab
{
    public class ChannelsTabVM : DimarVMBase,
        IListenPropertyChange<PrimAppInfo>,
        IListenPropertyChange<CBusApplication>
    {
        #region Fields
        /// <summary>
        /// Native handle that becomes the owner of each dimming-curve dialog in OnEditDimmingCurve,
        /// so it should be set before EditDimmingCurve runs.
        /// </summary>
        public IntPtr MainWinHnd { get; set; }
        private ICBusNetworkGlobalDelphiFunctions DelphiInterface { get; set; }

        public ObservableCollection<ChannelOutPutRow> ChannelColl { get; set; }
        public List<int> NormalRMSVoltColl { get; set; }
        /// <summary>
        /// These two keys are used for _dimmingCurveDlgVms and are also the expected
        /// EditDimmingCurve command parameters.
        /// </summary>
        public string CurveACategory { get { return "A"; } }
        public string CurveBCategory { get { return "B"; } }
        public bool StopEvent { get; set; }

        private int _normalRmsLineVoltSelected;

        private ICommand _editDimmingCurve;
        public DimmingCurveDialogVM EditCurveAVM;
        public DimmingCurveDialogVM EditCurveBVM;
        /// <summary>
        /// OnEditDimmingCurve indexes this with the command parameter, so any string other than "A"
        /// or "B" throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, DimmingCurveDialogVM> _dimmingCurveDlgVms;
        #endregion

        #region Properties
        private List<CBusGroup> _channelGroupMap;
        public List<CBusGroup> ChannelGroupAddrMap { get { return _channelGroupMap; } }

        /// <summary>
        /// Refills the same list instance with each row's selected group in ChannelColl order, so
        /// callers holding ChannelGroupAddrMap see the update; an entry is null for a row with no
        /// selection.
        /// </summary>
        public void UpdateChannelGroupAddrMap()
        {
            _channelGroupMap = _channelGroupMap??new List<CBusGroup>();
            _channelGroupMap.Clear();
            foreach (ChannelOutPutRow row in ChannelColl)
            {
                _channelGroupMap.Add(row.CBusGroupColl.GetSelected());
            }
        }
        #endregion

        /// <summary>
        /// Order matters: rows, voltage list and curve view models must all exist before
        /// Initialize, because the voltage setter walks ChannelColl and ignores assignments while
        /// NormalRMSVoltColl is null.
        /// </summary>
        public ChannelsTabVM(PelreNexConf conf, CBusBaseModel unit, ICBusNetworkGlobalDelphiFunctions delphiInterface)
        {
            Unit = unit;
            Conf = conf;
            DelphiInterface = delphiInterface;

            #region Generate Channel Row
            ChannelColl = ChannelColl??new ObservableCollection<ChannelOutPutRow>();
            // Channel numbers are 1-based and run up to GetChannleNum inclusive, giving an empty
            // collection when that returns 0.
            for (int i = 1; i <= Conf.GetChannleNum(); i++)
            {
                // The nested initializer assigns DelphiInterface into the row's existing
                // CBusGroupColl rather than replacing that object.
                ChannelColl.Add(new ChannelOutPutRow(i, Conf, this)
                {
                    CBusGroupColl =
                    {
                        DelphiInterface = delphiInterface,
                    }
                });
            }
            #endregion

            #region Generate List and Map for Normal RMS Line Volt
            NormalRMSVoltColl = new List<int>(Conf.DefaultNormalRMSLineVoltageList());
            #endregion

            EditCurveAVM = new DimmingCurveDialogVM(conf, delphiInterface);
            EditCurveBVM = new DimmingCurveDialogVM(conf, delphiInterface);

            _dimmingCurveDlgVms = new Dictionary<string, DimmingCurveDialogVM>()
            {
                {CurveACategory, EditCurveAVM},
                {CurveBCategory, EditCurveBVM},
            };

            Initialize();
        }

        /// <summary>
        /// The setter snaps unknown values to the configured default and then rebuilds every row's
        /// RMS voltage list with the new voltage as its ceiling.
        /// </summary>
        public int NormalRMSLineVoltSelected
        {
            get
            {
                return _normalRmsLineVoltSelected;
            }
            set
            {
                if (NormalRMSVoltColl==null) return;

                // For example, a value of 0 or any voltage missing from the list falls back to
                // Conf.DefaultNormalRMSLineVoltage().
                if (NormalRMSVoltColl.All(x=>x != value))
                {
                    value = Conf.DefaultNormalRMSLineVoltage();
                }

                if(_normalRmsLineVoltSelected!=value)
                {
                    _normalRmsLineVoltSelected = value;
                    OnPropertyChanged(() => NormalRMSLineVoltSelected);

                    #region Refresh Import Channel Row
                    foreach (ChannelOutPutRow row in ChannelColl)
                    {
                        // Rows with no selection, or a selection at or above the new voltage, are
                        // first moved to the last entry; RMSVoltageComboVM.RefreshData then keeps
                        // a last-entry selection on the new last entry (the new ceiling) instead
                        // of failing to find a value that no longer exists.
                        if (row.RMSVoltageColl.ItemSelected == null || row.RMSVoltageColl.ItemSelected.Item >= value)
                        {
                            row.RMSVoltageColl.ItemSelected = row.RMSVoltageColl.DataList.Last();
                        }
                    }
                    // This runs only after every row's selection has been adjusted by the loop
                    // above.
                    foreach (ChannelOutPutRow row in ChannelColl)
                    {
                        row.RMSVoltageColl.RefreshData(value);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Resetting the voltage refreshes rows only if the default differs from the current value;
        /// the rows and both curve view models are reinitialised either way.
        /// </summary>
        public sealed override void Initialize()
        {
            NormalRMSLineVoltSelected =
                Conf.DefaultNormalRMSLineVoltage();

            foreach (ChannelOutPutRow row in ChannelColl)
            {
                row.Initialize();
            }

            EditCurveAVM.Initialize();
            EditCurveBVM.Initialize();
        }

        #region IListenPropertyChange<PrimAppInfo>
        /// <summary>
        /// Reacts only to the primary-application property. Each row switches to the new
        /// application and reselects its previous address, passing AutoCreate through to Select.
        /// </summary>
        public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<PrimAppInfo> e)
        {
            if (e == null || e.NewValue == null) return;
            if (!e.PropertyName.Equals(PelreNexGlobalName.GetInstance().CBusPrimaryApplication)) return;

            PrimAppInfo primAppInfo = e.NewValue;

            foreach (ChannelOutPutRow row in ChannelColl)
            {
                CBusGroup selected = row.CBusGroupColl.GetSelected();
                // The address is captured before CurrentCBusApplication is replaced so that the
                // same number can be reselected in the new application.
                int? idbackup = selected == null ? (int?)null : selected.AddressAsInt;
                row.CBusGroupColl.CurrentCBusApplication = primAppInfo.App;
                if (idbackup.HasValue)
                {
                    row.CBusGroupColl.Select(idbackup.Value, primAppInfo.AutoCreate);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any row's selected address has no group in the new application,
        /// looked up with both GetGroupByAddress flags false; null arguments or no rows give false.
        /// </summary>
        public bool NeedCreateCBusObj(PropertyChangedEventArgsWithValue<PrimAppInfo> e)
        {
            if (e == null || e.NewValue == null || ChannelColl == null)
            {
                return false;
            }

            foreach (ChannelOutPutRow row in ChannelColl)
            {
                if (row.CBusGroupColl.GetSelected() == null) continue;
                int id = row.CBusGroupColl.GetSelected().AddressAsInt;
                if (e.NewValue.App.GetGroupByAddress(id, false, false) == null)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region IListenPropertyChange<CBusApplication>
        /// <summary>
        /// Any application change makes every row's group combo reload its data source; the event
        /// arguments are not inspected.
        /// </summary>
        public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<CBusApplication> e)
        {
            foreach (ChannelOutPutRow row in ChannelColl)
            {
                row.CBusGroupColl.RefreshDataSource(false);
            }
        } 
        #endregion
        
        #region Functions
        #region EditDimmingCurve
        public ICommand EditDimmingCurve
        {
            get
            {
                // The command is created lazily on first read unless a setter has already supplied
                // one.
                return _editDimmingCurve ?? (_editDimmingCurve = new CommandBase(OnEditDimmingCurve));
            }
            set { _editDimmingCurve = value; }
        }

        /// <summary>
        /// Builds a new dialog on each call, sets its native owner to MainWinHnd, and attaches the
        /// category's existing view model, so edits persist in EditCurveAVM or EditCurveBVM between
        /// openings.
        /// </summary>
        private void OnEditDimmingCurve(object o)
        {
            // Non-string parameters are ignored.
            if (!(o is string)) return;
            string category = (string) o;

            DimmingCurveDialog dlg = new DimmingCurveDialog()
            {
                DelphiInterface = DelphiInterface
            };

            new WindowInteropHelper(dlg).Owner = MainWinHnd;
            _dimmingCurveDlgVms[category].Category = category;
            _dimmingCurveDlgVms[category].AttachToDialog(dlg);
        }
        #endregion

        #region Model 2 VM
        /// <summary>
        /// Copies unit attributes into the view model. Each per-channel list is applied only up to
        /// the smaller of its length and the row count, and the single values list is refilled by
        /// reference for each attribute.
        /// </summary>
        public void Model2VM()
        {
            if (Unit == null || Unit.PPAttributes == null) return;

            #region Get Objects
            List<PPAttribute> PPList = Unit.PPAttributes;

            // The primary application is assigned to every row before any group address is
            // selected, so each Select resolves addresses against it.
            CBusApplication primary = Unit.GetPrimaryApp(DelphiInterface, true);
            foreach (ChannelOutPutRow row in ChannelColl)
            {
                row.CBusGroupColl.CurrentCBusApplication = primary;
            }
            #endregion

            #region Channel Name
            for (int i = 0; i < ChannelColl.Count; i++)
            {
                // Attribute names are 1-based: row 0 reads Channel1Name.
                ChannelColl[i].ChannelName = PPListHelpUtility
                    .GetSingleStrValue(PPList, string.Format("Channel{0}Name", i + 1));
            }
            #endregion

            List<int> values = new List<int>();

            #region Group Address
            PPListHelpUtility.GetHexIntValue(PPList, "ChannelOutputGroups", ref values);
            for (int i = 0; i < Math.Min(ChannelColl.Count, values.Count); i++)
            {
                ChannelColl[i].CBusGroupColl.Select(values[i], true);
            }
            #endregion

            #region DimmingCurve
            PPListHelpUtility.GetHexIntValue(PPList, "DimmingCurve", ref values);
            for (int i = 0; i < Math.Min(ChannelColl.Count, values.Count); i++)
            {
                ChannelColl[i].DimmingCurveColl.Select(values[i]);
            }
            #endregion

            #region FanKickstartTime
            PPListHelpUtility.GetHexIntValue(PPList, "FanKickstartTime", ref values);
            for (int i = 0; i < Math.Min(ChannelColl.Count, values.Count); i++)
            {
                ChannelColl[i].FanKSTimeColl.Select(values[i]);
            }
            #endregion

            #region MinDimmingLevel
            PPListHelpUtility.GetHexIntValue(PPList, "MinDimmingLevel", ref values);
            for (int i = 0; i < Math.Min(ChannelColl.Count, values.Count); i++)
            {
                // Stored levels are divided by PercentLevelScale and rounded to the nearest int
                // for the percent combo; VM2Model multiplies back by the same scale.
                ChannelColl[i].MinColl.Select(Convert.ToInt32(Math.Round(values[i] / PelreNexConst.GetInstance().PercentLevelScale)));
            }
            #endregion

            #region MaxDimmingLevel
            PPListHelpUtility.GetHexIntValue(PPList, "MaxDimmingLevel", ref values);
            for (int i = 0; i < Math.Min(ChannelColl.Count, values.Count); i++)
            {
                ChannelColl[i].MaxColl.Select(Convert.ToInt32(Math.Round(values[i] / PelreNexConst.GetInstance().PercentLevelScale)));
            }
            #endregion

            #region NominalLineVoltage
            int rms = 0;
            PPListHelpUtility.GetSingleHexIntValue(PPList, "NominalLineVoltage", ref rms);
            // Set through the property before ChannelMaxLevelA is read, because that conversion
            // depends on it; an out-of-list value falls back to the default and refreshes every
            // row's voltage list.
            NormalRMSLineVoltSelected = rms;
            #endregion

            #region TurnOnThreshold
            PPListHelpUtility.GetHexIntValue(PPList, "TurnOnThreshold", ref values);
            for (int i = 0; i < Math.Min(ChannelColl.Count, values.Count); i++)
            {
                ChannelColl[i].TOTColl.Select(Convert.ToInt32(Math.Round(values[i] / PelreNexConst.GetInstance().PercentLevelScale)));
            }
            #endregion

            #region RMSVoltageColl =//ChannelMaxLevelA
            PPListHelpUtility.GetHexIntValue(PPList, "ChannelMaxLevelA", ref values);
            for (int i = 0; i < Math.Min(ChannelColl.Count, values.Count); i++)
            {
                // The stored level becomes volts relative to the nominal voltage. A result missing
                // from the row's list (multiples of 5 from 50 up to that voltage) falls back to
                // the nominal voltage itself, which is the last entry.
                rms = ConversionHelper.LevelToRMSVoltage(NormalRMSLineVoltSelected, values[i]);
                ChannelColl[i].RMSVoltageColl.Select(ChannelColl[i].RMSVoltageColl.DataList.Any(p => p.Item == rms) ? rms : NormalRMSLineVoltSelected);
            }
            #endregion

            #region Dimming Curve
            // Builds a curve from paired X and Y lists, skipping a point equal to the one just
            // added. The curve replaces the view model's current one only when more than one point
            // remains. Y is indexed for each X, so a shorter Y list throws
            // ArgumentOutOfRangeException.
            Action<DimmingCurveDialogVM, string, string> dlgFactory = (dcdv, xName, yName) =>
            {
                List<int> xValues = new List<int>();
                List<int> yValues = new List<int>();
                PPListHelpUtility.GetHexIntValue(PPList, xName, ref xValues);
                PPListHelpUtility.GetHexIntValue(PPList, yName, ref yValues);

                MonotonousDimmingPointCollection tmpColl = new MonotonousDimmingPointCollection();
                MonotonousUpDimmingPoint preVal = null;
                for (int i = 0; i < xValues.Count; i++)
                {
                    MonotonousUpDimmingPoint tmpV = new MonotonousUpDimmingPoint(xValues[i], yValues[i]);
                    // On the first pass preVal is null, so the first point is never skipped here.
                    if (tmpV.Equals(preVal)) continue;

                    tmpColl.AddPoint(tmpV);
                    preVal = tmpV;
                }

                if (tmpColl.Count > 1)
                {
                    dcdv.DimmingPointColl = tmpColl;
                }
            };

            dlgFactory(EditCurveAVM, "DimmingCurveAX", "DimmingCurveAY");
            dlgFactory(EditCurveBVM, "DimmingCurveBX", "DimmingCurveBY");
            #endregion
        }
        #endregion

        #region VM 2 Model
        /// <summary>
        /// Writes the view model back into the unit's attributes. Rows are sorted by ChannelNo so
        /// every per-channel list is in channel order whatever the order of ChannelColl.
        /// </summary>
        public void VM2Model()
        {
            if (Unit == null || Unit.PPAttributes == null) return;

            List<PPAttribute> PPList = Unit.PPAttributes;

            List<ChannelOutPutRow> channelList = ChannelColl.OrderBy(p => p.ChannelNo).ToList();

            #region Channel Name
            for (int i = 0; i < channelList.Count; i++)
            {
                PPListHelpUtility.SetSingleStrValue(PPList, string.Format("Channel{0}Name", i + 1),
                    channelList[i].ChannelName);
            }
            #endregion

            #region ChannelOutputGroups
            List<int> mapAddresses = new List<int>();
            // SetAll is called with the channel count and UnusedAddrInt; a row with no selected
            // group leaves its slot as SetAll filled it.
            mapAddresses.SetAll(Conf.GetChannleNum(), PelreNexConst.GetInstance().UnusedAddrInt, true);
            for (int i = 0; i < channelList.Count; i++)
            {
                CBusGroup group = channelList[i].CBusGroupColl.GetSelected();
                if (group != null)
                {
                    mapAddresses[i] = group.AddressAsInt;
                }
            }

            PPListHelpUtility.SetIntHexValue(PPList, "ChannelOutputGroups", mapAddresses);
            #endregion

            #region GroupAddress
            List<int> addresses = new List<int>();
            // Only the leading GroupAddress entries are overwritten with the channel map. For
            // example, 12 stored addresses and 8 channels replace the first 8 and keep the last 4.
            PPListHelpUtility.GetHexIntValue(Unit.PPAttributes, "GroupAddress", ref addresses);
            for (int i = 0; i < Math.Min(addresses.Count, mapAddresses.Count); i++)
            {
                addresses[i] = mapAddresses[i];
            }

            PPListHelpUtility.SetIntHexValue(PPList, "GroupAddress", addresses);
            #endregion

            #region DimmingCurve
            PPListHelpUtility.SetIntHexValue(PPList, "DimmingCurve", channelList.Select(p => (int)p.DimmingCurveColl.GetSelected()).ToList());
            #endregion

            #region FanKickstartTime
            PPListHelpUtility.SetIntHexValue(PPList, "FanKickstartTime", channelList.Select(p => p.FanKSTimeColl.GetSelected()).ToList());
            #endregion

            #region MinDimmingLevel
            // This is the inverse of Model2VM's scaling: the percent is multiplied by
            // PercentLevelScale and rounded back to a level.
            PPListHelpUtility.SetIntHexValue(PPList, "MinDimmingLevel", channelList.Select(p => (int)Math.Round(p.MinColl.GetSelected() * PelreNexConst.GetInstance().PercentLevelScale)).ToList());
            #endregion

            #region MaxDimmingLevel
            PPListHelpUtility.SetIntHexValue(PPList, "MaxDimmingLevel", channelList.Select(p => (int)Math.Round(p.MaxColl.GetSelected() * PelreNexConst.GetInstance().PercentLevelScale)).ToList());
            #endregion

            #region NominalLineVoltage
            PPListHelpUtility.SetSingleHexValue(PPList, "NominalLineVoltage", NormalRMSLineVoltSelected);
            #endregion

            #region ChannelMaxLevelA =//RMSVoltageColl
            // Each row's selected volts are converted back to a level relative to the nominal
            // voltage, mirroring the read in Model2VM.
            PPListHelpUtility.SetIntHexValue(PPList, "ChannelMaxLevelA", channelList.Select(p => ConversionHelper.RMSVoltageToLevel(NormalRMSLineVoltSelected, p.RMSVoltageColl.GetSelected())).ToList());
            #endregion

            #region TurnOnThreshold
            PPListHelpUtility.SetIntHexValue(PPList, "TurnOnThreshold", channelList.Select(p => (int)Math.Round(p.TOTColl.GetSelected() * PelreNexConst.GetInstance().PercentLevelScale)).ToList());
            #endregion

            #region Dimming Curve
            // Each curve is written as separate X and Y lists in point order, which is the shape
            // Model2VM reads back.
            PPListHelpUtility.SetIntHexValue(PPList, "DimmingCurveAX", 
                EditCurveAVM.DimmingPointColl.Select(p => p.X));

            PPListHelpUtility.SetIntHexValue(PPList, "DimmingCurveAY",
                EditCurveAVM.DimmingPointColl.Select(p => p.Y));

            PPListHelpUtility.SetIntHexValue(PPList, "DimmingCurveBX",
                EditCurveBVM.DimmingPointColl.Select(p => p.X));

            PPListHelpUtility.SetIntHexValue(PPList, "DimmingCurveBY",
                EditCurveBVM.DimmingPointColl.Select(p => p.Y));
            #endregion
        } 
        #endregion
        #endregion
    }
}
