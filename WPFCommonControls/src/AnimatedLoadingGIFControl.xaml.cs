using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// Busy indicator shown while a long job runs (its visibility is set by the view).
    /// </summary>
    public partial class AnimatedLoadingGIFControl : UserControl
    {
        public AnimatedLoadingGIFControl()
        {
            InitializeComponent();
        }
    }
}
