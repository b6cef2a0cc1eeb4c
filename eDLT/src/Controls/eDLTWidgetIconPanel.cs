/*
 * Composes two IconSelectionPanels and exposes their indexes as four bindable ints. The first
 * panel holds the on/off state icons drawn from the big image lists; the second holds the
 * left/right key indicator icons from the small lists. Each property reads and writes the child
 * panel's Image1Index or Image2Index directly, so the panel itself keeps no value of its own.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace eDLT.Controls
{
    public partial class EDLTWidgetIconPanel : UserControl
    {
        public EDLTWidgetIconPanel()
        {
            InitializeComponent();
        }
        [BindableAttribute(true, BindingDirection.TwoWay)]
        [Category("Sharp Properties")]
        public int BigImageOnIndex
        {
            // The On/Off pair maps to the first panel's Image1/Image2; the Left/Right pair below
            // maps to the second panel's.
            get { return this.iconSelectionPanel1.Image1Index; }
            set { this.iconSelectionPanel1.Image1Index = value; }
        }
        [Category("Sharp Properties")]
        [BindableAttribute(true, BindingDirection.TwoWay)]
        public int BigImageOffIndex
        {
            get { return this.iconSelectionPanel1.Image2Index; }
            set { this.iconSelectionPanel1.Image2Index = value; }
        }
        [BindableAttribute(true, BindingDirection.TwoWay)]
        [Category("Sharp Properties")]
        public int SmallImageLeftIndex
        {
            get { return this.iconSelectionPanel2.Image1Index; }
            set { this.iconSelectionPanel2.Image1Index = value; }
        }
        [BindableAttribute(true, BindingDirection.TwoWay)]
        [Category("Sharp Properties")]
        public int SmallImageRightIndex
        {
            get { return this.iconSelectionPanel2.Image2Index; }
            set { this.iconSelectionPanel2.Image2Index = value; }
        }
    }

    
}
