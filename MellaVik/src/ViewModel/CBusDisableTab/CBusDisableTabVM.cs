/*
 * Presents a unit's four per-channel mask sets and its enable-control group for editing, and
 * copies them between the unit's PPAttributes list and the view model. The constructor builds one
 * ChannelMaskRow per channel reported by Conf, then a CBusGroupVM for picking the group. The
 * ArcDimmerUnit overload also gives that picker the application found at the enable-control
 * address. Model2VM reads ChannelMask1 to ChannelMask4 and ChannelEnableGroup into the rows and
 * picker, and VM2Model writes them back, inverting each flag because the stored form uses 0 for a
 * selected channel. The two commands set every flag in every row at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using MellaVik.BaseViewModels;
using MellaVik.Mapping;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Units;
using CBusLogicModel.Units.ArcDimmer;
using HydraCommon;
using MVVMBase;
using MVVMBase.SharedControl;

namespace MellaVik.ViewModel.CBusDisableTab
{
    public class CBusDisableTabVM : DimarVMBase
    {
        #region ICommand

        /// <summary>
        /// Backing fields for the commands below, created on first read of each property and then
        /// reused.
        /// </summary>
        private ICommand _selectAllMasks;
        private ICommand _unSelectAllMasks;

        #endregion ICommand

        #region Prop

        /// <summary>
        /// One row per channel, numbered from 1; row i is matched with position i of each decoded
        /// mask list.
        /// </summary>
        public List<ChannelMaskRow> ChannelMaskColl { get; set; }

        public CBusGroupVM NetworkVarVM { get; set; }

        #endregion Prop

        #region Contructors

        public CBusDisableTabVM(PelreNexConf conf, CBusBaseModel unit)
            : base()
        {
            Conf = conf;
            Unit = unit;
            // Keeps a list that is already present, otherwise starts an empty one before the rows
            // are added.
            ChannelMaskColl = ChannelMaskColl ?? new List<ChannelMaskRow>();
            // GetChannleNum sets the row count; with 0 the list stays empty and the mask loops in
            // Model2VM and VM2Model do nothing.
            for (int i = 0; i < Conf.GetChannleNum(); i++)
            {
                ChannelMaskColl.Add(new ChannelMaskRow() { ChannelNo = i + 1 });
            }
            NetworkVarVM = new CBusGroupVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance());
            // Initialize clears all four flags of every row and initializes the group picker, so a
            // new tab starts with nothing masked.
            Initialize();
        }

        /// <summary>
        /// Runs the two-argument constructor first, so NetworkVarVM exists before its interface and
        /// application are set here.
        /// </summary>
        public CBusDisableTabVM(PelreNexConf conf, ArcDimmerUnit unit, ICBusNetworkGlobalDelphiFunctions delphiInterface)
            : this(conf, unit)
        {
            NetworkVarVM.DelphiInterface = delphiInterface;
            // Looks up the application at the enable-control address on the unit's network and
            // makes it the picker's current application.
            NetworkVarVM.CurrentCBusApplication = unit.Network.GetApplicationByAddress(PelreNexConst.GetInstance().EnableControlAddrInt, true);
        }

        #endregion Contructors

        #region Methods

        public sealed override void Initialize()
        {
            foreach (var r in ChannelMaskColl)
                r.Initialize();

            NetworkVarVM.Initialize();
        }

        public void Model2VM()
        {
            if (Unit == null)
                return;

            var PPList = Unit.PPAttributes;

            // Decodes one hex mask entry into a list of ints; if the entry cannot be read, the
            // flags at this index are left as they were.
            Action<String, int> u = (String maskPP, int idx) =>
                {
                    // Convert string into List<int>
                    List<int> masks = new List<int>();
                    if (!PPListHelpUtility.GetHexIntValue(PPList, maskPP, ref masks))
                        return;

                    // NOTE Attention
                    // In PP, the mask of channel is 0, channel is selected
                    // In VM, the mask of channel is true(bool), channel is selected
                    for (int i = 0; i < ChannelMaskColl.Count; i++)
                        ChannelMaskColl[i].Masks[idx] = masks[i] == 0;
                };

            // The indexes 0 to 3 line up with the four flags each ChannelMaskRow holds. Example: a
            // decoded ChannelMask1 of [0,1,0] marks channels 1 and 3 as selected and channel 2 as
            // not.
            u("ChannelMask1", 0);
            u("ChannelMask2", 1);
            u("ChannelMask3", 2);
            u("ChannelMask4", 3);

            // Starts from the unused address and calls Select only when ChannelEnableGroup was
            // read, so a missing entry leaves the picker's selection unchanged.
            int groupAddr = PelreNexConst.GetInstance().UnusedAddrInt;
            if (PPListHelpUtility.GetSingleHexIntValue(PPList, "ChannelEnableGroup", ref groupAddr))
                NetworkVarVM.Select(groupAddr, true);
        }

        public void VM2Model()
        {
            if (Unit == null)
                return;

            var PPList = Unit.PPAttributes;
            // Unlike Model2VM, this also stops when the unit has no attribute list.
            if (PPList == null)
                return;

            Action<String, int> u = (String maskPP, int idx) =>
            {
                // Inverts each flag back to the stored form: true gives 0, false gives 1, so rows
                // [true,false,true] give [0,1,0].
                var intMask = from x in ChannelMaskColl select (x.Masks[idx] ? 0 : 1);
                PPListHelpUtility.SetIntHexValue(PPList, maskPP, intMask);
            };

            u("ChannelMask1", 0);
            u("ChannelMask2", 1);
            u("ChannelMask3", 2);
            u("ChannelMask4", 3);

            CBusGroup group = NetworkVarVM.GetSelected();
            // With no group selected the MaxLevel constant is written as the group address.
            int addr = (group == null) ?
                PelreNexConst.GetInstance().MaxLevel
                : group.AddressAsInt;
            PPListHelpUtility.SetSingleHexValue(PPList, "ChannelEnableGroup", addr);
        }

        #endregion Methods

        #region ICommad Proc

        public ICommand SelectAllMasks
        {
            get { return _selectAllMasks ?? (_selectAllMasks = new CommandBase(SelectAll)); }
            private set { _selectAllMasks = value; }
        }

        /// <summary>
        /// Bound to the select-all command; the argument is ignored.
        /// </summary>
        private void SelectAll(object obj)
        {
            setAllMasks(true);
        }

        public ICommand UnSelectAllMasks
        {
            get { return _unSelectAllMasks ?? (_unSelectAllMasks = new CommandBase(UnSelectAll)); }
            private set { _unSelectAllMasks = value; }
        }

        private void UnSelectAll(object obj)
        {
            setAllMasks(false);
        }

        /// <summary>
        /// Sets all four flags of every row to the same value.
        /// </summary>
        private void setAllMasks(bool check)
        {
            foreach (var row in ChannelMaskColl)
            {
                row.Masks.SetAll(check);
            }
        }

        #endregion ICommad Proc
    }

    /// <summary>
    /// One channel's four mask flags; Masks[k] belongs to the entry ChannelMask(k+1).
    /// </summary>
    public class ChannelMaskRow : ViewModelBase
    {
        #region Const

        const int MaskNum = 4;

        #endregion Const

        #region Prop

        public int ChannelNo { get; set; }

        public ObservableCollection<bool> Masks { get; set; }

        #endregion Prop

        #region Contructors

        public ChannelMaskRow()
            : base()
        {
            // The four entries added here give Masks its fixed length, which the index-based loops
            // in CBusDisableTabVM rely on.
            Masks = new ObservableCollection<bool>();
            for (int i = 0; i < MaskNum; i++)
                Masks.Add(false);
            Initialize();
        }

        #endregion Contructors

        #region Methods

        public sealed override void Initialize()
        {
            // Resets the existing flags to false without changing how many there are.
            Masks.SetAll(false);
        }

        #endregion Methods
    }
}
