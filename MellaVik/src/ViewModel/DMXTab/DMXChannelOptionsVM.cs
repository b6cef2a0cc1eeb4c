/*
 * Backs the DMX channel options dialog, where the user picks one of two exclusive behaviours on
 * DMX disable and its timing. IsDMXOnDisable and IsChannelOnDMXDisable are two views of one flag,
 * so a radio button bound to each stays exclusive. On save the choice is written back to the
 * owning DMXDisableOptRow: the selected ramp rate when updating C-Bus from DMX, otherwise the fade
 * time. Closing without saving leaves the parent untouched.
 */
using System.Windows.Input;

using MellaVik.Mapping;
using MVVMBase;
using MVVMBase.BaseViewModels;

namespace MellaVik.ViewModel.DMXTab
{
    class DMXChannelOptionsVM : ViewModelBase
    {
        #region Prop

        public DMXDisableOptRow ParentVM { get; set; }

        private DMXChannelOptionsDialog _dialog;

        private PelreNexConf DimarConf;

        private bool _isDmxOnDisable;
        /// <summary>
        /// Value of RadioBtn in Dialog flag: DMX on DMX Disable
        /// </summary>
        public bool IsDMXOnDisable
        {
            get { return _isDmxOnDisable; }
            set 
            { 
                _isDmxOnDisable = value;
                OnPropertyChanged<bool>(() => IsDMXOnDisable);
                // The second property is derived from the same field, so both are raised to keep
                // the pair of radio buttons in step.
                OnPropertyChanged<bool>(() => IsChannelOnDMXDisable);
            }
        }

        /// <summary>
        /// The other radio button: apply the C-Bus level to the channel on DMX disable.
        /// </summary>
        public bool IsChannelOnDMXDisable
        {
            get { return !IsDMXOnDisable; }
            // Assigning true here clears the DMX-on-disable flag, and false sets it.
            set { IsDMXOnDisable = !value; }
        }

        private int _dmxFadeTime;
        /// <summary>
        /// Fade time used when applying C-Bus Level to Channel on DMX Disable
        /// </summary>
        public int DMXFadeTime
        {
            get { return _dmxFadeTime; }
            set
            {
                _dmxFadeTime = value;
                OnPropertyChanged<int>(() => DMXFadeTime); 
            }
        }

        public DMXRampRateComboVM DMXRampRateVM { get; set; }

        #endregion Prop

        #region Contructors

        public DMXChannelOptionsVM(PelreNexConf conf)
            : base()
        {
            DimarConf = conf;
            DMXRampRateVM = new DMXRampRateComboVM();
        }

        #endregion Contructors

        #region Methods

        public override void Initialize()
        {
            // Sets the fade time to the configuration's default DMX off fade time.
            DMXFadeTime = DimarConf.DefaultDMXOffFadeTime();
        }

        public void AttachToDialog(DMXChannelOptionsDialog dialog)
        {
            _dialog = dialog;
            _dialog.DataContext = this;
            // ShowDialog blocks until one of the close commands closes the dialog.
            _dialog.ShowDialog();
        }

        #endregion Methods

        #region ICommand

        private ICommand _closeSaveDialog, _closeDialog;

        public ICommand CloseSaveDialog
        {
            get { return _closeSaveDialog ?? (_closeSaveDialog = new CommandBase(CloseAndSave)); }
            set { _closeSaveDialog = value; }
        }

        public ICommand CloseDialog
        {
            get { return _closeDialog ?? (_closeDialog = new CommandBase(CloseOnly)); }
            set { _closeDialog = value; }
        }

        private void CloseAndSave(object obj)
        {
            if (_dialog == null)
                return;

            _dialog.Close();

            // Without a parent the dialog simply closes and the choice is not stored anywhere.
            if (ParentVM != null)
            {
                ParentVM.IsDmxOnDMXDisable = IsDMXOnDisable;
                // Duration holds a ramp rate in one mode and a fade time in the other, e.g. ramp
                // rate 30 chosen gives Duration 30.
                ParentVM.Duration = IsDMXOnDisable ? DMXRampRateVM.GetSelected() : DMXFadeTime;
            }
        }

        private void CloseOnly(object obj)
        {
            if (_dialog == null)
                return;

            _dialog.Close();
        }

        #endregion ICommand
    }
}
