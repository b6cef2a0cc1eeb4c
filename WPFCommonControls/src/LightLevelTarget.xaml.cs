/*
 * Shows the system warning icon in AlertImg, and tints the AmbientVal text light blue while a
 * checkbox is checked and light gray once it is unchecked. Both handlers ignore senders that are
 * not CheckBox controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFCommonControls
{
    /// <summary>
    /// Interaction logic for LightLevelTarget.xaml
    /// </summary>
    public partial class LightLevelTarget : UserControl
    {
        public LightLevelTarget()
        {
            InitializeComponent();
            var icon = System.Drawing.SystemIcons.Warning;
            // Converts the icon handle into a WPF BitmapSource; Int32Rect.Empty takes the whole
            // icon.
            var src = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle,
                Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            //因为无意图修改Icon数据，所以选择使用CreateFromHIcon而不是ToBitmap().GetHbitmap();  
           
            AlertImg.Source = src;
        }

        private void AmbientAuto_OnChecked(object s, RoutedEventArgs e)
        {
            var clickElment = s as CheckBox;
            if (clickElment == null) return;
            // ConvertFromString returns a boxed Color for a named color, hence the cast.
            object c = ColorConverter.ConvertFromString("LightBlue");
            if (c != null)
                AmbientVal.Foreground = new SolidColorBrush((Color)c);
        }

        private void AmbientAuto_OnUnchecked(object s, RoutedEventArgs e)
        {
            var clickElment = s as CheckBox;
            if (clickElment == null) return;
            object c = ColorConverter.ConvertFromString("LightGray");
            if (c != null)
                AmbientVal.Foreground = new SolidColorBrush((Color)c);
        }
    }
}
