/*
 * A percent slider whose value is clamped to bounds read from the control's MaxPercent and
 * MinPercent resources and then stored as a whole number.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// SliderWithPercent.xaml 的交互逻辑
    /// </summary>
    public partial class SliderWithPercent : UserControl
    {
        public SliderWithPercent()
        {
            InitializeComponent();
        }

        public int PercentValue 
        { 
            get
            {
                return (int)GetValue(PercentValueProperty);
            }
            set
            {
                double percentNum = value;
                // Both resource keys must hold boxed doubles; with bounds 0 and 100, setting 150
                // stores 100.
                var maxPercent = (double)Resources["MaxPercent"];
                var minPercent = (double)Resources["MinPercent"];
                percentNum = percentNum <= minPercent ? minPercent : percentNum;
                percentNum = percentNum >= maxPercent ? maxPercent : percentNum;
                // Convert.ToInt32 rounds a fractional bound half to even, so a maximum of 99.5
                // stores 100.
                SetValue(PercentValueProperty, Convert.ToInt32(percentNum));
            }
        }

        public static readonly DependencyProperty PercentValueProperty = DependencyProperty
            .Register("PercentValue", typeof(int), typeof(SliderWithPercent), new PropertyMetadata(default(int)));
    }
}
