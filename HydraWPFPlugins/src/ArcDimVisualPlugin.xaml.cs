/*
 * Hosts the C-Bus arc dimmer unit dialog inside a host window through Hydra. OnCreateUnitDialog
 * first runs the base connection setup. It then builds the unit and its controller and loads the
 * unit. Next it fills a NotifyingDictionary with the host, the controller and the channel config,
 * and attaches one DataMapper per tab to that dictionary and the unit. Finally it copies the model
 * into the tabs with ReLoadData and makes the dictionary the DataContext. The button handlers
 * validate every view model in the dictionary before SaveUnit, reset the unit through the
 * controller, or open the template dialog, with ReLoadData refreshing the tabs afterwards.
 * OnCloseUnitDialog detaches the network handler added at creation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using MellaVik;
using CBusLogicModel.Units.ArcDimmer;
using MellaVik.Mapping;
using MVVMBase.DictionaryViewModel;
using System.Windows.Forms;
using System.Windows.Input;
using WPFCommonControls.ViewModel;
using HydraCommon;
using CBusLogicModel.Units;
using CBusLogicModel.Logic;
using MVVMBase;
using CBusLogicModel;
using CBusLogicModel.CBusObjects.BaseObjects;
using MellaVik.ViewModel.UnitIdentificationTab;

namespace HydraWPFPlugins
{
    [VisualPlugin]
    [Plugin]

    [NeedsManagedWrapper(typeof(WrappersArcDim))]
    public partial class ArcDimVisualPlugin : HydraWPFVisualPluginBase
    {
        #region Properties  
        /// <summary>
        /// This dictionary becomes the DataContext. It holds the host, the controller, the channel
        /// config and each tab's view model, keyed by PelreNexGlobalName names.
        /// </summary>
        private NotifyingDictionary _dictVM = null;
        /// <summary>
        /// Holds one mapper per tab. FromModel is called on each of them on every load, and ToModel
        /// on each of them on flush.
        /// </summary>
        private IEnumerable<DataMapper> _mappers = null;
        /// <summary>
        /// Kept so that OnCloseUnitDialog can remove this same delegate from the network's
        /// PropertyChanged.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler _networkChanged = null;
        #endregion  
        #region Methods  
        public ArcDimVisualPlugin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false without building anything when the base setup fails, either because the
        /// port number is not an integer or because C-Gate did not open the project. The order
        /// matters: the controller must exist and load the unit before the dictionary and mappers
        /// use it, and every mapper must have Unit, Conf and Dict set before ReLoadData runs.
        /// </summary>
        public override bool OnCreateUnitDialog(string projectName, string networkAddress, string unitAddress, bool databaseUnit, string connectionAddress, string portNumber, string unitCaption, int hwnd, bool isReadOnly, string parameters)
        {
            if (!base.OnCreateUnitDialog(projectName, networkAddress, unitAddress, databaseUnit, connectionAddress, portNumber, unitCaption, hwnd, isReadOnly, parameters))
                return false;
            var net = CBusNetworkGlobalManager.GetNetwork(projectName, networkAddress) as CBusNetwork;
            CBusLogicModel.Units.ArcDimmer.ArcDimmerUnit ArcDimUnit = new CBusLogicModel.Units.ArcDimmer.ArcDimmerUnit(projectName, networkAddress, unitAddress, string.Empty, databaseUnit, net, unitCaption);
            // DelphiWindHandler receives the parent window handle that the base stored from hwnd.
            _unitController = new ArcDimmerUnitController(this, ArcDimUnit, net) { DelphiWindHandler = this._parentHwnd };

            //load before view set up  
            _unitController.LoadUnit(true);
            _unitController.DelphiInterface = this.Host;
            _dictVM = new NotifyingDictionary();
            _dictVM[PelreNexGlobalName.GetInstance().DelphiHost] = this.Host;
            _dictVM[PelreNexGlobalName.GetInstance().Controller] = _unitController;
            // parameters is turned into a dictionary with ';' and '=' as separators. Its
            // CHANNELNUM entry must be present and must be an integer, e.g. "CHANNELNUM=6" selects
            // the 6-channel configuration.
            Dictionary<string, string> dict = ExtensionMethods.KeyValue2Dict(parameters, ';', '=');

            int chanelNum = Convert.ToInt32(dict["CHANNELNUM"]);
            PelreNexConf pelreNexConf;
            // A count of 3, 6 or 12 picks the matching channel configuration; any other count
            // falls back to the 12-channel one.
            switch (chanelNum)
            {
                case 3:
                    pelreNexConf = PelreNex3Conf.Ins();
                    break;
                case 6:
                    pelreNexConf = PelreNex6Conf.Ins();
                    break;
                case 12:
                    pelreNexConf = PelreNex12Conf.Ins();
                    break;
                default:
                    pelreNexConf = PelreNex12Conf.Ins();
                    break;
            }
            // Every mapper below gets this same configuration, both in its constructor and again
            // through Conf.
            _dictVM[PelreNexGlobalName.GetInstance().PelreNexConf] = pelreNexConf;



            CBusNetwork cbn = ArcDimUnit.Network as CBusNetwork;
            if (cbn != null)
            {
                // Only changes to the Applications property are forwarded, to every tab that
                // listens for applications. Dispatcher.Invoke runs the broadcast on the dialog's
                // thread and blocks the raising thread until it finishes. The value passed is null.
                _networkChanged = (sender, args) =>
                {

                    if (!args.PropertyName.Equals(PelreNexGlobalName.GetInstance().Applications))
                        return;

                    Action doit = () =>
                    {
                        _dictVM.BroadcastPropertyChange(sender,
                        new PropertyChangedEventArgsWithValue<CBusApplication>(args.PropertyName, default(CBusApplication)), true);
                    };
                    Dispatcher.Invoke(doit);
                };
                cbn.PropertyChanged += _networkChanged;
            }
            // The list is built only the first time. If this method runs again on the same
            // instance, the existing mappers are reused and only their Unit, Conf and Dict are
            // replaced.
            _mappers = _mappers ?? new List<DataMapper> {
                            new UnitIdentificationTabMapperLoader(
                                PelreNexGlobalName.GetInstance().UnitIdentificationTab,
                                pelreNexConf),

                            new ChannelsTabMapperLoader(
                                PelreNexGlobalName.GetInstance().ChannelsTab,
                                pelreNexConf),
                            new CBusDisableTabMapperLoader(
                                PelreNexGlobalName.GetInstance().CBusDisableTab,
                                pelreNexConf),
                            new DMXTabMapperLoader(
                                PelreNexGlobalName.GetInstance().DMXTab,
                                pelreNexConf),

                            new LogicTabMapperLoader(
                                PelreNexGlobalName.GetInstance().LogicTab,
                                pelreNexConf),
                            new RecoveryTabMapperLoader(
                                PelreNexGlobalName.GetInstance().RecoveryTab,
                                pelreNexConf),
                            new SpecialScenesTabMapperLoader(
                                PelreNexGlobalName.GetInstance().SpecialScenesTab,
                                pelreNexConf),
                            new StatusTabMapperLoader(
                                PelreNexGlobalName.GetInstance().StatusTab,
                                pelreNexConf),
                            new DiagnosticTabMapperLoader(
                                PelreNexGlobalName.GetInstance().DiagnosticTab,
                                pelreNexConf),
                            new CBusFadeTimesTabMapperLoader(
                                PelreNexGlobalName.GetInstance().CBusFadeTimesTab,
                                pelreNexConf),

                            new ErrorRptTabMapperLoader(
                                PelreNexGlobalName.GetInstance().ErrorReportingTab,
                                pelreNexConf),
                            new ScenesTabMapperLoader(
                                PelreNexGlobalName.GetInstance().ScenesTab,
                                pelreNexConf),
                            new GlobalTabMapperLoader(
                                PelreNexGlobalName.GetInstance().GlobalTab,
                                pelreNexConf)
                        };
            foreach (DataMapper mapper in _mappers)
            {
                mapper.Unit = ArcDimUnit;
                mapper.Conf = pelreNexConf;
                mapper.Dict = _dictVM;
            }

            // An InvalidOperationException from loading is logged and any other exception is
            // ignored. In both cases the dialog still opens with whatever the tabs received.
            try
            {
                ReLoadData();
            }
            catch (System.InvalidOperationException ioEx)
            {
                SharpLogger.Log.Error("Exception raised when ReLoadData. Type:" + ioEx.GetType()
                     + ". Msg:" + ioEx.ToString());
            }
            catch (System.Exception)
            {
            }

            this.DataContext = this._dictVM;
            // Saving to the network, which SaveUnitPrompt in the base reads later, needs an open
            // network and a successful DoPSync. For 3, 6 or 12 channels the unit's C-Gate Type
            // must also be DIMAR3, DIMAR6 or DIMAR12, so CHANNELNUM=6 with Type DIMAR12 disables
            // it. Other channel counts skip the type check.
            _saveToNetworkEnabled = net.IsNetworkOpen && ArcDimUnit.DoPSync();
            string networkType = ArcDimUnit.GetParameterFromCGate("Type", false);
            switch (chanelNum)
            {
                case 3:
                    _saveToNetworkEnabled = _saveToNetworkEnabled && networkType == "DIMAR3";
                    break;
                case 6:
                    _saveToNetworkEnabled = _saveToNetworkEnabled && networkType == "DIMAR6";
                    break;
                case 12:
                    _saveToNetworkEnabled = _saveToNetworkEnabled && networkType == "DIMAR12";
                    break;
                default:
                    break;
            }

            // Focus goes to the identification tab, whose PreviewKeyDown handles F10 barcode
            // scans.
            UnitIdentificationTab.Focus();
            return true;
        }

        public override bool OnCloseUnitDialog()
        {
            // The network is shared and outlives the dialog, so the dialog's handler is removed.
            if (_unitController != null)
                _unitController.Network.PropertyChanged -= _networkChanged;
            return base.OnCloseUnitDialog();
        }

        /// <summary>
        /// Each of these four overrides sets IsEnabled on the matching button.
        /// </summary>
        public override void SetOkBtnEnable(bool enable)
        {
            OkBtn.IsEnabled = enable;
        }

        public override void SetApplyBtnEnable(bool enable)
        {
            ApplyBtn.IsEnabled = enable;
        }

        public override void SetResetBtnEnable(bool enable)
        {
            ResetBtn.IsEnabled = enable;
        }

        public override void SetTemplateBtnEnable(bool enable)
        {
            TemplateBtn.IsEnabled = enable;
        }
        /// <summary>
        /// LoadingData is set true before, and false after, every mapper runs FromModel in list
        /// order.
        /// </summary>
        private void ReLoadData()
        {
            _dictVM[PelreNexGlobalName.GetInstance().LoadingData] = true;
            foreach (DataMapper mapper in _mappers)
            {
                mapper.FromModel();
            }
            _dictVM[PelreNexGlobalName.GetInstance().LoadingData] = false;
        }

        /// <summary>
        /// Copies every tab back into the model by calling ToModel on each mapper in list order;
        /// the base version does nothing.
        /// </summary>
        public override void FlushData()
        {
            foreach (DataMapper mapper in _mappers)
            {
                mapper.ToModel();
            }
        }

        /// <summary>
        /// Every dictionary entry that is a ViewModelBase is validated. The first failure shows its
        /// error text and code and stops, so nothing is saved. The form closes only when SaveUnit
        /// returns true; otherwise it stays open.
        /// </summary>
        protected override void OkButtonClick(object sender, RoutedEventArgs e)
        {
            foreach (var obj in _dictVM.Values)
            {
                var viewModel = obj as ViewModelBase;
                if (viewModel != null)
                {
                    int errorCode;
                    string errorInfo;
                    if (!viewModel.Validate(out errorCode, out errorInfo))
                    {
                        System.Windows.MessageBox.Show(errorInfo, "Error - " + errorCode,
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return;
                    }
                }
            }

            bool result = _unitController.SaveUnit();
            if (result)
            {
                this.CloseForm();
            }

        }

        /// <summary>
        /// Runs the same validation as OK, but the dialog stays open and the SaveUnit result is not
        /// used.
        /// </summary>
        protected override void ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            foreach (var obj in _dictVM.Values)
            {
                var viewModel = obj as ViewModelBase;
                if (viewModel != null)
                {
                    int errorCode;
                    string errorInfo;
                    if (!viewModel.Validate(out errorCode, out errorInfo))
                    {
                        System.Windows.MessageBox.Show(errorInfo, "Error - " + errorCode,
                            System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return;
                    }
                }
            }

            _unitController.SaveUnit();
        }

        /// <summary>
        /// Help works only when the selected tab's DataContext implements IHelpId; that HelpId is
        /// passed to the host's help function.
        /// </summary>
        protected override void HelpButtonClick(object sender, RoutedEventArgs e)
        {
            if (!(MainTabs.SelectedItem is System.Windows.Controls.TabItem))
                return;
            var tab = MainTabs.SelectedItem as System.Windows.Controls.TabItem;
            var pageId = tab.DataContext as IHelpId;
            if (pageId != null)
            {
                (this.Host as ICBusNetworkGlobalDelphiFunctions).ShowDelphiHelp(pageId.HelpId);
            }
        }

        /// <summary>
        /// The user must confirm with Yes. A failed ResetUnit shows error 20132 and leaves the tabs
        /// unchanged, while a successful one reloads the tabs from the reset model. An exception
        /// while reloading shows the same 20132 error instead of the success message.
        /// </summary>
        protected override void ResetButtonClick(object sender, RoutedEventArgs e)
        {
            if (
                System.Windows.Forms.MessageBox.Show(
                "Are you sure you want to reset this unit back to its default settings?" + "\r\n\r\n" +
                            "You must save this unit for the reset to take effect.", "Warning - 20029", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                return;

            if (!_unitController.ResetUnit())
            {
                System.Windows.Forms.MessageBox.Show("Unit Reset failed" + "\r\n\r\n"
                    + "You may need to close and reopen this unit GUI or try Unit Reset in Global Programmming.",
                    "Error - 20132", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                this.ReLoadData();
                System.Windows.Forms.MessageBox.Show("Unit programming has been successfully reset.", "Information - 20030", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Unit Reset failed" + "\r\n\r\n"
                    + "You may need to close and reopen this unit GUI or try Unit Reset in Global Programmming.",
                    "Error - 20132", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ReLoadData is handed to the template dialog as its refresh delegate, and the host window
        /// is set as the dialog's owner before ShowDialog.
        /// </summary>
        protected override void TemplatesButtonClick(object sender, RoutedEventArgs e)
        {
            TemplateDialog dialog = new TemplateDialog(_unitController.Unit, new RefreshDialogDelegate(ReLoadData));
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(dialog);
            windowInteropHelper.Owner = _parentHwnd;
            dialog.ShowDialog();
        }
        #endregion  

        #region methods  
        private void TabItem_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

        }

        private void UnitIdentificationTab_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // WPF reports F10 as a system key, so it is read from SystemKey. The scan runs only if
            // the host implements ICBusNetworkGlobalDelphiFunctions, and an empty serial or
            // catalog value leaves that field as it is. Marking the event handled stops F10 from
            // routing further, even when no scan ran.
            if (e.SystemKey == Key.F10)//add barcode process
            {
                if (Host is ICBusNetworkGlobalDelphiFunctions)
                {
                    string serialNum, catalogVersion;
                    (Host as ICBusNetworkGlobalDelphiFunctions).BarCodeScan(out serialNum, out catalogVersion);
                    if (!string.IsNullOrEmpty(serialNum))
                    {
                        (_dictVM[PelreNexGlobalName.GetInstance().UnitIdentificationTab] as UnitIdentificationTabVM).SerialNumber = serialNum;
                    }
                    if (!string.IsNullOrEmpty(catalogVersion))
                    {
                        (_dictVM[PelreNexGlobalName.GetInstance().UnitIdentificationTab] as UnitIdentificationTabVM).CatalogNumber = catalogVersion;
                    }
                }
                e.Handled = true;
            }
        }


        /// <summary>
        /// Both of these return the same values as the base.
        /// </summary>
        public override bool AbleOpenInCSharpWizard(bool showWarning)
        {
            return true;
        }

        public override bool HideDelphiTitleBar()
        {
            return false;
        }
        #endregion
    }
}
