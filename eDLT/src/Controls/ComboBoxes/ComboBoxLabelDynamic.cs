/*
 * A user control pairing a ComboImageTagDLT with an edit button. Its TextMember, IndexMember and
 * BindingDataSource properties pass straight through to the inner combo box.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace eDLT.Controls.ComboBoxes
{
    /// <summary>
    /// Label combo box with an edit button
    /// </summary>
    public partial class ComboBoxLabelDynamic : UserControl
    {
        /// <summary>
        /// Groups this property under "Sharp Properties" in the designer's property grid.
        /// </summary>
        [Category("Sharp Properties")]
        public string TextMember
        {
            get
            {
                return comboImageTagDLT1.TextMember;
            }
            set
            {
                comboImageTagDLT1.TextMember = value;
            }
        }

        [Category("Sharp Properties")]
        public string IndexMember
        {
            get
            {
                return comboImageTagDLT1.IndexMember;
            }
            set
            {
                comboImageTagDLT1.IndexMember = value;
            }
        }

        public object BindingDataSource
        {
            get
            {
                return comboImageTagDLT1.BindingDataSource;
            }
            set
            {
                comboImageTagDLT1.BindingDataSource = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ComboBoxLabelDynamic()
        {
            // Creates the inner combo box, which every pass-through property dereferences, so this
            // must run before they are used.
            InitializeComponent();
        }
    }
}
