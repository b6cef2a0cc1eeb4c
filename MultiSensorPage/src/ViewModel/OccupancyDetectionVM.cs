/*
 * Holds the state for a view of a multi-sensor unit's occupancy settings. It owns child view
 * models for the application and virtual key group, a timer, two potentiometers, an indicator, an
 * override group, and the light level harvest and target settings. It wires their selection events
 * so that picking one group changes the address filters, hints and clash warning of the others.
 * ReadModel copies values from the unit's PPAttributes list into these children, common settings
 * before occupancy ones, and WriteModel writes them back into the same list in the same order,
 * adding fixed values chosen by the ScenarioVM flags. The block found while reading is kept in
 * _key1Block for later virtual key group changes, UnitController must be set before reading
 * because the tag lookup goes through it, and Validate reports a group clash before deferring to
 * the timer.
 */
using System;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Timers;
using GlobalCommon;
using HydraCommon;
using MVVMBase.BaseViewModels;
using MultiSensorPage.ViewModel.Scenario;
using MVVMBase;
using MultiSensorPage.ViewModel.SubViewModel;
using System.Collections.ObjectModel;
using CBusLogicModel;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Units;
using System.Windows.Interop;
using WPFCommonControls;
using SharpLogger;
using MVVMBase.SharedControl;
using CBusLogicModel.CustomAttributes;
using System.Linq.Expressions;


namespace MultiSensorPage.ViewModel
{
	public class OccupancyDetectionVM : BaseVM
	{
        #region Interface
	    /// <summary>
	    /// ReadModel assigns this from BoolDone.Inst() in a using block around its reads, and
	    /// PotFunctionChanged converts it to bool to decide whether to show its notice, so the
	    /// dialog depends on this object's state at the time of the change.
	    /// </summary>
	    public BoolDone FinishedReadingModel { get; set;}
	    public bool RefreshButtonClicked { get; set; }
		#endregion

		#region Field
		/// <summary>
		/// Upper bound for the block search in the first BlockAllocation entry: bits 0 to 7 are
		/// tested, one bit per block.
		/// </summary>
		const int MaxBlockNum = 8;
		#region things on the left
		CBusGroupVM _virtualKeyGroup;
		CBusApplicationVM _virtualKeyApp;
        #endregion 

        #region Timer on the top of right side
        /// <summary>
        /// Loaded from the high and low timer bytes of the virtual key block and checked last by
        /// Validate.
        /// </summary>
        TimerVM _timer;

	    PotentiometerVM _potA;
	    PotentiometerVM _potB;
	    IndicatorVM _indicator;
	    OverrideVM _override;
	    LightLevelHarvestVM _lightLevelHarvestVm;
	    LightLevelTargetVM _lightLevelTargetVm;
        #endregion

		#region model data
		bool _IsNetworkUnit;
		bool _EnableSaveToNetwork;
	    /// <summary>
	    /// Index of the lowest set bit in the first BlockAllocation entry, found by
	    /// ReadOccupancyConfig, or MaxBlockNum when no bit in range is set. It selects the
	    /// GroupAddress and timer entries for the virtual key, and
	    /// VirtualKeyGroupOnSelectItemHandler uses it to find the matching potentiometer block.
	    /// </summary>
	    private int _key1Block;
        /// <summary>
        /// Dereferenced by ReadCommonConfig for the database path, by WriteModel for the save
        /// dialog result, and by PotFunctionChanged for the dialog owner window.
        /// </summary>
        public CBusBaseUnitController UnitController { get; set; }
        #endregion
		#endregion

        /// <summary>
        /// Builds every child view model before any event is wired, because the subscriptions at
        /// the end reach into Override, LightLevelHarvestVm and their group selectors, which must
        /// already exist.
        /// </summary>
        public OccupancyDetectionVM(ScenarioVM scenarioVm)
		{
		    this.RefreshButtonClicked = false;
            this.VirtualKeyGroup = new CBusGroupVM(null, null, MultiSensorGlobalName.GetInstance(), MultiSensorConst.GetInstance());
            this.VirtualKeyApp = new CBusApplicationVM(null, null, MultiSensorGlobalName.GetInstance(), MultiSensorConst.GetInstance());
            this.VirtualKeyApp.ColorStyle = "BLACK";
            // One bit per address from 0 through UnusedAddrInt inclusive, all set to true; the
            // next three lines clear the entries at the trigger control, enable control and
            // telephony addresses.
            this.VirtualKeyApp.AddressFilter = new BitArray(MultiSensorConst.GetInstance().UnusedAddrInt + 1, true);
            this.VirtualKeyApp.AddressFilter[MultiSensorConst.GetInstance().TriggerControlAddrInt] = false;
		    this.VirtualKeyApp.AddressFilter[MultiSensorConst.GetInstance().EnableControlAddrInt] = false;
            this.VirtualKeyApp.AddressFilter[MultiSensorConst.GetInstance().TelephonyAddrInt] = false;
            this.VirtualKeyGroup.ColorStyle = "BLACK";
            // VirtualKeyGroup gets three subscribers: this one, plus ReloadLLHGp and
            // CheckOverrideGp added at the end of the constructor.
            VirtualKeyGroup.SelectItemHandler += VirtualKeyGroupOnSelectItemHandler;

			this.Timer = new TimerVM();

            this.PotA = new PotentiometerVM()
            {
                ElementNumber = 1,
            };
            this.PotB = new PotentiometerVM()
            {
                ElementNumber = 2,
            };
		    this.Indicator = new IndicatorVM();
		    this.Override = new OverrideVM();
		    this.LightLevelHarvestVm = new LightLevelHarvestVM();
		    this.LightLevelTargetVm = new LightLevelTargetVM();


            this.ScenarioVm = scenarioVm;
		    this.LightLevelTargetVm.ScenarioVm = scenarioVm;
		    // Both potentiometers share one callback, which receives the element number so that it
		    // can notify both of them.
		    this.PotA.FunctionChangeDelegate = this.PotFunctionChanged;
		    this.PotB.FunctionChangeDelegate = this.PotFunctionChanged;


            // Cross wiring: a change to the harvest enable group refilters the virtual key and
            // override groups, and a change to either of those refilters the enable group and
            // rechecks whether the two collide.
            this.LightLevelHarvestVm.EnableGroup.SelectItemHandler += this.ReloadOtherGp;
            this.VirtualKeyGroup.SelectItemHandler += this.ReloadLLHGp;
            this.VirtualKeyGroup.SelectItemHandler += this.CheckOverrideGp;
		    this.Override.OverrideGroup.SelectItemHandler += this.CheckOverrideGp;
		    this.Override.OverrideGroup.SelectItemHandler += this.ReloadLLHGp;
		    this.VirtualKeyApp.SelectItemHandler += VirtualKeyAppOnSelectItemHandler;
		}

        /// <summary>
        /// Moves the three group selectors onto the newly chosen application. A null argument, a
        /// null new value or one without an item is ignored, so clearing the selection leaves them
        /// on the previous application.
        /// </summary>
        void VirtualKeyAppOnSelectItemHandler(object s, PropertyChangedEventArgsWithValue<ComboItem<CBusApplication, string>> e)
        {
            if (e == null || e.NewValue == null || e.NewValue.Item == null)
                return;
            this.VirtualKeyGroup.CurrentCBusApplication = e.NewValue.Item;
            this.LightLevelHarvestVm.EnableGroup.CurrentCBusApplication = e.NewValue.Item;
            this.Override.OverrideGroup.CurrentCBusApplication = e.NewValue.Item;
        }

		/// <summary>
		/// Ignores its arguments and rereads both selectors. The alert is set only when both have a
		/// selection with the same address other than UnusedAddrInt: both on group 5 gives true,
		/// both on UnusedAddrInt gives false. If either selection is null, the flag keeps its
		/// previous value, which Validate then reads.
		/// </summary>
		void CheckOverrideGp(object s, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
	    {
            if (this.VirtualKeyGroup.GetSelected() == null)
				return;
            if (this.Override.OverrideGroup.GetSelected() == null)
                return;
			var overrideGroup = this.Override.OverrideGroup.GetSelected().AddressAsInt;
	        var vkGroup = this.VirtualKeyGroup.GetSelected().AddressAsInt;
            this.Override.AlertImgShown = overrideGroup == vkGroup && (overrideGroup != MultiSensorConst.GetInstance().UnusedAddrInt);
	    }

        /// <summary>
        /// Keeps both potentiometers' block lists in step with the virtual key group by writing the
        /// new group address into the block whose BlockAddr equals _key1Block. Nothing is changed
        /// when there is no list, no new item or no such block.
        /// </summary>
        private void VirtualKeyGroupOnSelectItemHandler(object s, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, String>> e)
        {
            Action<PotentiometerVM> updatePotVirtualGp = p =>
            {
                if (e == null || e.NewValue == null || e.NewValue.Item == null || p.BlockList == null)
                    return;
                var selectedBlock = p.BlockList.FirstOrDefault(x => x.BlockAddr == _key1Block);
                if (selectedBlock == null)
                    return;
                selectedBlock.GroupAddr = e.NewValue.Item.AddressAsInt;
            };
            updatePotVirtualGp(PotA);
            updatePotVirtualGp(PotB);

            string pushedMessage = null;
            // Takes the new selection's name, falls back to the old one when the selection is
            // cleared, and pushes null when neither exists.
            if (e.NewValue != null)
                pushedMessage = e.NewValue.Name;
            else if (e.OldValue != null)
                pushedMessage = e.OldValue.Name;
            this.LightLevelHarvestVm.LLHGpHint = pushedMessage;

        }

		/// <summary>
		/// Runs whenever either potentiometer changes function. When both end up on FuncIdx 1, a
		/// modal notice explains how A and B split the roles. The notice is owned by the host
		/// window handle from UnitController, so it stays above that window. In every case, the
		/// change is then forwarded to both potentiometers so that each can react to the other's
		/// choice.
		/// </summary>
		private void PotFunctionChanged(string newSel, string lastSel, int elementNum)
		{
			if (this.PotA.SelectedFunction.FuncIdx == 1 && this.PotB.SelectedFunction.FuncIdx == 1)
			{
			    if (this.FinishedReadingModel)
			    {
                    string msg = "Potentiometers A and B are both in \"Light Level & Sunset Adjust\" mode.\r\n\r\nIn this configuration, Potentiometer A will be set to handle Light Level threshold scaling and Potentiometer B will be set to handle Light Level margin scaling.";
                    WPFCommonControls.MessageBox msgBox = new WPFCommonControls.MessageBox();
                    WindowInteropHelper helper = new WindowInteropHelper(msgBox)
                    {
                        Owner = this.UnitController.DelphiWindHandler
                    };
                    msgBox.ShowDialog(msg, "Information - 45144");
			    }
			}
			this.PotA.FunctionChangeNotification(newSel, lastSel, elementNum);
			this.PotB.FunctionChangeNotification(newSel, lastSel, elementNum);
		}

		/// <summary>
		/// Rebuilds the enable group filter from scratch. It creates the filter with one true bit
		/// per address through UnusedAddrInt if it is missing, resets every bit to true, then
		/// clears the bits of the override and virtual key selections, skipping null and
		/// UnusedAddrInt. For example, override on 3 and virtual key on 7 leaves only bits 3 and 7
		/// false. Which selector fired does not change the result.
		/// </summary>
		private void ReloadLLHGp(object s, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
		{
			if (e == null || e.NewValue == null)
				return;
		    var group = this.LightLevelHarvestVm.EnableGroup;
		    group.AddressFilter = group.AddressFilter ?? new BitArray(MultiSensorConst.GetInstance().UnusedAddrInt + 1, true);
            group.AddressFilter.SetAll(true);

            var usedGps = new List<int>();
		    Action<CBusGroup> collectGp = gp =>
                    {
                        if (gp == null || gp.AddressAsInt == MultiSensorConst.GetInstance().UnusedAddrInt)
		return;

		usedGps.Add(gp.AddressAsInt);
	};
            collectGp(this.Override.OverrideGroup.GetSelected());
            collectGp(this.VirtualKeyGroup.GetSelected());
	      
		    foreach (var gp in usedGps)
		        group.AddressFilter[gp] = false;
		    // Runs only after the filter is complete, so the list is refreshed against the final
		    // set of cleared bits.
		    group.RefreshDataList(false);
		}
		/// <summary>
		/// Counterpart of ReloadLLHGp: each of the virtual key and override filters is reset to all
		/// true, and then only the enable group's new address is cleared, unless it is
		/// UnusedAddrInt. The virtual key and override groups are not filtered against each other
		/// here; CheckOverrideGp flags their clash instead.
		/// </summary>
		private void ReloadOtherGp(object s, PropertyChangedEventArgsWithValue<ComboItem<CBusGroup, string>> e)
		{
			if (e == null || e.NewValue == null)
				return;
		    this.VirtualKeyGroup.AddressFilter = VirtualKeyGroup.AddressFilter ?? new BitArray(MultiSensorConst.GetInstance().UnusedAddrInt + 1, true);
		    this.VirtualKeyGroup.AddressFilter.SetAll(true);
		    if (e.NewValue.Item.AddressAsInt != MultiSensorConst.GetInstance().UnusedAddrInt)
		        this.VirtualKeyGroup.AddressFilter[e.NewValue.Item.AddressAsInt] = false;
            this.VirtualKeyGroup.RefreshDataList(false);

		    this.Override.OverrideGroup.AddressFilter = Override.OverrideGroup.AddressFilter ?? new BitArray(MultiSensorConst.GetInstance().UnusedAddrInt + 1, true);
		    this.Override.OverrideGroup.AddressFilter.SetAll(true);
		    if (e.NewValue.Item.AddressAsInt != MultiSensorConst.GetInstance().UnusedAddrInt)
		        this.Override.OverrideGroup.AddressFilter[e.NewValue.Item.AddressAsInt] = false;
		    this.Override.OverrideGroup.RefreshDataList(false);
		}

	    #region MVVM

		#region Properties

		#region interface

		/// <summary>
		/// The setter fans the flag out to both potentiometers and the light level target, while
		/// the getter returns only the stored copy.
		/// </summary>
		public bool EnableSaveToNetwork
		{
			get { return _EnableSaveToNetwork; }
            set
            {
                _EnableSaveToNetwork = value;
                this.PotA.EnableSaveToNetwork = value;
                this.PotB.EnableSaveToNetwork = value;
                this.LightLevelTargetVm.EnableSaveToNetwork = value;
            }
		}

		public ShowMsgDelegate ShowMsg { get; set; }

		/// <summary>
		/// Besides being copied to the potentiometers and light level target, this flag decides in
		/// ReadCommonConfig where TagName is read from.
		/// </summary>
		public bool IsNetworkUnit
		{
			get { return _IsNetworkUnit; }
            set
            {
                _IsNetworkUnit = value;
                this.PotA.IsNetworkUnit = value;
                this.PotB.IsNetworkUnit = value;
                this.LightLevelTargetVm.IsNetWorkUnit = value;
            }
		}

		String _UnitTypeDelphi;
		public String UnitTypeDelphi
		{
			get { return _UnitTypeDelphi; }
			set
			{
				_UnitTypeDelphi = value;
			}
		}

		/// <summary>
		/// Hidden keeps Pot B's layout space while hiding it when UnitTypeDelphi is exactly
		/// SENPIRIB. Any other value, including null, shows it.
		/// </summary>
		public Visibility ShowPotB
		{
			get
			{
				if (this._UnitTypeDelphi == "SENPIRIB")
					return Visibility.Hidden;
				else
					return Visibility.Visible;
			}
		}
		#endregion

		public CBusGroupVM VirtualKeyGroup
		{
			get { return _virtualKeyGroup; }
			set 
			{
				this.SetProperty(ref _virtualKeyGroup, value, () => this.VirtualKeyGroup);
			}
		}

        public CBusApplicationVM VirtualKeyApp
        {
			get { return _virtualKeyApp; }
			set 
			{
				this.SetProperty(ref _virtualKeyApp, value, () => this.VirtualKeyApp);
			}
        }

        public TimerVM Timer
		{
			get { return _timer; }
			set
			{
                this.SetProperty(ref _timer, value, () => this.Timer);
			}
		}

		public PotentiometerVM PotA
		{
			get { return _potA; }
			set
			{
				this.SetProperty(ref _potA, value, () => this.PotA);
			}
		}

		public PotentiometerVM PotB
		{
			get { return _potB; }
			set
			{
				this.SetProperty(ref _potB, value, () => this.PotB);
			}
		}

		public IndicatorVM Indicator
		{
			get { return _indicator; }
			set
			{
				this.SetProperty(ref _indicator, value, () => this.Indicator);
			}
		}

		public OverrideVM Override
		{
			get { return _override; }
			set
			{
				this.SetProperty(ref _override, value, () => this.Override);
			}
		}

		public LightLevelHarvestVM LightLevelHarvestVm
		{
			get { return _lightLevelHarvestVm; }
			set
			{
				this.SetProperty(ref _lightLevelHarvestVm, value, () => this.LightLevelHarvestVm);
			}
		}

		public LightLevelTargetVM LightLevelTargetVm
		{
			get { return _lightLevelTargetVm; }
			set
			{
				this.SetProperty(ref _lightLevelTargetVm, value, () => this.LightLevelTargetVm);
			}
		}

        public ScenarioVM ScenarioVm { get; set; }
		#endregion

        #region ParName and TagName
        string _parName;
        string _tagName;
        /// <summary>
        /// While TagName equals NEWUNIT, each new name is copied into the tag, so the tag follows
        /// the name until the tag is set to something else.
        /// </summary>
        public string ParName
        {
            get { return _parName; }
            set
            {
                SetProperty(ref _parName, value, () => this.ParName);
                if (this.TagName == "NEWUNIT")
                {
                    this.TagName = this.ParName;
                }
            }
        }
        public string TagName
        {
            get { return _tagName; }
            set 
            { 
                SetProperty(ref _tagName, value, () => this.TagName);
            }
        }
        #endregion
        #endregion

        #region Read/Write model

        #region Read

	    /// <summary>
	    /// Does nothing if Unit or its PPAttributes list is null. The application selector gets the
	    /// unit's network before ReadCommonConfig selects an application in it. Occupancy settings
	    /// are read second because they select the virtual key group within the application chosen
	    /// by the common read. An exception is logged and rethrown with throw, keeping its stack
	    /// trace, and the using block still disposes FinishedReadingModel.
	    /// </summary>
	    public void ReadModel()
		{
            if (this.Unit == null || this.Unit.PPAttributes == null)
				return; 

            var PPList = this.Unit.PPAttributes;
            VirtualKeyApp.CurrentCBusNetwork = this.Unit.Network;

	        using (FinishedReadingModel = BoolDone.Inst())
	        {
			    try
			    {
                    ReadCommonConfig(PPList);
                    ReadOccupancyConfig(PPList);

			    }
			    catch (Exception ex)
			    {
                    Log.Fatal("Cannot read PPAttributes through CGate: " + ex.Message);
				    throw;
			    }
	        }
		}

        /// <summary>
        /// Reads the name, tag, application, potentiometer functions, lux values and the two
        /// enabler groups. If the network has no application at the stored address, it returns
        /// right after the tag, leaving every later setting untouched.
        /// </summary>
        private void ReadCommonConfig(List<PPAttribute> PPList)
        {
            // Name
            this.ParName = PPListHelpUtility.GetSingleStrValue(PPList, "UnitName");
            // Database key path is //project/network address/p/unit address. A network unit keeps
            // its stored tag only when the stored unit type matches the current one, otherwise the
            // tag is reset to the name. A non-network unit takes the stored tag directly.
            if (IsNetworkUnit)
            {
                String lastType = CGateCommunicatorFactory.DBGet("//" + this.UnitController.Network.ProjectName + "/" + this.UnitController.Network.Address + "/p/" + this.UnitController.Unit.Address, "UnitType");
                if (lastType != this.UnitController.Unit.UnitType)
                {
                    this.TagName = this.ParName;
                }
                else
                {
                    String cTagName = CGateCommunicatorFactory.DBGet("//" + this.UnitController.Network.ProjectName + "/" + this.UnitController.Network.Address + "/p/" + this.UnitController.Unit.Address, "TagName");
                    this.TagName = cTagName;
                }
            }
            else
            {
                String localTagName = CGateCommunicatorFactory.DBGet("//" + this.UnitController.Network.ProjectName + "/" + this.UnitController.Network.Address + "/p/" + this.UnitController.Unit.Address, "TagName");
                this.TagName = localTagName;
            }


            int val = 56;    //default
            // val is passed by reference here and reused by every later single-value read in this
            // method.
            PPListHelpUtility.GetSingleHexIntValue(PPList, "Application", ref val);
            CBusApplication app = this.Unit.Network.GetApplicationByAddress(val, true);
            if (app == null)
                return;
            this.VirtualKeyApp.Select(app);
            this.VirtualKeyGroup.CurrentCBusApplication = app;
            this.Indicator.IndicatorGroup.CurrentCBusApplication = app;
            this.Override.OverrideGroup.CurrentCBusApplication = app;
            this.LightLevelHarvestVm.EnableGroup.CurrentCBusApplication = app;


            // for timer groups
            List<int> gps = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "GroupAddress", ref gps);

            // Rebuilds a potentiometer's block list with one BlockGp per GroupAddress entry,
            // numbered from 0 in list order; groups [10, 20] give block 0 on 10 and block 1 on 20.
            // Clearing first keeps repeated reads from appending duplicates. The list then serves
            // as the lookup for the timer block read when the function is 2.
            Action<string, PotentiometerVM> InfoPotentiometerData = delegate(string ptag, PotentiometerVM p)
                {
                    if (p.BlockList == null)
                        p.BlockList = new ObservableCollection<BlockGp>();

                    p.BlockList.Clear();
                    int blockAddr = 0;
                    foreach (var gp in gps)
                    {
                        p.BlockList.Add(new BlockGp()
                            {
                                BlockAddr = blockAddr,
                                GroupAddr = gp
                            });
                        blockAddr++;
                    }

                    PPListHelpUtility.GetSingleHexIntValue(PPList, string.Format("Potentiometer{0}Function", ptag), ref val);
                    // FirstOrDefault leaves SelectedFunction null when no entry has the read
                    // index.
                    p.SelectedFunction = p.FunctionList.FirstOrDefault(f => f.FuncIdx == val);
                    if (val == 2)
                    {
                        int block = 0;
                        PPListHelpUtility.GetSingleHexIntValue(PPList, string.Format("Potentiometer{0}TimerBlock", ptag), ref block);
                        p.Block = p.BlockList[block];
                    }
                };
            InfoPotentiometerData("A", this.PotA);
            InfoPotentiometerData("B", this.PotB);


            // Stored in units of 10 lux, so a raw 25 becomes 250; WriteCommonConfig divides by 10
            // on the way back.
            PPListHelpUtility.GetSingleHexIntValue(PPList, "PECMarginLux", ref val);
            this.LightLevelTargetVm.MarginLux = val * 10;

            PPListHelpUtility.GetSingleHexIntValue(PPList, "PECTargetLux", ref val);
            this.LightLevelTargetVm.TargetLux = val * 10;

            PPListHelpUtility.GetSingleHexIntValue(PPList, "PIREnablerGroup", ref val);
            this.Override.OverrideGroup.Select(val, true);
            PPListHelpUtility.GetSingleHexIntValue(PPList, "PIREnablerGroupLogic", ref val);
            // A logic value of 0 or below means enabled; WriteCommonConfig writes 0 for enabled
            // and 1 for disabled.
            Override.OverGpEnabled = val <= 0;

            PPListHelpUtility.GetSingleHexIntValue(PPList, "PECEnablerGroup", ref val);
            this.LightLevelHarvestVm.EnableGroup.Select(val, true);

            PPListHelpUtility.GetSingleHexIntValue(PPList, "PECEnablerGroupLogic", ref val);
            // Same 0-or-below-is-enabled rule as the override group logic.
            this.LightLevelHarvestVm.LLHEnabled = val <= 0;

        }

        /// <summary>
        /// Takes the virtual key block as the lowest set bit of the first BlockAllocation entry:
        /// 0x04 gives block 2 and 0x06 gives block 1. If bits 0 to 7 are all clear, it returns
        /// before selecting a group or loading the timer, leaving _key1Block at 8.
        /// </summary>
        private void ReadOccupancyConfig(List<PPAttribute> PPList) 
        {
            //Group Address        4 bytes
            List<int> gps = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "GroupAddress", ref gps);

            //block Allocation    4 bytes
            List<int> blocks = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "BlockAllocation", ref blocks);

            // if my block in blocks[0], then at key1
            _key1Block = 0;
            while (_key1Block < MaxBlockNum)
            {
                int key1BlockBit = 1 << _key1Block;
                if ((blocks[0] & key1BlockBit) == key1BlockBit)
                {
                    break;
                }
                _key1Block++;
            }
            if (_key1Block >= MaxBlockNum)
                return;
            this.VirtualKeyGroup.Select(gps[_key1Block], true);

            //Timer high/low   4Bytes*2
            List<int> timerHigh = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "TimerHighByte", ref timerHigh);
            List<int> timerLow = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "TimerLowByte", ref timerLow);

            // High byte times 256 plus low byte, so 0x01 and 0x2C give 300, which SetHMS takes as
            // a single count.
            int timer = timerHigh[_key1Block] * 256 + timerLow[_key1Block];
            Timer.SetHMS(timer);
		}

        #endregion

        #region Write

        /// <summary>
        /// Writes into the existing PPAttributes list in place, common settings before occupancy
        /// ones. TagName and UnitName are also stored as database properties only when the save
        /// dialog returned an explicit yes with SaveToDatabase set. A null result, no choice or a
        /// no skips that step.
        /// </summary>
        public void WriteModel()
		{
            if (this.Unit == null || this.Unit.PPAttributes == null)
                return;
            var PPList = this.Unit.PPAttributes;

		    this.WriteCommonConfig(PPList);
            WriteyOccupancyConfig(PPList);

            if (this.UnitController.SaveDialogResult != null)
			{
				if (this.UnitController.SaveDialogResult.Save.HasValue)
				{
					if (this.UnitController.SaveDialogResult.Save == true && this.UnitController.SaveDialogResult.SaveToDatabase)
					{
						// ms tag
                        this.Unit.SetProperty(typeof(DBSaveAttribute), "TagName", this.TagName);
                        this.Unit.SetProperty(typeof(DBSaveAttribute), "UnitName", this.ParName);
					}
				}
			}
		}

        /// <summary>
        /// Picks the block to write from BlockAllocation, stores the selected group, timer and
        /// block references at that index, then applies the fixed presets for the active scenario
        /// flags.
        /// </summary>
        private void WriteyOccupancyConfig(List<PPAttribute> PPList) 
        {
            //block Allocation    4 bytes
            List<int> blocks = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "BlockAllocation", ref blocks);

            //enable daynight first
		    if (ScenarioVm.IsAbsenceDetect || ScenarioVm.IsDayNightMove)
		    {
                blocks[0] = 2;
                blocks[1] = 1;
		    }

		    // Same lowest-set-bit search as ReadOccupancyConfig, but into a local variable. With
		    // no bit set in range, the method returns without saving anything, including a forced
		    // allocation.
		    int index = 0;
            for (; index < MaxBlockNum; index++)
            {
                int key1BlockBit = 1 << index;
                if ((blocks[0] & key1BlockBit) == key1BlockBit)
                {
                    break;
                }
            }
            if (index >= MaxBlockNum)
                return;

            // The night scenario copies the first allocation entry into the second before the list
            // is saved.
            if (ScenarioVm.IsNightMove)
                blocks[1] = blocks[0];
            PPListHelpUtility.SetIntHexValue(PPList, "BlockAllocation", blocks);

            //Group Address        4 bytes
            List<int> gps = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "GroupAddress", ref gps);
     
            // The group is written only when one is selected and the list is long enough to hold
            // this block's entry.
            if (gps.Count > index && this.VirtualKeyGroup.GetSelected() != null)
            {
                gps[index] = this.VirtualKeyGroup.GetSelected().AddressAsInt;
                PPListHelpUtility.SetIntHexValue(PPList, "GroupAddress", gps);
            }

            //Potentiometer block index
            PPListHelpUtility.SetSingleHexValue(PPList, "PotentiometerATimerBlock", index);
            PPListHelpUtility.SetSingleHexValue(PPList, "PotentiometerBTimerBlock", index);

            //Indicator block index
            List<int> indicators = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "IndicatorBlockAssignment", ref indicators);
            // Only the first indicator entry is repointed; the other entries are written back as
            // they were read.
            indicators[0] = index;
            PPListHelpUtility.SetIntHexValue(PPList, "IndicatorBlockAssignment", indicators);

            //Timer high/low   4Bytes*2
            List<int> timerHigh = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "TimerHighByte", ref timerHigh);
            List<int> timerLow = new List<int>();
            PPListHelpUtility.GetHexIntValue(PPList, "TimerLowByte", ref timerLow);
            int high, low;
            // The reverse of the read's high times 256 plus low, stored at the chosen index in
            // both byte lists.
            Timer.GetHighLowBytes(out high, out low);
            timerHigh[index] = high;
            timerLow[index] = low;
            PPListHelpUtility.SetIntHexValue(PPList, "TimerHighByte", timerHigh);
            PPListHelpUtility.SetIntHexValue(PPList, "TimerLowByte", timerLow);

            // The night preset sets the first two JP, SR and LP entries to fixed values and leaves
            // the other entries as read.
            if (ScenarioVm.IsNightMove)
            {
                List<int> JP = new List<int>();
                List<int> SR = new List<int>();
                List<int> LP = new List<int>();
                PPListHelpUtility.GetHexIntValue(PPList, "JPCommand", ref JP);
                PPListHelpUtility.GetHexIntValue(PPList, "SRCommand", ref SR);
                PPListHelpUtility.GetHexIntValue(PPList, "LPCommand", ref LP);
                JP[0] = 7;
                JP[1] = 13;
                SR[0] = 0;
                SR[1] = 7;
                LP[0] = 0;
                LP[1] = 7;
                PPListHelpUtility.SetIntHexValue(PPList, "JPCommand", JP);
                PPListHelpUtility.SetIntHexValue(PPList, "SRCommand", SR);
                PPListHelpUtility.SetIntHexValue(PPList, "LPCommand", LP);
            }
            // This runs after the night block, so when both flags are set, its JP[0] and SR[0]
            // values replace the night ones.
            if (ScenarioVm.IsDayNightMove)
            {
                List<int> JP = new List<int>();
                List<int> SR = new List<int>();
                List<int> LR = new List<int>();
                PPListHelpUtility.GetHexIntValue(PPList, "JPCommand", ref JP);
                PPListHelpUtility.GetHexIntValue(PPList, "SRCommand", ref SR);
                PPListHelpUtility.GetHexIntValue(PPList, "LRCommand", ref LR);
                JP[0] = 13;
                SR[0] = 7;
                LR[0] = 7;
                PPListHelpUtility.SetIntHexValue(PPList, "JPCommand", JP);
                PPListHelpUtility.SetIntHexValue(PPList, "SRCommand", SR);
                PPListHelpUtility.SetIntHexValue(PPList, "LRCommand", LR);
                PPListHelpUtility.SetSingleHexValue(PPList, "PIRLightMovement", 1);
                PPListHelpUtility.SetSingleHexValue(PPList, "BroadcastBlock", 1);
                PPListHelpUtility.SetSingleHexValue(PPList, "PIRDarkMovement", 3);
            }
            // The harvest scenario points the PEC function block at the same chosen index.
            if (ScenarioVm.IsLightLevelHarvest)
            {
                PPListHelpUtility.SetSingleHexValue(PPList, "PECFunctionBlock", index);
            }
        }

	    /// <summary>
	    /// Mirrors ReadCommonConfig for the values the view edits. The application and the two
	    /// enabler groups are written only when something is selected, so an empty selector keeps
	    /// the stored value. Lux values use integer division, so 255 lux is stored as 25.
	    /// </summary>
	    internal void WriteCommonConfig(List<PPAttribute> PPList)
	    {

            //Application                4 byte
            if (this.VirtualKeyApp.GetSelected() != null)
				PPListHelpUtility.SetSingleHexValue(PPList, "Application", this.VirtualKeyApp.GetSelected().AddressAsInt);

            //UnitName               16 bytes
            PPListHelpUtility.SetSingleStrValue(PPList, "UnitName", this.ParName);


            //PotentiometerAFunction     1 byte
            PPListHelpUtility.SetSingleHexValue(PPList, "PotentiometerAFunction", this.PotA.FunctionIdx);

            //PotentiometerBFunction     1 byte
            PPListHelpUtility.SetSingleHexValue(PPList, "PotentiometerBFunction", this.PotB.FunctionIdx);

            // light level target and margin       in unit of 10 lux
            PPListHelpUtility.SetSingleHexValue(PPList, "PECMarginLux", this.LightLevelTargetVm.MarginLux / 10);
            PPListHelpUtility.SetSingleHexValue(PPList, "PECTargetLux", this.LightLevelTargetVm.TargetLux / 10);

            var selLLHEgp = this.LightLevelHarvestVm.EnableGroup.GetSelected();
            if (selLLHEgp != null)
            {
                PPListHelpUtility.SetSingleHexValue(PPList, "PECEnablerGroup", selLLHEgp.AddressAsInt);
            }
            // The harvest logic is written as a string and the override logic as a number, and
            // both use 0 for enabled and 1 for disabled, matching the 0-or-below test on read.
            PPListHelpUtility.SetSingleStrValue(PPList, "PECEnablerGroupLogic", this.LightLevelHarvestVm.LLHEnabled ? "0" : "1");

            if (this.Override.OverrideGroup != null)
            {
                if (this.Override.OverrideGroup.GetSelected() != null)
                {
                    PPListHelpUtility.SetSingleHexValue(PPList, "PIREnablerGroup", this.Override.OverrideGroup.GetSelected().AddressAsInt);
                }
                PPListHelpUtility.SetSingleHexValue(PPList, "PIREnablerGroupLogic", this.Override.OverGpEnabled ? 0 : 1);
            }

        }

	    #endregion
        #endregion

		// Add new here when CBus Model changed   lile  VirtualKeyGroup
		public void SetDelphiIf(ICBusNetworkGlobalDelphiFunctions value)
		{
			// The same interface goes to these four selectors; the indicator group does not
			// receive it.
			this.VirtualKeyGroup.DelphiInterface = value;
			this.VirtualKeyApp.DelphiInterface = value;
		    this.Override.OverrideGroup.DelphiInterface = value;
		    this.LightLevelHarvestVm.EnableGroup.DelphiInterface = value;
		}

        /// <summary>
        /// The base call's outputs and return value are replaced on every path. A clash flagged by
        /// CheckOverrideGp fails with a fixed id and message, and otherwise the result is whatever
        /// the timer's validation returns.
        /// </summary>
        public override bool Validate(out int errId, out string errMsg)
        {
            base.Validate(out errId, out errMsg);
            if (this.Override.AlertImgShown)
            {
                errMsg = "Toolkit has detected that you have conﬁgured the same group address for the Enable/ Disable function as well as other functions in the unit. This is not recommended for the following reasons:\n" +
" \n" +
" * The Enab|ed/ Disabled state of the sensor won't be able to be determined from the state of the Group Address\n" +
" * When multiple PIRs are conﬁgured to share the same group, motion detected in one sensor may inadvertently enable/disable the others\n" +
" * Toggling the Enable/ Disable group from the Infrared remote won't change the Enab|ed/ Disabled state of the sensor";
                errId = 20093;
                return false;
            }
            return this.Timer.Validate(out errId, out errMsg);
        }
    }

}
