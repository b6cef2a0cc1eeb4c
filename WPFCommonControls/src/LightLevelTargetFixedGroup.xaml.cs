/*
 * User control whose only logic is the integer dependency property SliderLevel, default 0, which
 * XAML can bind or style. The constructor just loads the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    ///     Interaction logic for LightLevelTargetFixedGroup.xaml
    /// </summary>
    public partial class LightLevelTargetFixedGroup : UserControl
    {
        public static readonly DependencyProperty SliderLevelProperty =
            DependencyProperty.Register("SliderLevel", typeof (int), typeof (LightLevelTargetFixedGroup),
                new PropertyMetadata(0));
        public int SliderLevel
        {
            get { return (int) GetValue(SliderLevelProperty); }
            set { SetValue(SliderLevelProperty, value); }
        }
        public LightLevelTargetFixedGroup()
        {
            InitializeComponent();
        }
    }
}
