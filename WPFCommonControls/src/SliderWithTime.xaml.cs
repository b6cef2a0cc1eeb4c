/*
 * A time slider in whole seconds, kept between MinTime and MaxTime, which default to 0 and 2010
 * (33 minutes 30 seconds). The value is clamped into the bounds, and moving a bound first pulls
 * Seconds inside it. Outside the constructor, a bound that would cross the other one throws
 * OverflowException.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// SliderWithTime.xaml 的交互逻辑
    /// </summary>
    public partial class SliderWithTime : UserControl
    {
        public SliderWithTime()
        {
            InitializeComponent();
            // The checks for crossing bounds are skipped while the defaults are set.
            _inConstruct = true;
            MinTime = 0;
            MaxTime = 2010;
            Seconds = MinTime;
            _inConstruct = false;
        }

        public static readonly DependencyProperty SecondsProperty = DependencyProperty
            .Register("Seconds", typeof(int), typeof(SliderWithTime), new PropertyMetadata(default(int)));

        public static readonly DependencyProperty MaxTimeProperty = DependencyProperty.Register("MaxTime", typeof(int), typeof(SliderWithTime), new PropertyMetadata(default(int)));

        public static readonly DependencyProperty MinTimeProperty = DependencyProperty.Register("MinTime", typeof(int), typeof(SliderWithTime), new PropertyMetadata(default(int)));
        private readonly bool _inConstruct;

        public int Seconds
        {
            get
            {
                return (int)GetValue(SecondsProperty);
            }
            set
            {
                var newValue = Convert.ToInt32(value);
                // With bounds 0 and 2010, 3000 stores 2010 and -1 stores 0.
                newValue = newValue <= MinTime ? MinTime : newValue;
                newValue = newValue >= MaxTime ? MaxTime : newValue;
                SetValue(SecondsProperty, newValue);
            }
        }

        public int MaxTime
        {
            get
            {
                return (int)GetValue(MaxTimeProperty);
            }
            set
            {
                if (!_inConstruct && value < MinTime)
                    throw new OverflowException("Max Time must over Min Time!");
                // Seconds is adjusted before the new maximum is stored, so the clamp inside it
                // still uses the old maximum; setting a maximum of 60 while Seconds is 90 leaves
                // Seconds at 60.
                Seconds = value < Seconds ? value : Seconds;
                SetValue(MaxTimeProperty, value);
            }
        }

        public int MinTime
        {
            get
            {
                return (int)GetValue(MinTimeProperty);
            }
            set
            {
                if (!_inConstruct && value > MaxTime)
                    throw new OverflowException("Max Time must over Min Time!");
                Seconds = value > Seconds ? value : Seconds;
                SetValue(MinTimeProperty, value);
            }
        }
    }
}
