using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// A drop-down over an IComboSimpleVM (DataList, ItemSelected) given as DataContext.
    /// </summary>
    public partial class ComboSimple : UserControl
    {
        public ComboSimple()
        {
            InitializeComponent();
        }
    }
}
