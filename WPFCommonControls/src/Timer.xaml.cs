/*
 * A user control with no behaviour of its own beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// Timer.xaml 的交互逻辑
    /// </summary>
    public partial class Timer : UserControl
    {
        public Timer()
        {
            InitializeComponent();
        }
    }
}
