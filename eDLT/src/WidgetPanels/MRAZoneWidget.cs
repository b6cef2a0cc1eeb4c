/*
 * Edits one MRA zone control widget: the constructor builds the designer controls and ties three
 * panels' visibility to data flags, and SetUpDataSource later places the widget's data in the
 * binding source that the controls are bound to.
 */
using System.Windows.Forms;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using eDLT.WidgetPanels.baseWidgePanels;

namespace eDLT.WidgetPanels
{
    public partial class MRAZoneWidget : BaseWidget
    {
        public MRAZoneWidget(EDLTUnit unit)
            : base(unit)
        {
            InitializeComponent();
            WidgetType = WidgetTypes.MRAZoneControl;
           
            pnlIcon.Visible = true;
            pnlIcon.DataBindings.Clear();
            // Never mode lets visibility follow the unit's flag one way, so hiding the panel
            // writes nothing back.
            pnlIcon.DataBindings.Add("Visible", _unit, "UseBigIcon", true, DataSourceUpdateMode.Never);

            pnlRampRate.Visible = true;
            pnlRampRate.DataBindings.Clear();
            pnlRampRate.DataBindings.Add("Visible", mRAZoneControlDataBindingSource, "RampRateEditable", true, DataSourceUpdateMode.Never);

            panel3.Visible = true;
            panel3.DataBindings.Clear();
            panel3.DataBindings.Add("Visible", mRAZoneControlDataBindingSource, "StatusDisplayValueEditable", true, DataSourceUpdateMode.Never);

        }

        public override void SetUpDataSource()
        {
            base.SetUpDataSource(); 
            mRAZoneControlDataBindingSource.DataSource = EDLTWidget.WidgetData;
            // Passing false makes bound controls reread values from the new object without
            // reloading its property list.
            mRAZoneControlDataBindingSource.ResetBindings(false);
        }
    }
}
