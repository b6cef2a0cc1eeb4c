/*
 * Hosts the configuration dialog for one arc dimmer unit inside a plugin host. OnCreateUnitDialog
 * must run first. It builds the unit and its controller, registers one mapper loader per tab,
 * creates the dictionary view model that the XAML binds to, subscribes to network property changes
 * and maps the unit's data into the view. The controller is given this object, which implements
 * the IUserInterface members for save prompts, progress dialogs and refreshing or flushing view
 * data. The button handlers validate every view model before saving, and OnCloseUnitDialog removes
 * the network subscription.
 */
namespace HydraWPFPlugins {
    
    
    [global::RemObjects.Hydra.CrossPlatform.NeedsManagedWrapperAttribute(typeof(WrappersArcDimmer12))]
    [global::RemObjects.Hydra.PluginAttribute()]
    [global::RemObjects.Hydra.VisualPluginAttribute()]
    public partial class ArcDim12VisualPlugin : global::RemObjects.Hydra.WPF.VisualPlugin, IVisualControlArcDimmer12, global::RemObjects.Hydra.CrossPlatform.IHYCrossPlatformInterface, global::CBusLogicModel.Interface.IUserInterface {
        
        /// <summary>
        /// Holds one entry per tab view model plus the "DelphiHost", "Controller" and "LoadingData"
        /// entries. It is null until OnCreateUnitDialog runs, so RefreshData, FlushData and every
        /// button handler depend on that call having happened first.
        /// </summary>
        private global::MVVMBase.DictionaryViewModel.DictionaryViewModel _dictionaryViewModel;
        
        private global::CBusLogicModel.Units.ArcDimmer.ArcDimmerUnitController _unitController;
        
        /// <summary>
        /// Records whether the unit came from the database, and becomes the default of the
        /// database-save option in SaveUnitPrompt.
        /// </summary>
        private bool _openedFromDatabase;
        
        /// <summary>
        /// Computed once when the dialog opens, and decides whether the save dialog offers saving
        /// to the network.
        /// </summary>
        private bool _saveToNetworkEnabled;
        
        /// <summary>
        /// The host window is known only by this handle, and it becomes the owner of the save and
        /// progress dialogs.
        /// </summary>
        private global::System.IntPtr _parentHwnd;
        
        /// <summary>
        /// Kept together with the handler field, so OnCloseUnitDialog detaches the same delegate
        /// instance from the same network it was added to.
        /// </summary>
        private global::CBusLogicModel.CBusNetwork _subscribedNetwork;
        
        private global::System.ComponentModel.PropertyChangedEventHandler _networkPropertyChangedHandler;
        
        public ArcDim12VisualPlugin() {
            this.InitializeComponent();
        }
        
        public bool OnCreateUnitDialog(string projectName, string networkAddress, string unitAddress, bool databaseUnit, string connectionAddress, string portNumber, string unitCaption, int hwnd) {
            this._openedFromDatabase = databaseUnit;
            this._parentHwnd = ((global::System.IntPtr)(hwnd));
            CBusLogicModel.CBusNetwork network = (CBusLogicModel.Logic.CBusNetworkGlobalManager.GetNetwork(projectName, networkAddress, true) as CBusLogicModel.CBusNetwork);
            CBusLogicModel.Units.ArcDimmer.ArcDimmerUnit unit = new CBusLogicModel.Units.ArcDimmer.ArcDimmerUnit(projectName, networkAddress, unitAddress, string.Empty, databaseUnit, network, unitCaption);
            // The controller receives this plugin, which is the object implementing the
            // IUserInterface callbacks further down.
            this._unitController = new CBusLogicModel.Units.ArcDimmer.ArcDimmerUnitController(this, unit, network);
            this._unitController.DelphiWindHandler = this._parentHwnd;
            // The unit is loaded before any mapping is built, so the RefreshData call below maps
            // from loaded data.
            this._unitController.LoadUnit();
            // Each key names a view model entry, and its loader builds that tab's mapping. The F10
            // handler reads "UnitIdentificationTab" back by key, so the keys here and the keys
            // read elsewhere must match.
            System.Collections.Generic.Dictionary<string, global::MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader> dictionary = new System.Collections.Generic.Dictionary<string, global::MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader>();
            dictionary.Add("UnitIdentificationTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.UnitIdentificationTabMapperLoader));
            dictionary.Add("ChannelsTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.ChannelsTabMapperLoader));
            dictionary.Add("CBusDisableTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.CBusDisableTabMapperLoader));
            dictionary.Add("DMXTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.DMXTabMapperLoader));
            dictionary.Add("LogicTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.LogicTabMapperLoader));
            dictionary.Add("RecoveryTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.RecoveryTabMapperLoader));
            dictionary.Add("SpecialScenesTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.SpecialScenesTabMapperLoader));
            dictionary.Add("StatusTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.StatusTabMapperLoader));
            dictionary.Add("DiagnosticTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.DiagnosticTabMapperLoader));
            dictionary.Add("CBusFadeTimesTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.CBusFadeTimesTabMapperLoader));
            dictionary.Add("ScenesTab", new MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.CustomMapperLoader(MellaVik.Mapping.TabMapperDelegates.ScenesTabMapperLoader));
            this._dictionaryViewModel = new MVVMBase.DictionaryViewModel.DictionaryViewModel(MVVMBase.DictionaryViewModel.DictionaryViewModelUtilities.LoadMappings(dictionary));
            // The host and the controller are stored as dictionary entries too, so anything bound
            // to the view model can reach them by key.
            this._dictionaryViewModel.Dictionary["DelphiHost"] = new MVVMBase.NotifyingObject(this.Host);
            this._dictionaryViewModel.Dictionary["Controller"] = new MVVMBase.NotifyingObject(this._unitController);
            CBusLogicModel.CBusNetwork networkTest = (unit.Network as CBusLogicModel.CBusNetwork);
            if ((networkTest != null)) {
                // Only changes to "Applications" are passed on. Dispatcher.Invoke runs the
                // broadcast on the dialog's UI thread and blocks the raising thread until it
                // finishes.
                this._networkPropertyChangedHandler = ((sender, args) =>
                    {
                        if (args.PropertyName.Equals("Applications"))
                        {
                            System.Action action = (() =>
                                {
                                    // The event args carry only the property name, with null old
                                    // and new values.
                                    this._dictionaryViewModel.Dictionary.BroadcastPropertyChange(sender, new MVVMBase.PropertyChangedEventArgsWithValue<CBusLogicModel.CBusApplication>(args.PropertyName, null, null), true);
                                });
                            this.Dispatcher.Invoke(action);
                        }
                    });
                // The handler is stored in a field so that OnCloseUnitDialog can remove this exact
                // delegate. When the network is null no subscription is made, and closing then has
                // nothing to detach.
                networkTest.PropertyChanged += this._networkPropertyChangedHandler;
                this._subscribedNetwork = networkTest;
            }
            // Any exception from the first data load is discarded, so the dialog still opens and
            // binds whatever the view model holds.
            try {
                this.RefreshData();
            }
            catch (global::System.Exception ) {
            }
            // DataContext is set after the refresh, so the bindings attach to values that are
            // already mapped.
            this.DataContext = this._dictionaryViewModel;
            // Evaluated once, at open. Because && short-circuits, DoPSync is not called when the
            // network is closed, and the flag is then false.
            this._saveToNetworkEnabled = (network.IsNetworkOpen && unit.DoPSync());
            this.UnitIdentificationTab.Focus();
            return true;
        }
        
        /// <summary>
        /// Detaches the handler and clears the field, so a second call does nothing and still
        /// returns true.
        /// </summary>
        public bool OnCloseUnitDialog() {
            if ((this._subscribedNetwork != null)) {
                this._subscribedNetwork.PropertyChanged -= this._networkPropertyChangedHandler;
                this._subscribedNetwork = null;
            }
            return true;
        }
        
        /// <summary>
        /// Shows a modal save dialog and returns the user's choices. Save holds ShowDialog's
        /// nullable result. The three options are read back from the dialog's view model after it
        /// closes, so they reflect any edits the user made.
        /// </summary>
        public CBusLogicModel.Interface.ISaveUnitPromptResult SaveUnitPrompt() {
            WPFCommonControls.SaveDialog saveDialog = new WPFCommonControls.SaveDialog();
            global::System.Windows.Interop.WindowInteropHelper helper = new global::System.Windows.Interop.WindowInteropHelper(saveDialog);
            // The owner is set through WindowInteropHelper before ShowDialog because only a raw
            // handle is available, not a WPF Window.
            helper.Owner = this._parentHwnd;
            WPFCommonControls.ViewModel.SaveDialogViewModel viewModel = ((WPFCommonControls.ViewModel.SaveDialogViewModel)(saveDialog.DataContext));
            viewModel.AllowNetworkSave = this._saveToNetworkEnabled;
            viewModel.SaveToDatabase = this._openedFromDatabase;
            viewModel.SaveToNetwork = (this._saveToNetworkEnabled && this._saveToNetworkEnabled);
            bool? result = saveDialog.ShowDialog();
            CBusLogicModel.Interface.SaveUnitPromptResult retVal = new CBusLogicModel.Interface.SaveUnitPromptResult();
            retVal.Save = result;
            retVal.SaveToDatabase = viewModel.SaveToDatabase;
            retVal.SaveToNetwork = viewModel.SaveToNetwork;
            retVal.SaveEntireUnit = viewModel.EntireUnit;
            return retVal;
        }
        
        /// <summary>
        /// Resets the unit's load and save progress, then runs action inside a progress dialog
        /// owned by the host window. reportProgress is passed by ref, so the dialog can assign the
        /// delegate the caller gets back. The result is TaskSucceed, read after StartTask returns.
        /// </summary>
        public bool StartTimeConsumingWork(string caption, System.Func<bool> action, ref System.Action<int> reportProgress) {
            this._unitController.Unit.ResetLoadSaveProgress();
            WPFCommonControls.ProgressDialog progressDialog = new WPFCommonControls.ProgressDialog(action, ref reportProgress, caption);
            global::System.Windows.Interop.WindowInteropHelper helper = new global::System.Windows.Interop.WindowInteropHelper(progressDialog);
            helper.Owner = this._parentHwnd;
            progressDialog.StartTask();
            return progressDialog.TaskSucceed;
        }
        
        /// <summary>
        /// Stores LoadingData as true, maps every view model from the unit, and then stores it as
        /// false. Each step stores a new NotifyingObject. If MapFromModel throws, the flag stays
        /// true.
        /// </summary>
        public void RefreshData() {
            this._dictionaryViewModel.Dictionary["LoadingData"] = new MVVMBase.NotifyingObject(true);
            this._dictionaryViewModel.MapFromModel(this._unitController.Unit);
            this._dictionaryViewModel.Dictionary["LoadingData"] = new MVVMBase.NotifyingObject(false);
        }
        
        /// <summary>
        /// Works like the other overload, but remaps only the view model under vmKey, for example
        /// "ChannelsTab".
        /// </summary>
        public void RefreshData(string vmKey) {
            this._dictionaryViewModel.Dictionary["LoadingData"] = new MVVMBase.NotifyingObject(true);
            this._dictionaryViewModel.MapFromModel(this._unitController.Unit, vmKey);
            this._dictionaryViewModel.Dictionary["LoadingData"] = new MVVMBase.NotifyingObject(false);
        }
        
        /// <summary>
        /// Copies the view model values back into the unit. No validation happens here.
        /// </summary>
        public void FlushData() {
            this._dictionaryViewModel.MapToModel(this._unitController.Unit);
        }
        
        /// <summary>
        /// Validates each ViewModelBase entry in dictionary order and stops at the first failure,
        /// showing its message with the tab in the title. For example, errorTab 3 gives "Error -
        /// 3". Only when every entry passes is the unit saved, and the dialog closes only if
        /// SaveUnit returns true.
        /// </summary>
        private void OkButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            int errorTab = -1;
            string errorMsg = null;
            foreach (var o in this._dictionaryViewModel.Dictionary.Values)
            {
                var vm = o.Value as MVVMBase.ViewModelBase;
                if (vm != null)
                {
                    if (!vm.Validate(out errorTab, out errorMsg))
                    {
                            System.Windows.MessageBox.Show(errorMsg, "Error - " + errorTab, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return;
                    }
                }
            }
            bool okPressed = this._unitController.SaveUnit();
            if (okPressed) {
                this.CloseForm();
            }
        }
        
        private void CancelButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            this.CloseForm();
        }
        
        /// <summary>
        /// Runs the same validation as OK, but saves without closing and ignores what SaveUnit
        /// returns.
        /// </summary>
        private void ApplyButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            int errorTab = -1;
            string errorMsg = null;
            foreach (var o in this._dictionaryViewModel.Dictionary.Values)
            {
                var vm = o.Value as MVVMBase.ViewModelBase;
                if (vm != null)
                {
                    if (!vm.Validate(out errorTab, out errorMsg))
                    {
                            System.Windows.MessageBox.Show(errorMsg, "Error - " + errorTab, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return;
                    }
                }
            }
            this._unitController.SaveUnit();
        }
        
        private void HelpButtonClick(object sender, System.Windows.RoutedEventArgs e) {
        }
        
        /// <summary>
        /// Asks for confirmation first, and answering No changes nothing. After a successful
        /// ResetUnit the view is remapped from the unit. Both a failed reset and a refresh that
        /// throws show the same error message.
        /// </summary>
        private void ResetButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            if ((global::System.Windows.Forms.MessageBox.Show(("Are you sure you want to reset this unit back to its default settings?\r\n\r\nYou must save" +
                        " this unit for the reset to take effect."), "Warning - 20029", global::System.Windows.Forms.MessageBoxButtons.YesNo, global::System.Windows.Forms.MessageBoxIcon.Warning) 
                        == global::System.Windows.Forms.DialogResult.No)) {
                return;
            }
            bool resetSuccessful = this._unitController.ResetUnit();
            if ((resetSuccessful == false)) {
                global::System.Windows.Forms.MessageBox.Show(("Unit Reset failed\r\n\r\nYou may need to close and reopen this unit GUI or try Unit Rese" +
                            "t in Global Programmming."), "Error - 20132", global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            try {
                this.RefreshData();
                global::System.Windows.Forms.MessageBox.Show("Unit programming has been successfully reset.", "Information - 20030", global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch (global::System.Exception exc) {
                global::System.Windows.Forms.MessageBox.Show(("Unit Reset failed\r\n\r\nYou may need to close and reopen this unit GUI or try Unit Rese" +
                            "t in Global Programmming."), "Error - 20132", global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        
        private void TemplatesButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            // The template dialog is given RefreshData as its refresh delegate, so invoking that
            // delegate remaps the view from the unit while the dialog is open.
            MellaVik.RefreshDialogDelegate dialogRefreshDelegate = new MellaVik.RefreshDialogDelegate(this.RefreshData);
            MellaVik.TemplateDialog templateDialog = new MellaVik.TemplateDialog(this._unitController.Unit, dialogRefreshDelegate);
            templateDialog.ShowDialog();
        }
        
        private void CloseForm() {
            // Closing is left to the host. If the host does not implement ICloseDialog, nothing
            // happens and the dialog stays open.
            if (this.Host is ICloseDialog) {
                (this.Host as ICloseDialog).CloseDelphiUnitDialog();
            }
        }
        
        private void TabItem_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
        }
        
        private void UnitIdentificationTab_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            // WPF reports F10 in SystemKey rather than Key, so this check catches F10 here. The
            // scan is requested only from a host that implements the barcode interface.
            if ((e.SystemKey == global::System.Windows.Input.Key.F10)) {
                if (this.Host is HydraCommon.ICBusNetworkGlobalDelphiPopUps) {
                    string serialNumber = default(string);
                    string catalogNumber = default(string);
                    (this.Host as HydraCommon.ICBusNetworkGlobalDelphiPopUps).BarCodeScan(out serialNumber, out catalogNumber);
                    // An empty result leaves the current value in place. The scanned serial number
                    // goes to SerialNumber and the catalog number to CatalogNumber.
                    if (!string.IsNullOrEmpty(serialNumber)) {
                        ((MellaVik.ViewModel.UnitIdentificationTab.UnitIdentificationTabVM)this._dictionaryViewModel.Dictionary["UnitIdentificationTab"].Value).SerialNumber = serialNumber;
                    }
                    if (!string.IsNullOrEmpty(catalogNumber)) {
                        ((MellaVik.ViewModel.UnitIdentificationTab.UnitIdentificationTabVM)this._dictionaryViewModel.Dictionary["UnitIdentificationTab"].Value).CatalogNumber = catalogNumber;
                    }
                }
                // The key is marked handled whether or not a scan took place, which stops F10 from
                // routing any further.
                e.Handled = true;
            }
        }
    }
}
