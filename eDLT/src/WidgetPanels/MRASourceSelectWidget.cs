/*
 * Edits an MRA source select widget. Designer controls for key function, two absolute sources,
 * label and status text and the icon bind to a source typed as MRASourceSelectData, which
 * SetUpDataSource points at the widget's live WidgetData. The constructor binds panel visibility:
 * icon to the unit's UseBigIcon, each source panel to its own editable flag, status text to
 * AnyAbsoluteSourceEditable.
 */
using System.Windows.Forms;
using CBusLogicModel.EDLT.WidgetData.MRA;
using eDLT.Controls;
using CBusLogicModel.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;

namespace eDLT.WidgetPanels {
    /// <summary>
    /// The widget handling <see cref="MRASourceSelectData"/>.
    /// </summary>
    public partial class MRASourceSelectWidget : WidgetPanels.baseWidgePanels.BaseWidget {
        /// <inheritdoc />
        public MRASourceSelectWidget(CBusLogicModel.Units.EDLT.EDLTUnit unit) :
            base(unit) {
            InitializeComponent();
            WidgetType = WidgetTypes.MRASourceSelect;
            this.pnlIcon.Visible = true;
            this.pnlIcon.DataBindings.Clear();
            this.pnlIcon.DataBindings.Add(new Binding("Visible", _unit, "UseBigIcon", true, DataSourceUpdateMode.Never));
            this.pnlSource1.Visible = true;
            this.pnlSource1.DataBindings.Clear();
            // This binding and the next go through the data binding source, so they follow the
            // real object once SetUpDataSource supplies it; Never keeps them one-way.
            this.pnlSource1.DataBindings.Add(new Binding("Visible", this.mRASourceSelectDataBindingSource, "AbsoluteSource1Editable", true, DataSourceUpdateMode.Never));
            this.pnlSource2.Visible = true;
            this.pnlSource2.DataBindings.Clear();
            this.pnlSource2.DataBindings.Add(new Binding("Visible", this.mRASourceSelectDataBindingSource, "AbsoluteSource2Editable", true, DataSourceUpdateMode.Never));
            this.pnlStatusText.Visible = true;
            this.pnlStatusText.DataBindings.Clear();
            this.pnlStatusText.DataBindings.Add(new Binding("Visible", this.mRASourceSelectDataBindingSource, "AnyAbsoluteSourceEditable", true, DataSourceUpdateMode.Never));
        }

        /// <inheritdoc />
        public override void SetUpDataSource() {
            base.SetUpDataSource();
            mRASourceSelectDataBindingSource.DataSource = EDLTWidget.WidgetData;
            // Forces all bound controls and panel visibility bindings to re-read from the new
            // object.
            mRASourceSelectDataBindingSource.ResetBindings(false);
        }
    }
}
