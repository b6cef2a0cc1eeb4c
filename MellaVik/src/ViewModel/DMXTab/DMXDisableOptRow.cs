/*
 * Summarises a channel's DMX-disable behaviour as two display strings and opens the DMX channel
 * options dialog to edit it. IsDmxOnDMXDisable picks the behaviour text in DisableOpt, and
 * Duration together with that flag gives the DisableDuration text. EditDDO copies the current
 * state into one reused DMXChannelOptionsVM, gives the dialog the window at MainWinHnd as owner
 * and shows it modally; saving in the dialog writes back through IsDmxOnDMXDisable and Duration.
 */
using System;
using System.Linq;
using System.Windows.Input;

using MellaVik.Mapping;
using MVVMBase;
using System.Windows.Interop;
using System.Windows;

namespace MellaVik.ViewModel.DMXTab
{
    public class DMXDisableOptRow : ViewModelBase
    {
        #region Data

        #region For Dialog
        readonly PelreNexConf DimarConf;

        /// <summary>
        /// Native handle of the owning window, used by EditDDO to place the dialog.
        /// </summary>
        public IntPtr MainWinHnd { get; set; }

        private bool _isDmxOnDmxDisable;
        /// <summary>
        /// Value of RadioBtn in Dialog flag: DMX on DMX Disable
        /// </summary>
        public bool IsDmxOnDMXDisable
        {
            get { return _isDmxOnDmxDisable; }
            set 
            { 
                _isDmxOnDmxDisable = value;
                OnPropertyChanged<string>(() => DisableOpt);
            }
        }
        
        public string DisableOpt
        {
            get
            {
                if (IsDmxOnDMXDisable)
                    return "Update C-Bus Level from DMX on DMX Disable"; 
                else
                    return "Apply C-Bus Level to Channel on DMX Disable"; 
            }           
        }

        /// <summary>
        /// Holds a ramp rate when updating C-Bus from DMX, otherwise a fade time.
        /// </summary>
        private int _duration; // unit: s
        public int Duration 
        {
            get { return _duration; }
            set
            {
                _duration = value;
                OnPropertyChanged<string>(() => DisableDuration);
            } 
        }

        public string DisableDuration
        {
            get
            {
                // "Instant" is shown only for a zero ramp rate; a zero fade time in the other mode
                // shows "0 secs".
                return (IsDmxOnDMXDisable && _duration == 0) ?
                    "Instant"
                    : _duration + " secs";
            }
        }

        #endregion For Dialog

        #endregion Data

        public DMXDisableOptRow(PelreNexConf conf)
            : base()
        {
            DimarConf = conf;
            Initialize();
        }

        public sealed override void Initialize()
        {
            IsDmxOnDMXDisable = true;
            // Defaults to updating C-Bus from DMX, with Duration taken from the ramp-rate map
            // entry whose Key is the configured default DMX disable ramp rate.
            Duration = DimarConf.GetCBusRampRateMap().Where(x => x.Key == DimarConf.DefaultDMXDisableRampRate()).FirstOrDefault().Value;
        }

        #region ICommand Implementation

        /// <summary>
        /// Created once on first edit and reused, so its ramp rate combo keeps its items across
        /// openings.
        /// </summary>
        DMXChannelOptionsVM _dmxCOVM;
        ICommand _editDdo;
        public ICommand EditDDO
        {
            get { return _editDdo ?? (_editDdo = new CommandBase(EditDDOProc)); }
            set { _editDdo = value; }
        }

        private void EditDDOProc(object obj)
        {
            _dmxCOVM = _dmxCOVM ?? new DMXChannelOptionsVM(DimarConf);
            _dmxCOVM.IsDMXOnDisable = IsDmxOnDMXDisable;
            // Only the control for the current mode is loaded from Duration, matching how the
            // dialog writes Duration back on save.
            if(IsDmxOnDMXDisable) // On, Update C-Bus from DMX
                _dmxCOVM.DMXRampRateVM.Select(Duration);
            else // Off, Apply C-Bus Level to Channel
                _dmxCOVM.DMXFadeTime = Duration;

            _dmxCOVM.ParentVM = this;

            DMXChannelOptionsDialog dmxCoDlg = new DMXChannelOptionsDialog() 
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // Setting the owner through the native handle lets CenterOwner center the dialog over
            // that window.
            new WindowInteropHelper(dmxCoDlg).Owner = MainWinHnd;

            _dmxCOVM.AttachToDialog(dmxCoDlg);
        }

        #endregion ICommand Implementation
    }
}
