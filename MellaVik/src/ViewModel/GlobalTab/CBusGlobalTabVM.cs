/*
 * Holds the unit's global options as bindable booleans and moves them to and from the unit's PP
 * attribute list. Model2VM reads each named attribute through fillInViewModelFromPP and assigns it
 * through the property setters, so change notifications and the clock-to-burden rule apply.
 * VM2Model writes the backing fields back through saveToPPModel. Both helpers invert the three
 * learn attributes, so for those the stored value is the opposite of the shown value.
 */
using System;

using Diag = System.Diagnostics;
using System.Windows.Input;

using MVVMBase;

using CBusLogicModel.CBusObjects;
using MellaVik.Mapping;
using HydraCommon;
using CBusLogicModel.CBusObjects.BaseObjects;
using CBusLogicModel;
using MVVMBase.SharedControl;
using CBusLogicModel.Units;
using MellaVik.BaseViewModels;
using MVVMBase.BaseViewModels;

using MVVMBase.Mapping;

namespace MellaVik.ViewModel.GlobalTab
{
    public class CBusGlobalTabVM : DimarVMBase
    {

        public IntPtr DelphiWndHandler { get; set; }

        public CBusGlobalTabVM(PelreNexConf conf, CBusBaseModel unit)
        {
            Conf = conf;
            Unit = unit;
        }

        #region GlobalCat

        private bool enableClock = false;
        /// <summary>
        /// Turning the clock off also clears EnableBurden, so burden can only stay on while the
        /// clock is enabled; turning the clock on leaves EnableBurden as it was.
        /// </summary>
        public bool EnableClock
        {
            get { return enableClock; }
            set
            {
                SetProperty(ref enableClock, value, () => EnableClock);
                //Disable burden
                if (!value)
                {
                    EnableBurden = false;
                }
            }
        }

        private bool enableBurden = false;
        public bool EnableBurden
        {
            get { return enableBurden; }
            set
            {
                SetProperty(ref enableBurden, value, () => EnableBurden);
            }
        }
                
        private bool enableToggle = false;
        public bool EnableToggle
        {
            get { return enableToggle; }
            set
            {
                SetProperty(ref enableToggle, value, () => EnableToggle);
            }
        }


        private bool enablePriority= false;
        public bool EnablePriority
        {
            get { return enablePriority; }
            set
            {
                SetProperty(ref enablePriority, value, () => EnablePriority);
            }
        }
                
        private bool allowLearnMode = false;
        public bool AllowLearnMode
        {
            get { return allowLearnMode; }
            set
            {
                SetProperty(ref allowLearnMode, value, () => AllowLearnMode);
            }
        }
                
        private bool learnAnyApplication = false;
        public bool LearnAnyApplication
        {
            get { return learnAnyApplication; }
            set
            {
                SetProperty(ref learnAnyApplication, value, () => LearnAnyApplication);
                // LearnCurApplication has no field of its own and is derived from
                // learnAnyApplication, so it must be notified here to keep a second bound control
                // in step.
                OnPropertyChanged(() => LearnCurApplication);
            }
        }
        /// <summary>
        /// Mirror of LearnAnyApplication for a second radio button; the setter writes the field
        /// directly, and LearnAnyApplication's setter notifies both.
        /// </summary>
        public bool LearnCurApplication
        {
            get { return !learnAnyApplication; }
            set
            {
                learnAnyApplication = !value;
            }
        }

        //Buttons are command for viewmodel
        private bool learnedFlag = false;
        public bool LearnedFlag
        {
            get { return learnedFlag; }
            set
            {
                SetProperty(ref learnedFlag, value, () => LearnedFlag);
                // UnitHasLearned is computed from learnedFlag, so its text changes only when this
                // setter notifies it.
                OnPropertyChanged(() => UnitHasLearned);
            }
        }

        public string UnitHasLearned {
            get
            {
                if (!learnedFlag) return "No";
                return "Yes";
            }
        }

        private ICommand _resetLearnClick;
        /// <summary>
        /// The command is created on first read and reused afterwards; a value assigned through the
        /// setter replaces it.
        /// </summary>
        public ICommand ResetLearnClick
        {
            get
            {
                if (_resetLearnClick == null)
                    _resetLearnClick = new CommandBase(OnRestLearnClick);
                return _resetLearnClick;
            }
            set
            {
                _resetLearnClick = value;
            }
        }

        /// <summary>
        /// Only clears the view-model flag, which also refreshes UnitHasLearned to No; the
        /// attribute list is unchanged until VM2Model writes learnedFlag back.
        /// </summary>
        private void OnRestLearnClick(object obj)
        {
            LearnedFlag = false;
        }

        #endregion

        #region VMFunction

        /// <summary>
        /// EnableClock is set before EnableBurden, so a false clock clears burden first and the
        /// stored Burden value is then applied on top.
        /// </summary>
        public void Model2VM()
        {
            EnableClock = fillInViewModelFromPP("ClockGenEnable");
            EnableBurden = fillInViewModelFromPP("Burden");
            EnableToggle = fillInViewModelFromPP("LocalToggleEnable");
            EnablePriority = fillInViewModelFromPP("NetworkPriority");
            AllowLearnMode = fillInViewModelFromPP("LearnMode");
            LearnAnyApplication = fillInViewModelFromPP("LearnAnyApplication");
            LearnedFlag = fillInViewModelFromPP("LearnedFlag");
        }

        /// <summary>
        /// Returns false without a unit or attribute list, or when GetSingleHexIntValue reports the
        /// attribute was not read; the inversion is skipped then, so a missing learn attribute also
        /// reads as false. Otherwise any nonzero value is true, e.g. ClockGenEnable 1 gives true,
        /// while LearnMode 0 gives false, inverted to true.
        /// </summary>
        private bool fillInViewModelFromPP(string ppAttributeName)
        {
            bool result = false;
            if (Unit == null) return result;
            var pplist = Unit.PPAttributes;
            if (pplist == null) return result;

            int value = PelreNexConst.GetInstance().UnusedBoolInt;
            if (PPListHelpUtility.GetSingleHexIntValue(pplist, ppAttributeName, ref value))
            {
                result = !(value == 0);
                //Learn settings are stored inverted
                if (ppAttributeName == "LearnMode" || ppAttributeName == "LearnAnyApplication" || ppAttributeName == "LearnedFlag")
                {
                    result = !result;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the backing fields, not the properties, so no notifications or side effects run;
        /// each boolean is stored as 1 or 0 under the same names Model2VM reads.
        /// </summary>
        public void VM2Model()
        {
            saveToPPModel("ClockGenEnable", enableClock);
            saveToPPModel("Burden", enableBurden);
            saveToPPModel("LocalToggleEnable", enableToggle);
            saveToPPModel("NetworkPriority", enablePriority);
            saveToPPModel("LearnMode", allowLearnMode);
            saveToPPModel("LearnAnyApplication", learnAnyApplication);
            saveToPPModel("LearnedFlag", learnedFlag);
        }

        /// <summary>
        /// Mirrors fillInViewModelFromPP: it does nothing without a unit or attribute list, and
        /// flips the three learn attributes before storing, so AllowLearnMode true is written as 0
        /// and reads back as true.
        /// </summary>
        private void saveToPPModel(string ppAttributeName, bool enable)
        {
            if (Unit == null) return;
            var pplist = Unit.PPAttributes;
            if (pplist == null) return;

            //Learn settings are stored inverted
            if (ppAttributeName == "LearnMode" || ppAttributeName == "LearnAnyApplication" || ppAttributeName == "LearnedFlag")
            {
                enable = !enable;
            }
            PPListHelpUtility.SetSingleHexValue(pplist, ppAttributeName, enable ? 1 : 0);
        }

        #endregion
    }
}
