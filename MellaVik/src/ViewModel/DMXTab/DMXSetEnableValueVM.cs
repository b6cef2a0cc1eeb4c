#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using MellaVik.Mapping;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using GlobalCommon;
using HydraCommon;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.SharedControl;

#endregion

namespace MellaVik.ViewModel.DMXTab
{
    /// <summary>
    /// View model for the dialog that picks the four level values that switch DMX channel sets on;
    /// each of its four level combos shares one filter so a level picked in one combo is not
    /// offered in the others.
    /// </summary>
    public class DMXSetEnableValueVM : ViewModelBase
    {
        #region Properties

        private string _currentNetworkVarName;

        public string CurrentNetworkVarName
        {
            set
            {
                if (string.Equals(_currentNetworkVarName, value)) return;
                _currentNetworkVarName = value;
                OnPropertyChanged(() => CurrentNetworkVarName);
            }
            get
            {
                return _currentNetworkVarName;
            }
        }

        public List<CBusLevelVM> CBusLevelVMList { set; get; }

        /// <summary>
        /// filtering the next selection to avoid the same groups have been selected for more than a single combo selection
        /// </summary>
        private readonly BitArray _levelFilter;
        #endregion

        #region Constructor

        public DMXSetEnableValueVM()
        {
            // Every level starts allowed; the filter holds MaxLevel + 1 entries, so a level address
            // up to MaxLevel is used directly as an index.
            _levelFilter = new BitArray(PelreNexConst.GetInstance().MaxLevel + 1, true);//by defaul assume all group values are allowed at all directly after instantiation of this object
            CBusLevelVMList = new List<CBusLevelVM>();
            for (var i = 0; i < 4; i++)
            {
                var vm = new CBusLevelVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance()) //create a new viewmodel
                {
                    AddressFilter = _levelFilter, //filters the level group values
                };
                vm.SelectItemHandler += ValueSet1OnSelectItemHandler; //all the entries list wait for this call back to update the filter
                CBusLevelVMList.Add(vm); //add to combo group viewmodel lsit
            }
            // One backup slot per level combo, filled when the dialog opens and replayed on
            // cancel.
            _backupValueSets = new int[CBusLevelVMList.Count];
        }
        #endregion
        
        internal void SetCBus(CBusApplication app, CBusGroup gp, ICBusNetworkGlobalDelphiFunctions delphiInterface)
        {
            foreach (var vm in CBusLevelVMList) //iterate among VMs
            {
                vm.DelphiInterface = delphiInterface;
                vm.CurrentCBusApplication = app;
                vm.CurrentCBusGroup = gp;
            }
        }
        
        #region Handlers

        /// <summary>
        /// Keeps the shared filter in step with selections: the old level is freed and the new one
        /// reserved, then the other combos rebuild their lists so the reserved level drops out of
        /// them.
        /// </summary>
        private void ValueSet1OnSelectItemHandler(object sender, PropertyChangedEventArgsWithValue<ComboItem<CBusLevel, string>> e)
        {
            if (e == null) return;
            var oldLevel = e.OldValue; //retrieve the previous group value
            var newLevel = e.NewValue; //retrieve the newly selected group
            if (oldLevel != null)
                _levelFilter[oldLevel.Item.AddressAsInt] = true; //force the previous selected group to be true
            if (newLevel != null)
                _levelFilter[newLevel.Item.AddressAsInt] = false; //force the currently selected group to be false
            //iterate all the group selection except the one that has raised the select event
            foreach (var cb in CBusLevelVMList.Where(vm => vm != sender))
            {
                cb.RefreshDataList(); //refresh the group list accordingly
            }
        }

        #endregion

        #region Command


        public ICommand CloseSaveDialog
        {
            set { _closeSaveDialog = value; }
            get
            {
                return _closeSaveDialog ??
                       (_closeSaveDialog = new CommandBase(CloseAndSave));
            }
        }

        private ICommand _closeSaveDialog;
        private ICommand _closeDialog;
        private DMXSetEnableValueDialog _dialog;
        private readonly int[] _backupValueSets;
        /// <summary>
        /// Closes only when at least one level is assigned; otherwise the dialog stays open with an
        /// error box.
        /// </summary>
        private void CloseAndSave(object obj)
        {
            if (_dialog == null) return;
            int errId;
            string errMsg;
            if (!Validate(out errId, out errMsg)) //avoid closing when the message is not valid
            {
                WinUtil.FindAndMoveMsgBox("Error - " + errId);
                Xceed.Wpf.Toolkit.MessageBox.Show(errMsg, "Error - " + errId, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            _dialog.Close(); //close the window
        }

        public ICommand CloseDialog
        {
            set { _closeDialog = value; }
            get
            {
                return _closeDialog ??
                       (_closeDialog = new CommandBase(CloseOnly));
            }
        }
        /// <summary>
        /// Cancel path: each combo is put back to the address it held when the dialog opened, so
        /// edits made in the dialog are dropped.
        /// </summary>
        private void CloseOnly(object obj)
        {
            if (_backupValueSets == null) return;
            for (var i = 0; i < CBusLevelVMList.Count; i++)
            {
                CBusLevelVMList[i].Select(_backupValueSets[i], true);//restore the changes to cover the ones got discarded
            }
            if (_dialog == null) return;
            _dialog.Close(); //close the window
        }

        /// <summary>
        /// Snapshots each combo's current address before showing the dialog; an empty selection is
        /// stored as UnusedAddrInt so cancel can restore "nothing selected".
        /// </summary>
        public void AttachToDialog(DMXSetEnableValueDialog dialog)
        {
            _dialog = dialog;
            _dialog.DataContext = this;
            var windowInteropHelper = new WindowInteropHelper(_dialog);
            for (var i = 0; i < CBusLevelVMList.Count; i++)
            {
                var levelVM = CBusLevelVMList[i];
                levelVM.MainWinHnd = windowInteropHelper.Handle;
                var address = levelVM.ItemSelected == null || levelVM.ItemSelected.Item == null ? PelreNexConst.GetInstance().UnusedAddrInt : levelVM.ItemSelected.Item.AddressAsInt;
                _backupValueSets[i] = address;
            }
            // ShowDialog is modal, so the snapshot above stays valid for the whole edit session.
            _dialog.ShowDialog();//show dialog once it is assigned
        }


        #endregion

        #region ValidationHandling

        /// <summary>
        /// Valid when any one of the four levels is assigned; all four empty gives error 2066.
        /// </summary>
        public override bool Validate(out int errId, out string errMsg)
        {
            base.Validate(out errId, out errMsg);
            var valid = CBusLevelVMList.Any(x => x.GetSelected() != null);
            if (!valid)//at least one of the channel enable value need to be allocated
            {
                errId = 2066;
                errMsg = "None of the DMX Channel Set Enable Vaues have been assigned.";
            }
            return valid;
        }

        #endregion
    }
}
