/*
 * Timer widget panel on the dual-key base: the constructor lays out the controls and sets the
 * timer widget type, and SetUpDataSource points the bindings at this widget's data and the
 * timer-specific lists.
 */
using System.Windows.Forms;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;
using eDLT.WidgetPanels.baseWidgePanels;

namespace eDLT.WidgetPanels
{
    public partial class TimerWidget : BaseDualKey
    {
        public TimerWidget(EDLTUnit unit) : base(unit)
        {
            InitializeComponent();
            WidgetType = WidgetTypes.Timer;
        }

        public override void SetUpDataSource()
        {
            base.SetUpDataSource();

            // Retargets the ramp rate, level and timer bindings from the design-time type to this
            // widget's data.
            this.timerDataBindingSource.DataSource = EDLTWidget.WidgetData;
            cmbLeftMacroFunction.DataSource = commonConstants.DualKeyMacroFunctionTimer;
            cmbStatusType.DataSource = commonConstants.FunctionStatusTypesTime;
        }
    }
}
