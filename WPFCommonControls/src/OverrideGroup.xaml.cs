/*
 * User control exposing a bindable group-name string, showing the system warning icon in AlertImg
 * and starting with override_rb_1 checked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WPFCommonControls
{
    public partial class OverrideGroup : UserControl {

        /// <summary>
        /// Defaults to null and has no change callback, so setting it only stores the value.
        /// </summary>
        public static readonly DependencyProperty OverrideGrpNameProperty = DependencyProperty.Register("OverrideGrpName",typeof(string), typeof(OverrideGroup),  new PropertyMetadata(null));
        public string OverrideGrpName
        {
            set => SetValue(OverrideGrpNameProperty, value);
            get => (string)GetValue(OverrideGrpNameProperty);
        }
        public OverrideGroup() {
            // Must run first, because AlertImg and override_rb_1 are only set by it.
            InitializeComponent();
            System.Drawing.Icon icon = System.Drawing.SystemIcons.Warning;
            // Converts the GDI icon handle into a WPF BitmapSource; Int32Rect.Empty takes the
            // whole icon.
            AlertImg.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty,System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()); ;

            override_rb_1.IsChecked = true;
        }
    }
}
