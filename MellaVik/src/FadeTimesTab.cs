/**
 * @file FadeTimesTab.cs
 * @brief Tab configuration view file for the Fades tab
 */

using System.Windows;
using System.Windows.Controls;
using CBusLogicModel.CBusObjects;
using CBusLogicModel.Units;
using CBusLogicModel;

namespace MellaVik
{
    public partial class FadeTimesTab : UserControl
    {
        /// <summary>
        /// Code-behind for the Fades tab only builds the XAML controls; data comes from the view
        /// model set as the data context.
        /// </summary>
        public FadeTimesTab()
        {
            InitializeComponent();
        }
    }
}
