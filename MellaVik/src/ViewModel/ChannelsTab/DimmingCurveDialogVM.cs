/*
 * Backs the modal dialog that edits a dimming curve, held as a MonotonousDimmingPointCollection
 * that starts as a straight line from (0,1) to (255,255). AttachToDialog copies the current points
 * as a backup, binds this object to the dialog and blocks in ShowDialog until it closes. The save
 * command closes and drops the backup, while the plain close command closes and puts the backup
 * back as DimmingPointColl. The help command passes HelpId to the supplied interface when one was
 * given.
 */
using System.Windows.Input;
using MellaVik.Mapping;
using MellaVik.BaseViewModels;
using HydraCommon;
using MVVMBase;
using MVVMBase.SharedControl;
using WPFCommonControls;

namespace MellaVik.ViewModel.ChannelsTab
{
    public class DimmingCurveDialogVM : DimarVMBase
    {
        #region ICommand

        #region CommandProperties

        private ICommand _closeSaveDcDialog;
        private ICommand _closeDcDialog;

        public ICommand CloseSaveDCDialog
        {
            get { return _closeSaveDcDialog ?? (_closeSaveDcDialog = new CommandBase(CloseSave)); }
            set { _closeSaveDcDialog = value; }
        }

        public ICommand CloseDCDialog
        {
            get { return _closeDcDialog ?? (_closeDcDialog = new CommandBase(CloseOnly)); }
            set { _closeDcDialog = value; }
        }

        private ICommand _helpCmd;
        public ICommand HelpCmd
        {
            get { return _helpCmd ?? (_helpCmd = new CommandBase(GoHelp)); }
            set { _helpCmd = value; }
        }

        #endregion CommandProperties

        #region CommandAction
        // Close dialog
        private DimmingCurveDialog _dialog;
        private void CloseSave(object obj)
        {
            if (_dialog == null)
                return;

            _dialog.Close();
            // Dropping the backup keeps the edits made in the dialog.
            _backupOfDimmingPointColl = null;
        }

        private void CloseOnly(object obj)
        {
            if (_dialog == null)
                return;

            _dialog.Close();
            // Replaces the edited collection with the copy taken in AttachToDialog, discarding the
            // dialog's edits.
            DimmingPointColl = _backupOfDimmingPointColl;
        }

        private void GoHelp(object o)
        {
            // With no interface supplied, the help command does nothing.
            if (_delphiIntr != null)
                _delphiIntr.ShowDelphiHelp(HelpId);
        }

        #endregion CommandAction

        #endregion ICommand

        #region Prop

        public MonotonousDimmingPointCollection DimmingPointColl { get; set; }

        private string _category;
        /// <summary>
        /// Category string, e.g. Channel 1 , Preset Up/Dn
        /// </summary>
        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
                // Only the title is refreshed, since that is what the category feeds; e.g.
                // "Channel 1" gives "Edit Dimming Curve Channel 1".
                OnPropertyChanged<string>(() => DlgTitle);
            }
        }

        /// <summary>
        /// Title of dialog
        /// </summary>
        public string DlgTitle
        {
            get { return "Edit Dimming Curve " + Category; }
        }

        #endregion Prop

        #region Data

        #region Data for Help

        private ICBusNetworkGlobalDelphiFunctions _delphiIntr;

        #endregion Data for Help

        private MonotonousDimmingPointCollection _backupOfDimmingPointColl;
        #endregion Data

        #region Contructors

        public DimmingCurveDialogVM(PelreNexConf conf, ICBusNetworkGlobalDelphiFunctions delphiIntr)
            : base()
        {
            Conf = conf;
            _delphiIntr = delphiIntr;

            // Keeps a collection that is already present, otherwise starts an empty one for
            // Initialize to fill.
            DimmingPointColl = DimmingPointColl ?? new MonotonousDimmingPointCollection();
            Initialize();
        }

        #endregion Contructors

        #region Methods

        public sealed override void Initialize()
        {
            // Clearing first means repeated calls reset the curve to its two end points instead of
            // adding more.
            DimmingPointColl.Clear();
            DimmingPointColl.AddPoint(new MonotonousUpDimmingPoint() { X = 0, Y = 1 });
            DimmingPointColl.AddPoint(new MonotonousUpDimmingPoint() { X = 255, Y = 255 });
        }

        public void AttachToDialog(DimmingCurveDialog dlg)
        {
            // The backup must be taken before ShowDialog, which does not return until the dialog
            // closes, and both close commands run while it is still open.
            _backupOfDimmingPointColl = new MonotonousDimmingPointCollection(DimmingPointColl);
            _dialog = dlg;
            dlg.DataContext = this;
            dlg.ShowDialog();
        }
        #endregion Methods

    }
}
