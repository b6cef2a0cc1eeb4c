using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// Interaction logic for LEDIndicator.xaml
    /// </summary>
    public partial class LEDIndicator : UserControl
    {
        /// <summary>
        /// A fixed green lamp; there is no property to switch it on or off.
        /// </summary>
        public LEDIndicator()
        {
            InitializeComponent();
        }
    }
}
