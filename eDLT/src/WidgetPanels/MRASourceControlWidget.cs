/*
 * Edits an MRA source control widget: designer controls bind to a source typed as
 * MRASourceControlData, which SetUpDataSource points at the widget's live WidgetData, while the
 * icon panel's visibility follows the unit's UseBigIcon.
 */
using System.Windows.Forms;
using CBusLogicModel.EDLT;
using eDLT.Controls;
using CBusLogicModel.EDLT.WidgetData.MRA;
using CBusLogicModel.Units.EDLT.Utilities;

namespace eDLT.WidgetPanels {
    /// <summary>
    /// The widget handling <see cref="MRASourceControlData"/>.
    /// </summary>
    public partial class MRASourceControlWidget : WidgetPanels.baseWidgePanels.BaseWidget {
        /// <inheritdoc />
        public MRASourceControlWidget(CBusLogicModel.Units.EDLT.EDLTUnit unit) :
            base(unit) {
            InitializeComponent();
            WidgetType = WidgetTypes.MRASourceControl;
            this.pnlIcon.Visible = true;
            // Clearing first prevents a duplicate Visible binding, and Never keeps the panel from
            // writing its visibility back to the unit.
            this.pnlIcon.DataBindings.Clear();
            this.pnlIcon.DataBindings.Add(new Binding("Visible", _unit, "UseBigIcon", true, DataSourceUpdateMode.Never));
        }

        /// <inheritdoc />
        public override void SetUpDataSource() {
            base.SetUpDataSource();
            mRASourceControlDataBindingSource.DataSource = EDLTWidget.WidgetData;
            // Makes every bound control re-read its value from the new object; false because the
            // set of properties is unchanged.
            mRASourceControlDataBindingSource.ResetBindings(false);
        }
    }
}
