namespace MultiSensorPage.ViewModel.SubViewModel
{
    /// <summary>
    /// The occupancy hold time. The unit keeps it in seconds as two bytes per block
    /// (TimerHighByte * 256 + TimerLowByte); the page shows it as hours, minutes and seconds.
    /// </summary>
    public class TimerVM : BaseVM
    {
        /// <summary>The largest time two bytes hold.</summary>
        public const int MaxTotalSeconds = 65535;

        private int _hours;
        private int _minutes;
        private int _seconds;

        public int Hours
        {
            get { return _hours; }
            set { SetProperty(ref _hours, value, () => Hours); OnPropertyChanged(() => TotalSeconds); }
        }

        public int Minutes
        {
            get { return _minutes; }
            set { SetProperty(ref _minutes, value, () => Minutes); OnPropertyChanged(() => TotalSeconds); }
        }

        public int Seconds
        {
            get { return _seconds; }
            set { SetProperty(ref _seconds, value, () => Seconds); OnPropertyChanged(() => TotalSeconds); }
        }

        /// <summary>The hold time in seconds; setting it splits it into hours, minutes and seconds.</summary>
        public int TotalSeconds
        {
            get { return Hours * 3600 + Minutes * 60 + Seconds; }
            set { SetHMS(value); }
        }

        public void SetHMS(int totalSeconds)
        {
            Hours = totalSeconds / 3600;
            Minutes = totalSeconds % 3600 / 60;
            Seconds = totalSeconds % 60;
        }

        public void GetHighLowBytes(out int high, out int low)
        {
            high = TotalSeconds / 256;
            low = TotalSeconds % 256;
        }

        public override bool Validate(out int errId, out string errMsg)
        {
            base.Validate(out errId, out errMsg);
            if (TotalSeconds < 0 || TotalSeconds > MaxTotalSeconds)
            {
                errId = 1;
                errMsg = "The timer must be between 0 and " + MaxTotalSeconds + " seconds.";
                return false;
            }
            return true;
        }
    }
}
