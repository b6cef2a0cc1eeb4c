/*
 * Keeps a Global and a DMX recovery fade time for each channel of the unit, and edits a whole
 * column at once through a modal dialog. Rows are built from the channel count, and a static map
 * ties each type name to its FadeTime index. Model2VM and VM2Model use that map to copy the
 * GlobalFadeTime and DMXFadeTime hex lists between PPAttributes and the rows. A command names the
 * type, BeforeEditRecoveryFadeTime prepares a new dialog owned by DelphiWndHandler and bound to
 * that type's RecoveryDialogVM, and OnEditRecoveryFadeTime shows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using MellaVik.BaseViewModels;
using MellaVik.Mapping;
using CBusLogicModel;
using CBusLogicModel.Units;
using HydraCommon;
using MVVMBase;

namespace MellaVik.ViewModel.FadeTimesTab
{
    public class CBusFadeTimesTabVM : DimarVMBase
    {
        /// <summary>
        /// Static and filled by the first instance constructed; later instances reuse it. Maps each
        /// type name to its column in ChannelRecoveryRow.FadeTime: Global to 0, DMX to 1.
        /// </summary>
        public static Dictionary<string, int> RecoveryTabDataGridColumnsName;

        private ICommand _editDMXRecoveryFadeTimeClick;
        private ICommand _editGlobalRecoveryFadeTimeClick;
        /// <summary>
        /// One dialog view model per type name, used to look up and prepare the view model for a
        /// requested type.
        /// </summary>
        private readonly Dictionary<string, RecoveryDialogVM> _recoveryDlgVms;
        public RecoveryDialogVM EditGlobalRecoveryVM;
        public RecoveryDialogVM EditDMXRecoveryVM;

        public List<ChannelRecoveryRow> ChannelFadeTimesColl { get; set; }

        /// <summary>
        /// Type names serve both as dictionary keys and as text in the dialog titles.
        /// </summary>
        public static string EditGlobalRecoveryFadeTime
        {
            get { return "Global"; } 
        }

        public static string EditDMXRecoveryFadeTime 
        {
            get { return "DMX"; }
        }

        /// <summary>
        /// Handle given as owner to each new recovery dialog.
        /// </summary>
        public IntPtr DelphiWndHandler { get; set; }

        public ICommand EditDMXRecoveryFadeTimeClick
        {
            get
            {
                // Created on first read and cached; the setter can replace it.
                return _editDMXRecoveryFadeTimeClick ??
                       (_editDMXRecoveryFadeTimeClick = new CommandBase(OnEditDMXRecoveryFadeTime));
            }
            set { _editDMXRecoveryFadeTimeClick = value; }
        }
        private void OnEditDMXRecoveryFadeTime(object context)
        {
            OnEditRecoveryFadeTime(EditDMXRecoveryFadeTime, context);
        }

        public ICommand EditGlobalRecoveryFadeTimeClick
        {
            get
            {
                return _editGlobalRecoveryFadeTimeClick ??
                       (_editGlobalRecoveryFadeTimeClick = new CommandBase(OnEditGlobalRecoveryFadeTime));
            }
            set { _editGlobalRecoveryFadeTimeClick = value; }
        }
        private void OnEditGlobalRecoveryFadeTime(object context)
        {
            OnEditRecoveryFadeTime(EditGlobalRecoveryFadeTime, context);
        }

        /// <summary>
        /// Shows the dialog modally, and only when preparation succeeded.
        /// </summary>
        public void OnEditRecoveryFadeTime(string type, object context)
        {
            FadeTimesTabRecoveryDialog fadeTimesTabRecoveryDialog;
            if (BeforeEditRecoveryFadeTime(type, context, out fadeTimesTabRecoveryDialog) && fadeTimesTabRecoveryDialog != null)
            {
                fadeTimesTabRecoveryDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Returns false with no dialog when the type is null or unknown, or when the command
        /// parameter is not a CBusFadeTimesTabVM. Otherwise each call builds a fresh dialog, and
        /// reuses the type's view model by attaching it again.
        /// </summary>
        public bool BeforeEditRecoveryFadeTime(string type, object context, out FadeTimesTabRecoveryDialog fadeTimesTabRecoveryDialog)
        {
            fadeTimesTabRecoveryDialog = null;
            if (type == null || !_recoveryDlgVms.ContainsKey(type))
            {
                return false;
            }
            var parent = context as CBusFadeTimesTabVM;
            if (parent == null)
            {
                return false;
            }

            fadeTimesTabRecoveryDialog = new FadeTimesTabRecoveryDialog();
            // WindowInteropHelper sets a native handle as the owner of a WPF window, keeping the
            // dialog in front of that window.
            var wndInteropHelper = new WindowInteropHelper(fadeTimesTabRecoveryDialog) { Owner = DelphiWndHandler };
            // Channel 1 stands for the whole column, because the dialog writes one value to every
            // channel. Value raises no change, so it is set before the dialog binds to it.
            _recoveryDlgVms[type].Value = ChannelFadeTimesColl[0].FadeTime[RecoveryTabDataGridColumnsName[type]];
            _recoveryDlgVms[type].AttachToDialog(fadeTimesTabRecoveryDialog);
            return true;
        }

         public CBusFadeTimesTabVM(PelreNexConf conf, CBusBaseModel unit)
        {
            Conf = conf;
            Unit = unit;

            ChannelFadeTimesColl = ChannelFadeTimesColl ?? new List<ChannelRecoveryRow>();
            // One row per channel, numbered from 1. GetChannleNum is read once, so the row count
            // is fixed for this instance.
            for (int i = 0; i < Conf.GetChannleNum(); i++)
            {
                ChannelFadeTimesColl.Add(new ChannelRecoveryRow { ChannelNo = i + 1 });
            }

            if (RecoveryTabDataGridColumnsName == null)
            {
                RecoveryTabDataGridColumnsName = new Dictionary<string, int>
                    {
                        {EditGlobalRecoveryFadeTime, 0},
                        {EditDMXRecoveryFadeTime, 1}
                    };
            }

            // Both dialog view models hold this instance, so confirming a dialog writes straight
            // into these rows.
            EditGlobalRecoveryVM = new RecoveryDialogVM(EditGlobalRecoveryFadeTime, this);
            EditDMXRecoveryVM = new RecoveryDialogVM(EditDMXRecoveryFadeTime, this);
             _recoveryDlgVms = new Dictionary<string, RecoveryDialogVM>
                 {
                     {EditGlobalRecoveryFadeTime, EditGlobalRecoveryVM},
                     {EditDMXRecoveryFadeTime, EditDMXRecoveryVM}
                 };
        }

        // datamodel to viemodel
        public void Model2VM()
        {
            // Each attribute list goes to its own column, and the key names here must match those
            // in VM2Model.
            fillInFadeTimes("GlobalFadeTime", RecoveryTabDataGridColumnsName[EditGlobalRecoveryFadeTime]);
            fillInFadeTimes("DMXFadeTime", RecoveryTabDataGridColumnsName[EditDMXRecoveryFadeTime]);
        }

        private void fillInFadeTimes(string ppName, int index)
        {
            if (Unit == null)
            {
                return;
            }
            var ppAttributes = Unit.PPAttributes;
            if (ppAttributes == null)
            {
                return;
            }
            var intValues = new List<int>();

            // Copies only as many entries as there are both rows and values. With 8 rows and 12
            // values, the first 8 values are used; with 12 rows and 8 values, rows 9 to 12 keep
            // their old times. A failed read changes nothing.
            if (PPListHelpUtility.GetHexIntValue(ppAttributes, ppName, ref intValues))
            {
                for (int i = 0; i < Math.Min(ChannelFadeTimesColl.Count, intValues.Count); i++)
                {
                    ChannelFadeTimesColl[i].FadeTime[index] = intValues[i];
                }
            }
        }

        // viewmodel to datamodel
        public void VM2Model()
        {
            dumpOutFadeTime("GlobalFadeTime", RecoveryTabDataGridColumnsName[EditGlobalRecoveryFadeTime]);
            dumpOutFadeTime("DMXFadeTime", RecoveryTabDataGridColumnsName[EditDMXRecoveryFadeTime]);
        }

        private void dumpOutFadeTime(string ppName, int index)
        {
            if (Unit == null)
            {
                return;
            }
            var ppAttributes = Unit.PPAttributes;
            if (ppAttributes == null)
            {
                return;
            }

            // Lazy query listing one column in row order, so channel 1 comes first; it is
            // evaluated when the helper enumerates it.
            var fadeTimes = from x in ChannelFadeTimesColl
                            select x.FadeTime[index];

            PPListHelpUtility.SetIntHexValue(ppAttributes, ppName, fadeTimes);
        }
    }
}
