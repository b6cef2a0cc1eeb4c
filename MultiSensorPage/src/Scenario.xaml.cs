using System.Windows;
using System.Windows.Controls;

namespace MultiSensorPage
{
    /// <summary>
    /// The wizard's scenario page. Results holds the chosen scenario's text, written by
    /// RadioBtnsSelectionConverter.
    /// </summary>
    public partial class Scenario : UserControl
    {
        public static readonly DependencyProperty ResultsProperty =
            DependencyProperty.Register("Results", typeof(string), typeof(Scenario), new PropertyMetadata(null));

        public string Results
        {
            get { return (string)GetValue(ResultsProperty); }
            set { SetValue(ResultsProperty, value); }
        }

        public Scenario()
        {
            InitializeComponent();
        }
    }
}
