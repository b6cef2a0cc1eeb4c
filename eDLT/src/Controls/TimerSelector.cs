/*
 * Treats the time-of-day part of the picker's value as a duration in seconds. TimerValue writes
 * that duration after clamping it. A user edit outside MinValue..MaxValue is clamped back before
 * TimerValueChanged is raised.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace eDLT.Controls
{
    /// <summary>
    /// A time picker for a timer duration in seconds (<see cref="TimerValue"/>), shown as hours, minutes and seconds
    /// and kept within MinValue..MaxValue.
    /// </summary>
    public class TimerSelector : DateTimePicker
    {
        private bool updating;

        public event EventHandler TimerValueChanged;

        /// <summary>
        /// 86399 seconds is 23:59:59, the largest time of day the picker can hold.
        /// </summary>
        public int MaxValue { get; set; } = 86399;

        public int MinValue { get; set; }

        [Bindable(true)]
        public int TimerValue
        {
            get { return (int)Value.TimeOfDay.TotalSeconds; }
            set
            {
                // Example: with MaxValue 3600, a value of 5000 becomes 3600 and shows as 01:00:00.
                int seconds = Math.Max(MinValue, Math.Min(MaxValue, value));
                updating = true;
                // Keeps the date and replaces only the time. The updating flag makes
                // OnValueChanged return early, so setting TimerValue raises no TimerValueChanged.
                Value = Value.Date.AddSeconds(seconds);
                updating = false;
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            if (updating) return;
            int seconds = (int)Value.TimeOfDay.TotalSeconds;
            if (seconds > MaxValue || seconds < MinValue)
            {
                // The clamping write returns early in OnValueChanged through the updating flag,
                // and the event below then reports the clamped time.
                TimerValue = seconds;
            }
            TimerValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
