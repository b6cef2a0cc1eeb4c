/*
 * Holds the scenario flags for one unit (night move, day/night move, absence detect, bank switch
 * and light level harvest) as bindable properties. Most flag setters raise a change notice and
 * then ask the attached light level target view model, if one is set, to refresh its ambient
 * display. IsBankSwitch and IsNotBankSwitch are kept as a complementary pair, and LLTVis is
 * derived from the day/night move and harvest flags. ReadModel and WriteModel move only the
 * harvest flag to and from the unit's "PECFunctionActive" attribute.
 */
using CBusLogicModel;
using GlobalCommon;
using MVVMBase;
using System.Collections.Generic;
using System.Windows;
using MultiSensorPage.ViewModel.SubViewModel;

namespace MultiSensorPage.ViewModel.Scenario
{
    public class ScenarioVM : ViewModelBase
    {
        public event PropertyChangedWithValueEventHandler<bool> ScenarioSelectedHandle;
        /// <summary>
        /// Optional link to the light level target view model; every setter that refreshes it
        /// checks for null first, so flags set before it is assigned just skip the refresh.
        /// </summary>
        public SubViewModel.LightLevelTargetVM LightLevelTargetViewModel;

        private bool _isNightMove;
        public bool IsNightMove
        {
            get { return _isNightMove; }

            set
            {
                SetProperty(ref _isNightMove, value, () => IsNightMove);
                OnPropertyChangedWithValue(ScenarioSelectedHandle, () => IsNightMove, false, value);

                if (LightLevelTargetViewModel != null)
                {
                    LightLevelTargetViewModel.RefreshShowAmbient();
                }
            }
        }

        private bool _isDayNightMove;
        public bool IsDayNightMove
        {
            get { return _isDayNightMove; }

            set
            {
                SetProperty(ref _isDayNightMove, value, () => IsDayNightMove);
                
               // LLTVis is Hidden only when day/night move is on and harvest is off (true, false
               // gives Hidden; any other pair gives Visible). The harvest setter applies the same
               // rule, so the result does not depend on which of the two flags is set last.
               LLTVis = (value == true && IsLightLevelHarvest == false) ? Visibility.Hidden : Visibility.Visible;
               OnPropertyChangedWithValue(ScenarioSelectedHandle, () => IsDayNightMove, false, value);

               if (LightLevelTargetViewModel != null)
               {
                   LightLevelTargetViewModel.RefreshShowAmbient();
               }
            }
        }

        

        private bool _isAbsenceDetect;
        public bool IsAbsenceDetect
        {
            get { return _isAbsenceDetect; }

            set
            {
                SetProperty(ref _isAbsenceDetect, value, () => IsAbsenceDetect);
                OnPropertyChangedWithValue(ScenarioSelectedHandle, () => IsAbsenceDetect, false, value);

                if (LightLevelTargetViewModel != null)
                {
                    LightLevelTargetViewModel.RefreshShowAmbient();
                }
            }
        }
        
        private bool _isBankSwitch;
        public bool IsBankSwitch
        {
            get { return _isBankSwitch; }

            set
            {
                SetProperty(ref _isBankSwitch, value, () => IsBankSwitch);
                // Writing the complement's backing field rather than the IsNotBankSwitch property
                // keeps the two setters from calling each other.
                SetProperty(ref _isNotBankSwitch, !value, () => IsNotBankSwitch);

                if (LightLevelTargetViewModel != null)
                {
                    LightLevelTargetViewModel.RefreshShowAmbient();
                }

                    
            }
        }

        private bool _isLightLevelHarvest;
        public bool IsLightLevelHarvest
        {
            get { return _isLightLevelHarvest; } 
            set 
            { 
                SetProperty(ref _isLightLevelHarvest, value, () => IsLightLevelHarvest);
                LLTVis = (value == false && IsDayNightMove== true) ? Visibility.Hidden : Visibility.Visible;

                if (LightLevelTargetViewModel != null)
                {
                    LightLevelTargetViewModel.RefreshShowAmbient();
                }
            }
        }

        /// <summary>
        /// Starts true so the pair agrees with _isBankSwitch, which starts false.
        /// </summary>
        private bool _isNotBankSwitch = true;

        public bool IsNotBankSwitch
        {
            get { return _isNotBankSwitch; }
            set
            {
                SetProperty(ref _isNotBankSwitch, value, () => IsNotBankSwitch);
                SetProperty(ref _isBankSwitch, !value, () => IsBankSwitch);
            }
        }



        public void ReadModel()
        {
            if (Unit == null || Unit.PPAttributes == null)
                return;
            List<PPAttribute> ppa = Unit.PPAttributes;
            int retVal = 0;
            PPListHelpUtility.GetSingleHexIntValue(ppa, "PECFunctionActive", ref retVal);
            // retVal starts at 0, so harvest reads as on only if the helper leaves a value above
            // zero. Going through the property also recomputes LLTVis and refreshes the ambient
            // display.
            IsLightLevelHarvest = (retVal > 0);
        }

        public void WriteModel()
        {
            if (Unit == null || Unit.PPAttributes == null)
                return;
            List<PPAttribute> ppa = Unit.PPAttributes;
            // Inverse of ReadModel: the flag is stored as the string "1" or "0".
            string retVal = (IsLightLevelHarvest == true) ? "1" : "0";
            PPListHelpUtility.SetSingleStrValue(ppa, "PECFunctionActive", retVal);
        }

        

        /// <summary>
        /// Visible is the enum's default value, so LLTVis reads Visible until a flag setter changes
        /// it.
        /// </summary>
        private Visibility _lltVis;

        public Visibility LLTVis
        {
            get { return _lltVis; }
            set { SetProperty(ref _lltVis, value, () => LLTVis); }
        }
    }
}
