/*
 * Holds the state behind the save dialog: the chosen destinations, whether to save the whole unit
 * or only changes, whether each destination is allowed, and which warnings and options are
 * visible. Each setter stores its value through the base class's SetProperty. The two destination
 * setters also announce a change to EnableOkBtn, which is computed from them and is true exactly
 * while at least one destination is chosen.
 */
using MVVMBase;
using System.Windows;

namespace WPFCommonControls.ViewModel
{
    public class SaveDialogViewModel : ViewModelBase
    {
        private bool _allowDbSave;
        private bool _saveToDatabase;
        private bool _saveToNetwork;
        private bool _entireUnit;
        private bool _changesOnly;
        private bool _isNetworkConnected;
        private bool _allowNetworkSave;

        /// <summary>
        /// Unassigned Visibility fields start as Visible, the enum's default; the constructor hides
        /// only the two warnings, so both save-option visibilities begin visible.
        /// </summary>
        private Visibility _showDbSaveWarning;
        private Visibility _showNtSaveWarning;
        private Visibility _showEntireSaveOpt;
        private Visibility _showChangesSaveOpt;

        public bool SaveToDatabase
        {
            get
            {
                return _saveToDatabase;
            }
            set
            {
                SetProperty(ref _saveToDatabase, value, () => SaveToDatabase);
                // EnableOkBtn has no field or setter, so without this notification a bound OK
                // button would keep its old enabled state.
                OnPropertyChanged(() => EnableOkBtn);
            }
        }

        public bool SaveToNetwork
        {
            get
            {
                return _saveToNetwork;
            }
            set
            { 
                SetProperty(ref _saveToNetwork, value, () => SaveToNetwork);
                OnPropertyChanged(() => EnableOkBtn);
            }
        }

        public bool EntireUnit
        {
            get
            {
                return _entireUnit;
            }
            set
            { 
                SetProperty(ref _entireUnit, value, () => EntireUnit);
            }
        }

        public bool ChangesOnly
        {
            get
            {
                return _changesOnly;
            }
            set
            { 
                SetProperty(ref _changesOnly, value, () => ChangesOnly);
            }
        }

        public bool IsNetworkConnected
        {
            get
            {
                return _isNetworkConnected;
            }
            set
            {
                SetProperty(ref _isNetworkConnected, value, () => IsNetworkConnected);
            }
        }

        public bool AllowNetworkSave
        {
            get
            {
                return _allowNetworkSave;
            }
            set
            {
                SetProperty(ref _allowNetworkSave, value, () => AllowNetworkSave);
            }
        }

        /// <summary>
        /// AllowDBSave starts true and AllowNetworkSave false; changing either does not touch
        /// SaveToDatabase or SaveToNetwork, so a destination already chosen stays chosen.
        /// </summary>
        public bool AllowDBSave
        {
            get
            {
                return _allowDbSave;
            }
            set
            {
                SetProperty(ref _allowDbSave, value, () => AllowDBSave);
            }
        }
        public Visibility ShowDBSaveWarning
        {
            get
            {
                return _showDbSaveWarning;
            }
            set
            {
                SetProperty(ref _showDbSaveWarning, value, () => ShowDBSaveWarning);
            }
        }
        public Visibility ShowNTSaveWarning
        {
            get
            {
                return _showNtSaveWarning;
            }
            set
            {
                SetProperty(ref _showNtSaveWarning, value, () => ShowNTSaveWarning);
            }
        }
        public Visibility ShowEntireSaveOpt
        {
            get
            {
                return _showEntireSaveOpt;
            }
            set
            {
                SetProperty(ref _showEntireSaveOpt, value, () => ShowEntireSaveOpt);
            }
        }
        public Visibility ShowChangesSaveOpt
        {
            get
            {
                return _showChangesSaveOpt;
            }
            set
            {
                SetProperty(ref _showChangesSaveOpt, value, () => ShowChangesSaveOpt);
            }
        }

        /// <summary>
        /// Computed on each read; views learn of a change only through the notifications raised by
        /// the two destination setters.
        /// </summary>
        public bool EnableOkBtn
        {
            get
            {
                if (!SaveToDatabase && !SaveToNetwork) 
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The defaults are a changes-only save with no destination, database saving allowed,
        /// network saving not allowed and both warnings hidden, so OK starts disabled until a
        /// destination is chosen.
        /// </summary>
        public SaveDialogViewModel()
        {
            ChangesOnly = true;
            AllowNetworkSave = false;
            AllowDBSave = true;
            ShowDBSaveWarning = Visibility.Hidden;
            ShowNTSaveWarning = Visibility.Hidden;                   
        }
    }
}
