/*
 * Holds the bank-switching settings of a multi-sensor unit, which are eight bank groups, an
 * override group, a light-level-harvesting enable group and an indicator. ReadModel and WriteModel
 * map these settings to and from the unit's PP attributes, and both do nothing when Unit or its PP
 * attributes are missing. All bank groups share one address filter owned here. When a bank picks a
 * group it updates that filter and calls NotifyOtherGP, which asks the other banks to refresh
 * their lists.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using CBusLogicModel;
using HydraCommon;
using MultiSensorPage.ViewModel.SubViewModel;
using MVVMBase.SharedControl;

namespace MultiSensorPage.ViewModel
{
    public class BankSwitchingVM : BaseVM
    {
        /// <summary>
        /// The number of bank groups built; NumberOfBanks says how many of them are active.
        /// </summary>
        private const int _MaxBanks = MultiSensorConst.MaxNumberOfBanks;

        private int _numberOfBanks;
        private List<BankGroupVM> _bankGroups;
        private IndicatorVM _indicator;
        private OverrideVM _override;
        private LightLevelHarvestVM _lightLevelHarvest;

        /// <summary>
        /// True while NotifyOtherGP refreshes the other banks, so BankGroupVM's selection handler
        /// ignores any selection raised during that refresh.
        /// </summary>
        public bool Notifying { get; private set; }

        public BankSwitchingVM(Scenario.ScenarioVM scenarioVm)
        {
            // Two banks are active until ReadModel reads the stored count.
            _numberOfBanks = 2;
            
            //init banks
            _bankGroups = new List<BankGroupVM>();
            //init address filter
            AddressFilter = new BitArray(MultiSensorConst.GetInstance().UnusedAddrInt + 1);
            // Holds one bit per group address, up to and including the unused address, and every
            // bit starts true. A bank's choice clears the bit of its address. The same array
            // object is given to each bank group, so every bank sees each change.
            AddressFilter.SetAll(true);
            for (int i = 0; i < _MaxBanks; i++)
            {
                _bankGroups.Add(new BankGroupVM()
                                    {
                                        BankGroup = {AddressFilter = AddressFilter},
                                        ParentVm = this
                                    });
            }            

            _indicator = new IndicatorVM();

            _override = new OverrideVM();

            ScenarioVm = scenarioVm;

            _lightLevelHarvest = new LightLevelHarvestVM();
        }

        public int MaxNumBankGrps
        {
            get { return _MaxBanks; }
        }

        public int NumberOfBanks
        {
            get { return _numberOfBanks; }
            set
            {
                SetProperty(ref _numberOfBanks, value, () => (NumberOfBanks));
            }
        }

        public List<BankGroupVM> BankGroups
        {
            get { return _bankGroups; }
            set { SetProperty(ref _bankGroups, value, () => (BankGroups)); }
        }

        public BitArray AddressFilter { get; set; }

        public IndicatorVM Indicator
        {
            get { return _indicator; }
            set { SetProperty(ref _indicator, value, () => (Indicator)); }
        }

        public OverrideVM Override
        {
            get { return _override; }
            set { SetProperty(ref _override, value, () => (Override)); }
        }

        public LightLevelHarvestVM LightLevelHarvest
        {
            get { return _lightLevelHarvest; }
            set { SetProperty(ref _lightLevelHarvest, value, () => (LightLevelHarvest)); }
        }

        public Scenario.ScenarioVM ScenarioVm { get; set; }

        public void SetDelphiIf(ICBusNetworkGlobalDelphiFunctions value)
        {
            foreach (var bg in BankGroups)
            {
                bg.BankGroup.DelphiInterface = value;
            }

            Override.OverrideGroup.DelphiInterface = value;
            LightLevelHarvest.EnableGroup.DelphiInterface = value;
        }

        public void NotifyOtherGP(BankGroupVM s)
        {
            Notifying = true;
            // Skips the bank that made the change and any entry without a group.
            foreach (var bankGp in BankGroups.Where(bankGp => bankGp != null && bankGp.BankGroup != null && bankGp != s))
            {
                bankGp.BankGroup.RefreshDataList(false);
            }
            Notifying = false;
        }

        #region Read Write model
        public void ReadModel()
        {
            if (Unit == null || Unit.PPAttributes == null)
            {
                return;
            }

            var ppas = Unit.PPAttributes;
            var attrValue = 56;
            PPListHelpUtility.GetSingleHexIntValue(ppas, "Application", ref attrValue);

            var appOfUnit = Unit.Network.GetApplicationByAddress(attrValue, true);
            // Without a matching application nothing further is read, so the banks keep their
            // earlier selections and values.
            if (appOfUnit == null)
                return;

            Override.OverrideGroup.CurrentCBusApplication = appOfUnit;
            LightLevelHarvest.EnableGroup.CurrentCBusApplication = appOfUnit;

            // attrValue is reused here; it is cleared first so a missing attribute reads as inactive.
            attrValue = 0;
            PPListHelpUtility.GetSingleHexIntValue(ppas, "PECFunctionActive", ref attrValue);
            if (attrValue > 0)
            {
                // Reading PECEnablerGroup overwrites attrValue, so PECFunctionActive is read again
                // before LLHEnabled is set.
                PPListHelpUtility.GetSingleHexIntValue(ppas, "PECEnablerGroup", ref attrValue);
                LightLevelHarvest.EnableGroup.Select(attrValue, true);
                PPListHelpUtility.GetSingleHexIntValue(ppas, "PECFunctionActive", ref attrValue);
                LightLevelHarvest.LLHEnabled = (attrValue > 0);
            }

            foreach (var bankGp in BankGroups)
            {
                bankGp.BankGroup.CurrentCBusApplication = appOfUnit;
            }

            var bgAdds = new List<int>();
            PPListHelpUtility.GetHexIntValue(ppas, "GroupAddress", ref bgAdds);

            var bankSwitch = new List<int>();
            PPListHelpUtility.GetHexIntValue(ppas, "BlockBankSwitchActive", ref bankSwitch);
            // A bank counts as active when its switch entry is 1 or more; [1,1,0,0,0,0,0,0] gives
            // two banks, which matches what WriteModel stores.
            var numBanks = bankSwitch.Count(p => p >= 1);
            NumberOfBanks = numBanks;
            
            // The same list now receives the BlockGroupLogic values, where an entry of 0 means the
            // bank's function is on; WriteModel uses the same encoding in reverse.
            PPListHelpUtility.GetHexIntValue(ppas, "BlockGroupLogic", ref bankSwitch);
            var lux1 = new List<int>(); 
            var lux2 = new List<int>();
            PPListHelpUtility.GetHexIntValue(ppas, "LightLevelStore1", ref lux1);
            PPListHelpUtility.GetHexIntValue(ppas, "LightLevelStore2", ref lux2);
            var bgCount = 0;
            // Each attribute list must hold at least one entry per bank group, eight here, or the
            // indexing below throws. LightLevelStore1 holds the high lux and LightLevelStore2 the
            // low lux.
            foreach (var bankGp in BankGroups)
            {
                bankGp.BankGroup.Select(bgAdds[bgCount], true);
                bankGp.FunctionOn = (bankSwitch[bgCount] == 0);
                bankGp.LowLux = lux2[bgCount];
                bankGp.HighLux = lux1[bgCount];
                bgCount++;
            }
        }

        /// <summary>
        /// The inverse of ReadModel: the enable group, then per bank its group, whether its bank
        /// switch is active (the first NumberOfBanks banks), its group logic and its two lux stores.
        /// </summary>
        public void WriteModel()
        {
            if (Unit == null || Unit.PPAttributes == null)
            {
                return;
            }

            var ppas = Unit.PPAttributes;
            if (LightLevelHarvest.EnableGroup.GetSelected() != null)
            {
                PPListHelpUtility.SetSingleHexValue(ppas, "PECEnablerGroup", LightLevelHarvest.EnableGroup.GetSelected().AddressAsInt);
            }

            var bgAdds = new List<int>();
            // The stored addresses are read first, so a bank with nothing selected keeps the
            // address already stored.
            PPListHelpUtility.GetHexIntValue(ppas, "GroupAddress", ref bgAdds);
            var bankSwitch = new List<int>();
            var groupLogic = new List<int>();
            var lux1 = new List<int>();
            var lux2 = new List<int>();
            var bgCount = 0;
            foreach (var bankGp in BankGroups)
            {
                if (bankGp.BankGroup.GetSelected() != null)
                {
                    bgAdds[bgCount] = bankGp.BankGroup.GetSelected().AddressAsInt;
                }
                // Active flags follow position: with NumberOfBanks 3 the first three banks get 1
                // and the rest get 0, so which banks are active depends only on their order.
                bankSwitch.Add(bgCount < NumberOfBanks ? 1 : 0);
                groupLogic.Add(bankGp.FunctionOn ? 0 : 1);
                lux1.Add(bankGp.HighLux);
                lux2.Add(bankGp.LowLux);
                bgCount++;
            }
            PPListHelpUtility.SetIntHexValue(ppas, "GroupAddress", bgAdds);
            PPListHelpUtility.SetIntHexValue(ppas, "BlockBankSwitchActive", bankSwitch);
            PPListHelpUtility.SetIntHexValue(ppas, "BlockGroupLogic", groupLogic);
            PPListHelpUtility.SetIntHexValue(ppas, "LightLevelStore1", lux1);
            PPListHelpUtility.SetIntHexValue(ppas, "LightLevelStore2", lux2);
        }
        #endregion 
    }
}
