/*
 * Code-behind for a WPF user control; the constructor shown does nothing but load its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using CBusLogicModel;
using CBusLogicModel.Units;

namespace MellaVik
{
    /// <summary>
    /// Interaction logic for CBusDisable.xaml
    /// </summary>
    public partial class CBusDisable : UserControl
    {
        public CBusDisable()
        {
            InitializeComponent();
        }
    }
}
