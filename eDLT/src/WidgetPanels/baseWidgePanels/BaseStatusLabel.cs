/*
 * Builds a widget settings panel holding two drop-down lists, one for the status display type and
 * one for the label display type. Each list draws its choices from a member of the common
 * constants source and writes the chosen ValueAsInt back to the widget data as soon as the
 * selection changes.
 */
namespace eDLT.WidgetPanels.baseWidgePanels
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using CBusLogicModel.Units.EDLT;
    using CBusLogicModel.Units.EDLT.Utilities;
    using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

    using eDLT.Controls;

    public class BaseStatusLabel : BaseWidget
    {
        /// <summary>
        /// Owns the three binding sources created in InitializeComponent, so they are disposed
        /// along with this panel.
        /// </summary>
        private IContainer components;


        public ComboBox cmbStatusType;

        public Label lblStatusType;

        public ComboBox cmbLabelType;

        /// <summary>
        /// Both combo boxes bind their SelectedValue through this source, so swapping its
        /// DataSource retargets both at once.
        /// </summary>
        protected BindingSource statusLabelTypeDataBindingSource;
        protected BindingSource labelTypesBindingSource;
        public Label lblLabelType;

        public Panel pnlLabelType;

        public Panel pnlStatusType;

        private BindingSource functionStatusTypesBindingSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseStatusLabel"/> class.
        /// </summary>
        public BaseStatusLabel(EDLTUnit unit)
            : base(unit)
        {
            this.InitializeComponent();
            // Both constructors must set the same type number, so the designer-made and unit-bound
            // instances agree.
            this.WidgetType = WidgetTypes.Lighting;
        }

        public BaseStatusLabel()
        {
            this.InitializeComponent();
            this.WidgetType = WidgetTypes.Lighting;
        }

        public override void SetUpDataSource()
        {
            base.SetUpDataSource();
            // This rebinds the two combo boxes from the design-time type to the live widget data,
            // so it must run after base.SetUpDataSource has set EDLTWidget.
            this.statusLabelTypeDataBindingSource.DataSource = this.EDLTWidget.WidgetData;
        }

        #region Methods

        private void LightingWidget_Load(object sender, System.EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The SetChildIndex calls run last, which places both panels ahead of the base's two
        /// header labels in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbStatusType = new System.Windows.Forms.ComboBox();
            this.statusLabelTypeDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.functionStatusTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblStatusType = new System.Windows.Forms.Label();
            this.cmbLabelType = new System.Windows.Forms.ComboBox();
            this.labelTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblLabelType = new System.Windows.Forms.Label();
            this.pnlLabelType = new System.Windows.Forms.Panel();
            this.pnlStatusType = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelTypeDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionStatusTypesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).BeginInit();
            this.pnlLabelType.SuspendLayout();
            this.pnlStatusType.SuspendLayout();
            this.SuspendLayout();
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // cmbStatusType
            // 
            this.cmbStatusType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.statusLabelTypeDataBindingSource, "StatusDisplayType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbStatusType.DataSource = this.functionStatusTypesBindingSource;
            this.cmbStatusType.DisplayMember = "FormattedDisplay";
            this.cmbStatusType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatusType.FormattingEnabled = true;
            this.cmbStatusType.Location = new System.Drawing.Point(4, 24);
            this.cmbStatusType.Name = "cmbStatusType";
            this.cmbStatusType.Size = new System.Drawing.Size(140, 21);
            this.cmbStatusType.TabIndex = 10;
            this.cmbStatusType.ValueMember = "ValueAsInt";
            // 
            // statusLabelTypeDataBindingSource
            // 
            this.statusLabelTypeDataBindingSource.DataSource = typeof(CBusLogicModel.Units.EDLT.WidgetData.BaseObjects.StatusLabelTypeData);
            // 
            // functionStatusTypesBindingSource
            // 
            this.functionStatusTypesBindingSource.DataMember = "FunctionStatusTypes";
            this.functionStatusTypesBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // lblStatusType
            // 
            this.lblStatusType.AutoSize = true;
            this.lblStatusType.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusType.Location = new System.Drawing.Point(4, 4);
            this.lblStatusType.Name = "lblStatusType";
            this.lblStatusType.Size = new System.Drawing.Size(65, 13);
            this.lblStatusType.TabIndex = 10;
            this.lblStatusType.Text = "Status Type";
            // 
            // cmbLabelType
            // 
            this.cmbLabelType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.statusLabelTypeDataBindingSource, "LabelDisplayType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbLabelType.DataSource = this.labelTypesBindingSource;
            this.cmbLabelType.DisplayMember = "FormattedDisplay";
            this.cmbLabelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLabelType.FormattingEnabled = true;
            this.cmbLabelType.Location = new System.Drawing.Point(4, 24);
            this.cmbLabelType.Name = "cmbLabelType";
            this.cmbLabelType.Size = new System.Drawing.Size(142, 21);
            this.cmbLabelType.TabIndex = 8;
            this.cmbLabelType.ValueMember = "ValueAsInt";
            // 
            // labelTypesBindingSource
            // 
            this.labelTypesBindingSource.DataMember = "LabelTypes";
            this.labelTypesBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // lblLabelType
            // 
            this.lblLabelType.AutoSize = true;
            this.lblLabelType.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabelType.Location = new System.Drawing.Point(4, 4);
            this.lblLabelType.Name = "lblLabelType";
            this.lblLabelType.Size = new System.Drawing.Size(59, 13);
            this.lblLabelType.TabIndex = 14;
            this.lblLabelType.Text = "Label Type";
            // 
            // pnlLabelType
            // 
            this.pnlLabelType.Controls.Add(this.cmbLabelType);
            this.pnlLabelType.Controls.Add(this.lblLabelType);
            this.pnlLabelType.Location = new System.Drawing.Point(4, 184);
            this.pnlLabelType.Name = "pnlLabelType";
            this.pnlLabelType.Size = new System.Drawing.Size(154, 50);
            this.pnlLabelType.TabIndex = 67;
            // 
            // pnlStatusType
            // 
            this.pnlStatusType.Controls.Add(this.cmbStatusType);
            this.pnlStatusType.Controls.Add(this.lblStatusType);
            this.pnlStatusType.Location = new System.Drawing.Point(4, 236);
            this.pnlStatusType.Name = "pnlStatusType";
            this.pnlStatusType.Size = new System.Drawing.Size(154, 49);
            this.pnlStatusType.TabIndex = 68;
            // 
            // BaseStatusLabel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlStatusType);
            this.Controls.Add(this.pnlLabelType);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BaseStatusLabel";
            this.Load += new System.EventHandler(this.LightingWidget_Load);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.pnlLabelType, 0);
            this.Controls.SetChildIndex(this.pnlStatusType, 0);
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelTypeDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionStatusTypesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).EndInit();
            this.pnlLabelType.ResumeLayout(false);
            this.pnlLabelType.PerformLayout();
            this.pnlStatusType.ResumeLayout(false);
            this.pnlStatusType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
