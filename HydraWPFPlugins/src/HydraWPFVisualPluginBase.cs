/*
 * Base for the Hydra visual plugins that show unit dialogs inside a host window.
 * OnCreateUnitDialog stores the project, the network address, the parent window handle and the
 * read-only state, then opens the C-Gate connection and project. Derived dialogs call it first and
 * set _unitController and _saveToNetworkEnabled afterwards. SaveUnitPrompt and
 * StartTimeConsumingWork both rely on that controller and on the stored handle. The button
 * handlers and the Set*BtnEnable methods are empty stubs for derived classes, except Cancel, which
 * calls CloseForm.
 */
using CBusLogicModel.Interface;
using MVVMBase.DictionaryViewModel;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using RemObjects.Hydra.WPF;
using System;
using System.Windows;
using CBusLogicModel.Logic;
using CBusLogicModel.Units;
using CBusLogicModel;
using System.Windows.Interop;
using HydraCommon;
using WPFCommonControls.ViewModel;
using WPFCommonControls;
using CBusLogicModel.CBusObjects.BaseObjects;

namespace HydraWPFPlugins
{
    public class HydraWPFVisualPluginBase : VisualPlugin, IUserInterface
    {

        #region Private/Protected Attributes  
        /// <summary>
        /// True when the unit was opened from the database; SaveUnitPrompt picks its branch on this
        /// value.
        /// </summary>
        protected bool _openedFromDatabase = false;
        /// <summary>
        /// Set by derived dialogs; SaveUnitPrompt uses it as the starting network-save choice.
        /// </summary>
        protected bool _saveToNetworkEnabled = false;
        protected IntPtr _parentHwnd = new IntPtr();
        protected CBusBaseUnitController _unitController;
        /// <summary>
        /// Both stay Collapsed unless a derived class changes them, and both are copied to the save
        /// dialog's view model.
        /// </summary>
        protected Visibility _showChangeSaveOpt = Visibility.Collapsed;
        protected Visibility _showEntireSaveOpt = Visibility.Collapsed;
        #endregion  
        #region Public Properties  
        public string ProjectName { get; set; }
        public string NetworkAddrStr { get; set; }
        public bool IsNetworkOpen { get; set; }
        #endregion  
        #region Methods  
        public HydraWPFVisualPluginBase()
        {
        }

        /// <summary>
        /// Returns false before any connection is made when portNumber is not an integer, e.g.
        /// "abc" or an empty string. Otherwise it returns true only if C-Gate reports OK for using
        /// the project.
        /// </summary>
        public virtual bool OnCreateUnitDialog(string projectName, string networkAddress, string unitAddress, bool databaseUnit, string connectionAddress, string portNumber, string unitCaption, int hwnd, bool isReadOnly, string parameters)
        {
            _openedFromDatabase = databaseUnit;
            ProjectName = projectName;
            NetworkAddrStr = networkAddress;
            this._parentHwnd = new System.IntPtr(hwnd);
            this.SavingEnabled = !isReadOnly;
            int portNumInt;
            if (!int.TryParse(portNumber, out portNumInt))
                return false;

            CBusNetworkGlobalManager.SetCGateConnection(connectionAddress, portNumInt, true);
            return CBusLogicModel.CGateCommunicatorFactory.useProject(projectName).Status == SharpCGateCommunicator.ResultStatus.OK;
        }

        public virtual bool AbleOpenInCSharpWizard(bool showWarning)
        {
            return true;
        }

        public virtual bool HideDelphiTitleBar()
        {
            return false;
        }

        #region Method Stubs  
        public virtual bool OnCloseUnitDialog()
        {
            return true;
        }

        public virtual void SetOkBtnEnable(bool enable)
        {
        }

        public virtual void SetApplyBtnEnable(bool enable)
        {
        }

        public virtual void SetResetBtnEnable(bool enable)
        {
        }

        public virtual void SetTemplateBtnEnable(bool enable)
        {
        }
        #endregion  
        /// <summary>
        /// Opens the save dialog, owned by the parent window, and sets its choices from where the
        /// unit was opened. For a unit opened from the network, network save is always allowed and
        /// selected. Database save is then allowed only when the database UnitType is empty or
        /// equals the unit's type, and its warning shows exactly when the two differ. For a unit
        /// opened from the database, database save is always selected. Network save is then allowed
        /// only when the network is open and the C-Gate Type equals the unit's type, and its
        /// warning shows for a non-empty type that differs.
        /// </summary>
        public ISaveUnitPromptResult SaveUnitPrompt()
        {
            SaveDialog dlg = new SaveDialog { Host = this.Host };
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(dlg);
            windowInteropHelper.Owner = this._parentHwnd;

            SaveDialogViewModel vm = (SaveDialogViewModel)dlg.DataContext;
            vm.AllowNetworkSave = _saveToNetworkEnabled;
            vm.SaveToDatabase = _openedFromDatabase;
            vm.SaveToNetwork = _saveToNetworkEnabled;
            vm.IsNetworkConnected = _unitController.Network.IsNetworkOpen;
            vm.ShowChangesSaveOpt = _showChangeSaveOpt;
            vm.ShowEntireSaveOpt = _showEntireSaveOpt;



            CBusNetwork net = CBusNetworkGlobalManager.GetNetwork(ProjectName, NetworkAddrStr) as CBusNetwork;
            if (net != null)
            {
                this.IsNetworkOpen = net.IsNetworkOpen;
            }
            else
            {
                this.IsNetworkOpen = false;
            }
            
            if (!_openedFromDatabase)
            {
                vm.AllowNetworkSave = true;
                vm.SaveToNetwork = true;
                vm.ShowNTSaveWarning = Visibility.Hidden;
                // The path is built as "//" + project + "/" + network address + "/p/" + unit
                // address, so project P, network 254 and unit 12 give "//P/254/p/12".
                var networkDBType = CGateCommunicatorFactory.DBGet("//" + _unitController.Network.ProjectName +
                    "/" + _unitController.Network.Address + "/p/" + _unitController.Unit.StrUnitAddress, "UnitType");
                if ((!string.IsNullOrEmpty(networkDBType)) && (networkDBType != _unitController.Unit.UnitType))
                {
                    vm.AllowDBSave = false;
                    vm.SaveToDatabase = false;
                }
                else
                {
                    vm.AllowDBSave = true;
                    vm.SaveToDatabase = true;
                }
                if (((!vm.SaveToDatabase) &&
                   (!string.IsNullOrEmpty(networkDBType)) && (networkDBType != _unitController.Unit.UnitType)))
                    vm.ShowDBSaveWarning = Visibility.Visible;
                else
                    vm.ShowDBSaveWarning = Visibility.Hidden;
            }
            else
            {
                vm.SaveToDatabase = true;
                vm.AllowDBSave = true;
                vm.ShowDBSaveWarning = Visibility.Hidden;
                var networkNetType = CGateCommunicatorFactory.Get("//" + _unitController.Network.ProjectName +
                    "/" + _unitController.Network.Address + "/p/" + _unitController.Unit.StrUnitAddress, "Type");
                if ((IsNetworkOpen &&
                   (!string.IsNullOrEmpty(networkNetType)) && (networkNetType == _unitController.Unit.UnitType)))
                {
                    vm.AllowNetworkSave = true;
                    vm.SaveToNetwork = true;
                }
                else
                {
                    vm.AllowNetworkSave = false;
                    vm.SaveToNetwork = false;
                }
                if ((!vm.SaveToNetwork &&
                   (!string.IsNullOrEmpty(networkNetType)) && (networkNetType != _unitController.Unit.UnitType)))
                    vm.ShowNTSaveWarning = Visibility.Visible;
                else
                    vm.ShowNTSaveWarning = Visibility.Hidden;
            }


            bool? res = dlg.ShowDialog();
            // Save carries ShowDialog's nullable result, so callers can receive true, false or
            // null. The host is told that the project XML changed after every prompt, whatever was
            // chosen.
            CBusLogicModel.Interface.SaveUnitPromptResult result = new CBusLogicModel.Interface.SaveUnitPromptResult { Save = res, SaveToDatabase = vm.SaveToDatabase, SaveToNetwork = vm.SaveToNetwork, SaveEntireUnit = vm.EntireUnit };
            ((this.Host as ICBusNetworkGlobalDelphiFunctions)).OnCSharpProjectXMLChanged(_unitController.Unit.Network.ProjectName);
            return result;
        }

        public virtual void FlushData()
        {
        }

        /// <summary>
        /// The unit's load/save progress is reset before the dialog starts. reportProgress is
        /// passed by reference to the dialog, and the return value is the dialog's TaskSucceed
        /// after StartTask.
        /// </summary>
        public bool StartTimeConsumingWork(string caption, Func<bool> action, ref Action<int> reportProgress)
        {
            this._unitController.Unit.ResetLoadSaveProgress();
            ProgressDialog dlg = new ProgressDialog(action, ref reportProgress, caption);
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(dlg);
            windowInteropHelper.Owner = this._parentHwnd;
            dlg.StartTask();
            return dlg.TaskSucceed;
        }
        #endregion  




        #region Properties  
        public bool SavingEnabled { get; set; }
        #endregion

        protected virtual void OkButtonClick(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            CloseForm();
        }

        protected virtual void ApplyButtonClick(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void HelpButtonClick(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void ResetButtonClick(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void TemplatesButtonClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The C-Gate connection is closed before the host is asked to close the dialog. A host
        /// without IVisualCSharpToDelphi only gets the connection closed.
        /// </summary>
        protected virtual void CloseForm()
        {
            CBusLogicModel.CGateCommunicatorFactory.CloseConnection();
            if (this.Host is IVisualCSharpToDelphi)
            {
                var  host = this.Host as  IVisualCSharpToDelphi;
                host.CloseDelphiUnitDialog();
            }

        }
    }
}
