#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using MellaVik.BaseViewModels;
using MellaVik.Mapping;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel.Units;
using HydraCommon;
using MVVMBase;
using MVVMBase.BaseViewModels;
using MVVMBase.SharedControl;

#endregion

namespace MellaVik.ViewModel.DMXTab
{
    /// <summary>
    /// View model for the DMX tab: per-channel slot mapping, on-fade time, disable behaviour and
    /// set membership, plus the optional network group and level values that switch sets on.
    /// </summary>
    public class DMXTabVM : DimarVMBase, IListenPropertyChange<CBusApplication>
    {
        #region Properties
        private bool _isDmxSetAlloc;

        /// <summary>
        /// indicates the use of DMX set which require network variable
        /// </summary>
        public bool IsDMXSetAlloc
        {
            get { return _isDmxSetAlloc; }
            set
            {
                //remove change if this is was already set
                if (value == _isDmxSetAlloc) return;
                _isDmxSetAlloc = value;
                OnPropertyChanged(() => IsDMXSetAlloc);
                // Clearing the group here means a later save writes an empty group instead of a
                // stale one.
                if (!value) NetworkVarVM.Initialize(); //when DMX set is not required, reset the network variable
                OnPropertyChanged(() => IsDMXSetAlloc11);
            }
        }

        /// <summary>
        /// Inverse of IsDMXSetAlloc, raised together with it so the view can bind both states.
        /// </summary>
        public bool IsDMXSetAlloc11
        {
            get
            {
                return !IsDMXSetAlloc;
            }
        }

        private bool _isNetworkVarValid;

        public bool IsNetworkVarValid
        {
            set
            {
                if (_isNetworkVarValid == value) return;
                _isNetworkVarValid = value;
                OnPropertyChanged(() => IsNetworkVarValid);
            }
            get
            {
                return _isNetworkVarValid;
            }
        }

        public CBusGroupVM NetworkVarVM { get; set; }
        public List<DMXChannelSetupRow> DMXChannelColl { get; set; }
        public List<DMXSetRow> DMXSetColl { get; set; }
        public List<DMXDisableOptRow> DMXDisableOptColl { get; set; }

        #endregion

        #region Constructor

        public DMXTabVM(PelreNexConf conf, CBusBaseModel unit, ICBusNetworkGlobalDelphiFunctions delphiInterface,
            IntPtr hdl) : base()
        {
            Conf = conf;
            Unit = unit;
            MainWinHnd = hdl;
            DMXChannelColl = new List<DMXChannelSetupRow>(); // will contain as many rows as Channel number
            DMXSetColl = new List<DMXSetRow>(); //this will contain the switch options for all 4 level
            // The list is rebuilt for each channel below, one row per channel in all three lists,
            // so index i refers to the same channel everywhere.
            DMXDisableOptColl = DMXDisableOptColl ?? new List<DMXDisableOptRow>();

            //create dmx SetRow as many as needed    
            var channelCount = Conf.GetChannleNum();
            for (var i = 0; i < channelCount; i++)
            {
                DMXChannelColl.Add(new DMXChannelSetupRow { ChannelNo = i + 1 });
                DMXSetColl.Add(new DMXSetRow());
                DMXDisableOptColl.Add(new DMXDisableOptRow(Conf) { MainWinHnd = hdl });
            }
            NetworkVarVM = new CBusGroupVM(PelreNexGlobalName.GetInstance(), PelreNexConst.GetInstance());
            //  set control rules for the network variable
            if (Unit != null && Unit.Network != null)
                NetworkVarVM.CurrentCBusApplication = Unit.Network.GetApplicationByAddress(PelreNexConst.GetInstance().EnableControlAddrInt);//by default use the enable control application
            NetworkVarVM.DelphiInterface = delphiInterface;
            NetworkVarVM.SelectItemHandler += OnNetworkVarVmOnSelectItemHandler;
            Initialize();
        }

        public sealed override void Initialize()
        {
            IsDMXSetAlloc = false;
            IsNetworkVarValid = false;
            SetEnableValueVM = null; //< reset previous VM
            NetworkVarVM.Initialize();
            foreach (var dmxChannelSetupRow in DMXChannelColl)
            {
                dmxChannelSetupRow.Initialize();
            }
            foreach (var dMxSetRow in DMXSetColl)
            {
                dMxSetRow.Initialize();
            }
            foreach (var dmxDisableOptRow in DMXDisableOptColl)
            {
                dmxDisableOptRow.Initialize();
            }
        }

        #endregion

        #region Listeners

        /// <summary>
        /// a new network var has been selected
        /// </summary>
        private void OnNetworkVarVmOnSelectItemHandler
            (object s,PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
        {
            // Valid only while sets are in use and a real group other than UnusedAddrInt is
            // picked.
            IsNetworkVarValid = _isDmxSetAlloc && e.NewValue != null && e.NewValue.Item != null // check valid network variable
                    && e.NewValue.Item.AddressAsInt != PelreNexConst.GetInstance().UnusedAddrInt;
            if (e.NewValue == null || e.NewValue.Item == null) return;
            // The level dialog view model is created on the first group pick and then kept, so the
            // four level picks survive a later group change.
            SetEnableValueVM = SetEnableValueVM ?? new DMXSetEnableValueVM();
            SetEnableValueVM.SetCBus(NetworkVarVM.CurrentCBusApplication,e.NewValue.Item,NetworkVarVM.DelphiInterface);
        }

        #endregion

        #region Functions


        /// <summary>
        /// Main win handle is required to insert the window in proper context when used in a delphi application.
        /// </summary>
        public IntPtr MainWinHnd { get; set; }

        /// <summary>
        /// Load the properties from the configuration model and refresh the view
        /// </summary>
        public void Model2VM()
        {
            // Initialize runs first so fields missing from the parameters stay at their defaults
            // rather than keeping old values.
            if (Unit == null || Unit.PPAttributes == null) return;
            Initialize();
            var ppList = Unit.PPAttributes;
            var address = 0;
            var hasEnableGroup = ppList.GetSingleHexIntValue("DMXEnableGroup", ref address); //network var retrieval
            // A stored group equal to UnusedAddrInt is still selected in the combo but does not
            // turn set use on.
            IsDMXSetAlloc = hasEnableGroup && address != PelreNexConst.GetInstance().UnusedAddrInt;//indicate the use of network variable to enable DMX on/off
            if (hasEnableGroup)
            {
                NetworkVarVM.Select(address, true);//try to select the given combo item
            }
            if (IsDMXSetAlloc)//retrieve the DMX switch option
            {
                SetEnableValueVM = SetEnableValueVM ?? new DMXSetEnableValueVM(); //placehold the network variable
                if (ppList.GetSingleHexIntValue("DMXEnableMask1Level", ref address)) //retrieve for as many channels as necessary
                {
                    SetEnableValueVM.CBusLevelVMList[0].Select(address, true);
                }
                if (ppList.GetSingleHexIntValue("DMXEnableMask2Level", ref address)) //retrieve for as many channels as necessary
                {
                    SetEnableValueVM.CBusLevelVMList[1].Select(address, true);
                }
                if (ppList.GetSingleHexIntValue("DMXEnableMask3Level", ref address)) //retrieve for as many channels as necessary
                {
                    SetEnableValueVM.CBusLevelVMList[2].Select(address, true);
                }
                if (ppList.GetSingleHexIntValue("DMXEnableMask4Level", ref address)) //retrieve for as many channels as necessary
                {
                    SetEnableValueVM.CBusLevelVMList[3].Select(address, true);
                }
            }
            
            // The same list is reused by every read below; each loop is bounded by both the
            // channel count and the values read.
            var bytes = new List<int>();
            // retrieving number of DMX chanel actually supported by the unit
            var channelCount = Conf.GetChannleNum();
            if (ppList.GetHexIntValue("DMXChannelMapping", ref bytes))//retrive the chanel mapping
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count / 2); i++) //to cover the case of a mismatch with the number of channel
                {
                    // Two values per channel, low nibble first; a low value of 4 and a high value
                    // of 2 give slot 2*16+4 = 36.
                    DMXChannelColl[i].DMXSlotColl.Select(bytes[i * 2 + 1]*16 + bytes[i * 2]);//directly select the combo item according to the stored value
                }
            }
            if (ppList.GetHexIntValue("DMXOnFadeTime", ref bytes))
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count); i++) //to cover the case of a mismatch with the number of channel
                {
                    DMXChannelColl[i].EnableFadeTime = bytes[i];
                }
            }
            if (ppList.GetHexIntValue("DMXDisableOperation", ref bytes))
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count); i++) //to cover the case of a mismatch with the number of channel
                {
                    // Stored 1 means the light is terminated; any other value means the DMX
                    // option, so the flag is true for anything but 1.
                    DMXDisableOptColl[i].IsDmxOnDMXDisable = bytes[i]!=1; //0 = DMX or hardware, 1= terminate light - bool true option selection means the oposite
                }
            }
            if (ppList.GetHexIntValue("DMXDisableRampRate", ref bytes))
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count); i++) //to cover the case of a mismatch with the number of channel
                {
                    if (DMXDisableOptColl[i].IsDmxOnDMXDisable)
                        DMXDisableOptColl[i].Duration = Conf.GetCBusRampRateMap().FirstOrDefault(x => x.Key == bytes[i]).Value;//retrieve the value from the map
                }
            }
            if (ppList.GetHexIntValue("DMXOffFadeTime", ref bytes))
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count); i++) //to cover the case of a mismatch with the number of channel
                {
                    if (!DMXDisableOptColl[i].IsDmxOnDMXDisable)
                        DMXDisableOptColl[i].Duration = bytes[i];
                }
            }
            if (ppList.GetHexIntValue("DMXChannelMask1", ref bytes))
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count); i++) //to cover the case of a mismatch with the number of channel
                {
                    DMXSetColl[i].Sets[0] = bytes[i]!=0;
                }
            }
            if (ppList.GetHexIntValue("DMXChannelMask2", ref bytes))
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count); i++) //to cover the case of a mismatch with the number of channel
                {
                    DMXSetColl[i].Sets[1] = bytes[i] != 0;
                }
            }
            if (ppList.GetHexIntValue("DMXChannelMask3", ref bytes))
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count); i++) //to cover the case of a mismatch with the number of channel
                {
                    DMXSetColl[i].Sets[2] = bytes[i] != 0;
                }
            }
            if (ppList.GetHexIntValue("DMXChannelMask4", ref bytes))
            {
                for (var i = 0; i < Math.Min(channelCount, bytes.Count); i++) //to cover the case of a mismatch with the number of channel
                {
                    DMXSetColl[i].Sets[3] = bytes[i] != 0;
                }
            }
        }

        /// <summary>
        /// Save the VM configuration to model, by refreshing the PP list
        /// This is not a true validation, the more complex verification for entry is done individually
        /// on each of the sub-elements
        /// </summary>
        public void VM2Model()
        {
            // Writes every DMX parameter from the current view; values not shown in the view are
            // read back so they are not lost.
            if (Unit == null) return;
            var ppList = Unit.PPAttributes;
            if (ppList == null) return;

            // process network var : A-1
            ppList.SetSingleHexValue("DMXEnableGroup", NetworkVarVM.GetSelected() == null ? PelreNexConst.GetInstance().UnusedAddrInt : NetworkVarVM.GetSelected().AddressAsInt);
            Action<string, int> setEnableValue = (s, i) =>
            {
                var level = SetEnableValueVM == null ? null : SetEnableValueVM.CBusLevelVMList[i].GetSelected();
                ppList.SetSingleHexValue(s, level==null?PelreNexConst.GetInstance().UnusedAddrInt:level.AddressAsInt);
            };
            // The level values are written only while sets are in use; otherwise the stored values
            // stay as they were.
            if (IsDMXSetAlloc) // define the drop down value according 
            {
                setEnableValue("DMXEnableMask1Level", 0);
                setEnableValue("DMXEnableMask2Level", 1);
                setEnableValue("DMXEnableMask3Level", 2);
                setEnableValue("DMXEnableMask4Level", 3);
            }
            Action<string, int> setChannelMask = (s, i) =>
            {
                var vals = DMXSetColl.Select(x => x.Sets[i] ? 1 : 0); //A-6 retrieve the selecthion based on the ith entry
                // The masks are written in base 10, one 0 or 1 for each channel.
                ppList.SetIntValue(s,vals,10);
            };
            setChannelMask("DMXChannelMask1",0);
            setChannelMask("DMXChannelMask2",1);
            setChannelMask("DMXChannelMask3",2);
            setChannelMask("DMXChannelMask4",3);
            // Each slot is split into two values, low nibble first, the reverse of the load; 36
            // becomes 4 then 2.
            var chlMap = DMXChannelColl.Select(x => x.DMXSlotColl.GetSelected()).ToList();// A-7 retrieve the dmx channel mapping
            var arrChlMap = new List<int>(chlMap.Count * 2);
            foreach (var i in chlMap)
            {
                arrChlMap.Add(i % 16); //lower nibble then higher nibble
                arrChlMap.Add(i / 16);
            }
            
            ppList.SetIntHexValue("DMXChannelMapping", arrChlMap);

            var arOnTime = DMXChannelColl.Select(x => x.EnableFadeTime).ToList();// A-8 retrieve the dmx channel enable fade time
            ppList.SetIntHexValue("DMXOnFadeTime", arOnTime);

            //our spec do not explicitly express the disable settings are group based.... Currently it is assumed to be
            // part of the network variable

            var disableOpt = DMXDisableOptColl.Select(x => x.IsDmxOnDMXDisable?0:1).ToList();// A-9 retrieve the dmx channel diable operation
            ppList.SetIntValue("DMXDisableOperation", disableOpt, 10); //= save as decimal
            var chnlNum = Conf.GetChannleNum();
            var chnlArray = new List<int>(chnlNum);
            var rampArray = new List<int>(chnlNum);
            // Both arrays are first filled with their stored values so channels using the other
            // mode keep their saved value; channels with no stored value get the default.
            ppList.GetHexIntValue("DMXDisableRampRate", ref rampArray);
            while (rampArray.Count < chnlNum) rampArray.Add(Conf.DefaultDMXDisableRampRate());
            var offFadeArray = new List<int>(chnlNum);
            ppList.GetHexIntValue("DMXOffFadeTime", ref offFadeArray);
            while (offFadeArray.Count < chnlNum) offFadeArray.Add(Conf.DefaultDMXOffFadeTime());
            for (int i = 0; i < chnlNum; i++)
            {
                if (DMXDisableOptColl[i].IsDmxOnDMXDisable)
                    rampArray[i] = Conf.GetCBusRampRateMap().FirstOrDefault(x => x.Value == DMXDisableOptColl[i].Duration).Key;//retrieve the value from the map
                else
                    offFadeArray[i] = DMXDisableOptColl[i].Duration;
            }
            ppList.SetIntHexValue("DMXDisableRampRate", rampArray);   //the value is alredy hex in this case
            ppList.SetIntHexValue("DMXOffFadeTime", offFadeArray);   //the value is alredy hex in this case
        }

        public override bool Validate(out int errId, out string errMsg)
        {
            base.Validate(out errId, out errMsg);
            // Passes when sets are not in use or no real group is picked; only then are the level
            // values checked, which needs SetEnableValueVM to exist.
            return !IsDMXSetAlloc || //ignore if the dmx on off is not required
            (NetworkVarVM == null || NetworkVarVM.GetSelected() == null
                || NetworkVarVM.GetSelected().AddressAsInt == PelreNexConst.GetInstance().UnusedAddrInt || SetEnableValueVM.Validate(out errId,out errMsg));
        }

        #endregion 

        #region Command

        public ICommand EditEnableValues
        {

            set { _editEnableValues = value; }
            get
            {
                return _editEnableValues ??
                       (_editEnableValues = new CommandBase(ShowEditEnableDialog));
            }
        }

        public DMXSetEnableValueVM SetEnableValueVM { get; private set; }
        private ICommand _editEnableValues;

        /// <summary>
        /// The dialog is owned by the host window handle so it centres on, and stays above, that
        /// window.
        /// </summary>
        private void ShowEditEnableDialog(object obj)
        {
            var wind = new DMXSetEnableValueDialog
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            var helper = new WindowInteropHelper(wind);
            helper.Owner = MainWinHnd; //let the app set the owner correctly
            // Needs SetEnableValueVM, which is created only after a group is picked or loaded.
            SetEnableValueVM.AttachToDialog(wind);
        }

        #endregion
        #region Listens

        /// <summary>
        /// When the application changes, the group and level lists are rebuilt from the new data.
        /// </summary>
        public void AcceptPropertyChange(object sender, PropertyChangedEventArgsWithValue<CBusApplication> e)
        {
           NetworkVarVM.RefreshDataSource();
            if (SetEnableValueVM == null) return;
            foreach (var levelVm in SetEnableValueVM.CBusLevelVMList)
            {
                levelVm.RefreshDataSource();
            }
        }

        #endregion
    }
}
