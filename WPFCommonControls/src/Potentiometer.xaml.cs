/*
 * A user control that shows a system warning icon, a port caption and a function combo box, and
 * passes its refresh button's clicks to a delegate that the host supplies. The caption and the
 * delegate are dependency properties, so both can be bound. The combo box's selection event is
 * forwarded rather than raised again, so handlers receive the combo box as sender.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using GlobalCommon;

namespace WPFCommonControls
{
    /// <summary>
    /// Potentiometer.xaml 的交互逻辑
    /// </summary>
    public partial class Potentiometer : UserControl
    {
        public Potentiometer()
        {
            InitializeComponent();
            // The stock warning icon is copied at its full size, because an empty rectangle and
            // empty options keep the whole image.
            Icon warningIcon = SystemIcons.Warning;
            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHIcon(
                            warningIcon.Handle,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
            AlertImg.Source = bitmapSource; 
        }

        public static DependencyProperty PortHeaderProperty = DependencyProperty.Register("PortHeader", typeof(string), typeof(Potentiometer), new PropertyMetadata(null));

        public static readonly DependencyProperty RefreshBtnClickProperty = DependencyProperty.Register("RefreshBtnClick", typeof(RefreshBtnClickDelegate), typeof(Potentiometer), new PropertyMetadata(null));

        public event SelectionChangedEventHandler FuncSelectionChanged
        {
            add { FuncSelComboBox.SelectionChanged += value; }
            remove { FuncSelComboBox.SelectionChanged -= value; }
        }

        public string PortHeader 
        { 
            get
            {
                return (string)GetValue(PortHeaderProperty);
            }
            set
            {
                SetValue(PortHeaderProperty, value);
            }
        }

        public RefreshBtnClickDelegate RefreshBtnClick
        {
            get
            {
                return (RefreshBtnClickDelegate)GetValue(RefreshBtnClickProperty);
            }
            set
            {
                SetValue(RefreshBtnClickProperty, value);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Clicks are ignored until a delegate is assigned; the button itself is passed on as
            // sender.
            if (RefreshBtnClick != null)
            {
                RefreshBtnClick(sender, e);
            }
        }
    }
}
