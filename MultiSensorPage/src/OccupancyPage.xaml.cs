using System.Windows.Controls;

namespace MultiSensorPage
{
    /// <summary>
    /// A page-2 view of the multi-sensor wizard; all its content is bound to the view model.
    /// </summary>
    public partial class OccupancyPage : UserControl
    {
        public OccupancyPage()
        {
            InitializeComponent();
        }
    }
}
