/*
 * Backs one recovery dialog for a single type: titles built from the type name, a Value to apply,
 * and Edit and Cancel commands. AttachToDialog makes it the dialog's DataContext and remembers the
 * dialog so either command can close it. Edit first copies Value into that type's column in every
 * row of the owning tab.
 */
using System.Windows.Input;
using MVVMBase;

namespace MellaVik.ViewModel.FadeTimesTab
{
    public class RecoveryDialogVM : ViewModelBase
    {
        private FadeTimesTabRecoveryDialog _dialog;
        public string RecoveryType;
        public CBusFadeTimesTabVM FadeTimesTabVm;

        private ICommand _editRecoveryFadeTime;
        private ICommand _cancelRecoveryFadeTime;

        public string Title0 { get; set; }
        public string Title1 { get; set; }
        public string Title2 { get; set; }

        public int Value { get; set; }

        public RecoveryDialogVM(string type, CBusFadeTimesTabVM fadeTimesTabVM)
        {
            RecoveryType = type;
            // For the Global type this gives "Edit Global Recovery Fade Time", the same text with
            // a colon, and "Global Recovery Fade Time".
            Title0 = "Edit " + type + " Recovery Fade Time";
            Title1 = Title0 + ":";
            Title2 = type + " Recovery Fade Time";
            FadeTimesTabVm = fadeTimesTabVM;
        }

        #region command

        public ICommand EditRecoveryFadeTime
        {
            get
            {
                return _editRecoveryFadeTime ??
                        (_editRecoveryFadeTime = new CommandBase(OnEditRecoveryFadeTime));
            }
            set { _editRecoveryFadeTime = value; }
        }

        public ICommand CancelRecoveryFadeTime
        {
            get
            {
                return _cancelRecoveryFadeTime ??
                        (_cancelRecoveryFadeTime = new CommandBase(OnCancelRecoveryFadeTime));
            }
            set { _cancelRecoveryFadeTime = value; }
        }

        private void OnCancelRecoveryFadeTime(object obj)
        {
            if (_dialog != null)
            {
                _dialog.Close();
            }
        }

        /// <summary>
        /// Writes one value into every channel's column for RecoveryType, then closes the dialog;
        /// without an owning tab it only closes.
        /// </summary>
        public void OnEditRecoveryFadeTime(object obj)
        {
            if (FadeTimesTabVm != null)
            {
                foreach (var row in FadeTimesTabVm.ChannelFadeTimesColl)
                {
                    row.FadeTime[CBusFadeTimesTabVM.RecoveryTabDataGridColumnsName[RecoveryType]] = Value;

                }
            }

            if (_dialog != null)
            {
                _dialog.Close();
            }
        }

        #endregion

        /// <summary>
        /// Each attach replaces the remembered dialog, so the commands act on the most recently
        /// attached one.
        /// </summary>
        public void AttachToDialog(FadeTimesTabRecoveryDialog recoveryDialog)
        {
            _dialog = recoveryDialog;
            if (recoveryDialog != null)
            {
                recoveryDialog.DataContext = this;
            }
        }
    }
}
