/*
 * A level slider whose value is kept between a minimum and a maximum, 0 and 255 by default.
 * Changing either bound first pulls the current level inside the new bound and then stores the
 * bound. Outside the constructor, a bound that would cross the other one throws OverflowException.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// SliderForLevel.xaml 的交互逻辑
    /// </summary>
    public partial class SliderForLevel : UserControl
    {
        public SliderForLevel()
        {
            InitializeComponent();
            // The flag switches off the crossing checks while the defaults are assigned.
            _inConstruct = true;
            MinLevel = 0;
            MaxLevel = 255;
            LevelValue = MinLevel;
            _inConstruct = false;
        }

        public static readonly DependencyProperty LevelValueProperty = DependencyProperty.Register("LevelValue", typeof(int), typeof(SliderForLevel), new PropertyMetadata(default(int)));

        public static readonly DependencyProperty MaxLevelProperty = DependencyProperty.Register("MaxLevel", typeof(int), typeof(SliderForLevel), new PropertyMetadata(default(int)));

        public static readonly DependencyProperty MinLevelProperty = DependencyProperty.Register("MinLevel", typeof(int), typeof(SliderForLevel), new PropertyMetadata(default(int)));
        private readonly bool _inConstruct;

        public int LevelValue
        {
            get
            {
                return (int)GetValue(LevelValueProperty);
            }
            set
            {
                var newValue = Convert.ToInt32(value);
                // Clamps the value to the bounds: with 0 and 255, 300 becomes 255 and -5 becomes
                // 0.
                newValue = newValue <= MinLevel ? MinLevel : newValue;
                newValue = newValue >= MaxLevel ? MaxLevel : newValue;
                SetValue(LevelValueProperty, newValue);
            }
        }

        public int MaxLevel
        {
            get
            {
                return (int)GetValue(MaxLevelProperty);
            }
            set
            {
                if (!_inConstruct && value < MinLevel)
                    throw new OverflowException("Max level must over Min level!");
                // Lowering the maximum from 255 to 100 while the level is 200 sets the level to
                // 100 first, while the old maximum still applies in the clamp. Equal bounds are
                // allowed.
                LevelValue = value < LevelValue ? value : LevelValue;
                SetValue(MaxLevelProperty, value);
            }
        }

        public int MinLevel
        {
            get
            {
                return (int)GetValue(MinLevelProperty);
            }
            set
            {
                if (!_inConstruct && value > MaxLevel)
                    throw new OverflowException("Max level must over Min level!");
                LevelValue = value > LevelValue ? value : LevelValue;
                SetValue(MinLevelProperty, value);
            }
        }
    }
}
