/*
 * Edits a light-level target as a target lux and a margin. From these it derives a low and a high
 * bound clamped to 0 to 2000 lux, a range title and an alert flag. Setting the target, the margin
 * or either bound raises change notifications for every derived value. A background loop started
 * in the constructor never returns and polls the unit's light level into AmbientMeasure while
 * AmbientAutoRefresh is on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using MultiSensorPage.ViewModel.Scenario;
using MVVMBase;

namespace MultiSensorPage.ViewModel.SubViewModel
{
    public class LightLevelTargetVM : BaseVM
    {
        private const int MaxLux = 2000;

        private int _targetLux;
        private int _marginLux;
        private string _ambientMeasure;
        private bool _ambientAutoRefresh;
        /// <summary>
        /// Gate for the polling loop: when set, the loop runs a pass about every 500 ms; when
        /// reset, the loop blocks at its next wait.
        /// </summary>
        private readonly ManualResetEvent _refreshEvent;
        private bool _isNetWorkUnit;
        private int _marginLuxMax;
        private bool _EnableSaveToNetwork;
        private ScenarioVM _ScenarioVm;
        private bool _ShowAmbient;

        public LightLevelTargetVM()
        {
            TargetLux = 155;
            MarginLux = 85;
            _refreshEvent = new ManualResetEvent(false);
            AmbientMeasure = "Unknown";
            AmbientAutoRefresh = false;
            
            Task.Factory.StartNew(funcRefreshAmbient);
        }

        public int TargetLux
        {
            get { return _targetLux; }
            set
            {
                SetProperty(ref _targetLux, value, () => (TargetLux));
                // The margin may not exceed the target: lowering the target from 155 to 60 with a
                // margin of 85 cuts the margin to 60, giving a range of 0 ~ 120.
                if (MarginLux > value)
                {
                    MarginLux = value;
                }
                MarginLuxMax = value;
                OnPropertyChanged(()=>(LowLuxPos));
                OnPropertyChanged(()=>(HighLuxPos));
                OnPropertyChanged(()=>(LuxRangeTitle));
                OnPropertyChanged(()=>(AlertImgShown));
            }
        }

        public int MarginLux
        {
            get { return _marginLux; }
            set 
            { 
                SetProperty(ref _marginLux, value, () => (MarginLux));
                OnPropertyChanged(() => (LowLuxPos));
                OnPropertyChanged(() => (HighLuxPos));
                OnPropertyChanged(() => (LuxRangeTitle));
                OnPropertyChanged(() => (AlertImgShown));
            }
        }

        public int LowLuxPos
        {
            get
            {
                // With target 155 and margin 85 the bounds are 70 and 240, and the title reads
                // Target Range: 70 ~ 240 Lux.
                int lowLux = TargetLux - MarginLux;
                if (lowLux < 0)
                {
                    lowLux = 0;
                }
                if (lowLux > MaxLux)
                {
                    lowLux = MaxLux;
                }
                return lowLux;
            }
            set {
                // Moving a bound changes the margin and not the target: low 100 with target 155
                // gives margin 55 and moves the high bound to 210.
                MarginLux = (TargetLux - value);
                OnPropertyChanged(() => (LuxRangeTitle));
                OnPropertyChanged(() => (AlertImgShown));
            }
        }

        public int HighLuxPos
        {
            get
            {
                int highLux = TargetLux + MarginLux;
                if (highLux < 0)
                {
                    highLux = 0;
                }
                if (highLux > MaxLux)
                {
                    highLux = MaxLux;
                }
                return highLux;
            }
            set {
                // High 300 with target 155 gives margin 145, which pulls the low bound to 10 and
                // turns the alert on.
                MarginLux = (value - TargetLux);
                OnPropertyChanged(() => (LuxRangeTitle));
                OnPropertyChanged(() => (AlertImgShown));
            }
        }

        public string LuxRangeTitle
        {
            get
            {
                return "Target Range: " + LowLuxPos + " ~ " + HighLuxPos +" Lux";
            }
        }

        public string AmbientMeasure
        {
            get { return _ambientMeasure; }
            set { SetProperty(ref _ambientMeasure, value, () => (AmbientMeasure)); }
        }

        public bool AmbientAutoRefresh
        {
            get { return _ambientAutoRefresh; }
            set
            {
                SetProperty(ref _ambientAutoRefresh, value, () => (AmbientAutoRefresh));
                // Turning the refresh on shows Refresh... and then releases the loop; turning it
                // off lets any pass in progress finish before the loop blocks.
                if (value)
                {
                    AmbientMeasure = "Refresh...";
                    Thread.Sleep(500);
                    _refreshEvent.Set();                    
                }
                else
                {
                    _refreshEvent.Reset();
                }
            }
        }

        public bool IsNetWorkUnit
        {
            get { return _isNetWorkUnit; }
            set { SetProperty(ref _isNetWorkUnit, value, () => (IsNetWorkUnit)); }
        }

        /// <summary>
        /// The Max Margin allowed, and the Max should not exceed Target Lux
        /// </summary>
        public int MarginLuxMax
        {
            get { return _marginLuxMax; }
            set { SetProperty(ref _marginLuxMax, value, () => (MarginLuxMax)); }
        }

        public bool AlertImgShown
        {
            get 
            {
                // Alerts when the low bound is 10 lux or less, which includes every case clamped
                // to 0.
                return (LowLuxPos <= 10);
            }
        }

        public bool EnableSaveToNetwork
        {
            get { return _EnableSaveToNetwork; }
            // Raises no change notification; call RefreshShowAmbient after changing it so
            // ShowAmbient is read again.
            set { _EnableSaveToNetwork = value; }
            
        }

        public ScenarioVM ScenarioVm
        {
            get { return _ScenarioVm; }
            set
            {
                _ScenarioVm = value;
                // Registers this view model back on the scenario, so the assigned value must not
                // be null.
                _ScenarioVm.LightLevelTargetViewModel = this;
            }
        }

        public bool ShowAmbient
        {
            get
            {
                // Visible only when saving to the network is enabled and harvesting and day/night
                // move are not both on; ScenarioVm must be set.
                return (EnableSaveToNetwork && (!ScenarioVm.IsLightLevelHarvest || !ScenarioVm.IsDayNightMove));
            }
            set
            {
                _ShowAmbient = value;
                OnPropertyChanged(() => ShowAmbient);
            }
        }

        #region Ambient light refresh

        private void funcRefreshAmbient()
        {
            while (true)
            {
                _refreshEvent.WaitOne();

                try
                {
                    if (Unit == null)
                    {
                        continue;
                    }
                    Unit.DoPSync();
                    Action act = () => { AmbientMeasure = Unit.Get("LightLevel") + " Lux"; };
                    Dispatcher.CurrentDispatcher.Invoke(act);
                }
                catch (Exception)
                { }
                Thread.Sleep(500);
            }
        }
        #endregion

        public void RefreshShowAmbient()
        {
            // Assigning through the setter raises the change notification that makes bindings read
            // the computed getter again.
            ShowAmbient = EnableSaveToNetwork && (!ScenarioVm.IsLightLevelHarvest || !ScenarioVm.IsDayNightMove);
        }
          
    }
}
