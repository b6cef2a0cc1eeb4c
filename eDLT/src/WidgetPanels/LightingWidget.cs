/*
 * Builds the lighting editor on top of the dual-key panel: a ramp-rate drop-down filled from the
 * shared constants' RampRates list, plus offset and preset level controls, all bound two-way to
 * one LightingData object. SetUpDataSource lets the base wire its own sources first, then points
 * the lighting source at the same widget data. Each group's Visible is bound one-way to an
 * editable flag, so showing or hiding a row never writes back to the data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CBusLogicModel.Units;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

using eDLT.Controls;

using SharpLogger;
using CBusLogicModel.Units.EDLT.Utilities;


namespace eDLT.WidgetPanels
{
    /// <summary>
    /// Lighting panel: ramp rate, offset and preset appear only while the widget data reports them
    /// editable.
    /// </summary>
    public class LightingWidget :
        baseWidgePanels.BaseDualKey
    {
        /// <summary>
        /// Owns lightingDataBindingSource and rampRatesBindingSource, so disposing it releases
        /// both.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Label lblRampRate;

        private Label lblTargetLevel1;

        /// <summary>
        /// Shows each ramp rate's FormattedDisplay and writes its ValueAsInt into RampRate.
        /// </summary>
        private ComboBox cmbRampRate;

        private Label lblOffset;

        /// <summary>
        /// Lays panel2 and panel3 side by side and grows and shrinks with them, so hiding one panel
        /// closes the gap.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanel1;

        private BindingSource lightingDataBindingSource;

        private BindingSource rampRatesBindingSource;

        /// <summary>
        /// Hidden together with lblRampRate, because both bind to RampRateEditable.
        /// </summary>
        private Panel pnlRampRate;

        private Panel panel2;

        private Panel panel3;

        /// <summary>
        /// Edits Offset inside panel2 with lblOffset.
        /// </summary>
        private LevelControl levelControl1;

        /// <summary>
        /// Edits TargetLevel1, labelled "Preset", inside panel3.
        /// </summary>
        private LevelControl levelControl2;

        public LightingWidget(EDLTUnit unit)
            : base(unit)
        {
            this.InitializeComponent();
            this.WidgetType = WidgetTypes.Lighting;
        }

        /// <summary>
        /// ResetBindings pushes the new data to the Visible bindings, so each editable flag is read
        /// again after the widget data changes.
        /// </summary>
        public override void SetUpDataSource()
        {
            base.SetUpDataSource();
            // Replaces the design-time typeof(LightingData) placeholder with the real widget data.
            this.lightingDataBindingSource.DataSource = this.EDLTWidget.WidgetData;
            this.lightingDataBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Frees the lighting and ramp-rate binding sources, then lets the base free its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The offset level control keeps a minimum of 1, while the preset uses its default
        /// minimum.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblRampRate = new Label();
            this.lightingDataBindingSource = new BindingSource(this.components);
            this.lblTargetLevel1 = new Label();
            this.cmbRampRate = new ComboBox();
            this.rampRatesBindingSource = new BindingSource(this.components);
            this.lblOffset = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.panel2 = new Panel();
            this.levelControl1 = new LevelControl();
            this.panel3 = new Panel();
            this.levelControl2 = new LevelControl();
            this.pnlRampRate = new Panel();
            ((System.ComponentModel.ISupportInitialize)(appGroupButtonFunctionsDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dualKeyMacroFunctionsLightingBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelAppGroupDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedApplicationGroupsBindingSource)).BeginInit();
            this.pnlIcons.SuspendLayout();
            this.pnlLabelVariant.SuspendLayout();
            this.pnlStatusVariant.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelTypeDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).BeginInit();
            this.pnlLabelType.SuspendLayout();
            this.pnlStatusType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lightingDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesBindingSource)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlRampRate.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbLeftMacroFunction
            // 
            this.cmbLeftMacroFunction.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.TabIndex = 7;
            // 
            // btnOffIcon
            // 
            this.btnOffIcon.TabIndex = 2;
            // 
            // btnOnIcon
            // 
            this.btnOnIcon.TabIndex = 4;
            // 
            // cmbApplication
            // 
            this.cmbApplication.TabIndex = 2;
            // 
            // comboImageTagDLT1
            // 
            this.comboImageTagDLT1.TabIndex = 2;
            // 
            // lblStatusText
            // 
            this.lblStatusText.TabIndex = 0;
            // 
            // lblOffIcon
            // 
            this.lblOffIcon.TabIndex = 1;
            // 
            // lblOnIcon
            // 
            this.lblOnIcon.TabIndex = 3;
            // 
            // lblApplication
            // 
            this.lblApplication.TabIndex = 1;
            // 
            // btnEditGroup
            // 
            this.btnEditGroup.TabIndex = 6;
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.TabIndex = 5;
            // 
            // lblGroup
            // 
            this.lblGroup.TabIndex = 3;
            // 
            // lblLabelText
            // 
            this.lblLabelText.TabIndex = 1;
            // 
            // lblIconsHeading
            // 
            this.lblIconsHeading.TabIndex = 0;
            // 
            // btnEditDynamicLabel
            // 
            this.btnEditDynamicLabel.TabIndex = 2;
            // 
            // comboImageTagDLT2
            // 
            this.comboImageTagDLT2.TabIndex = 1;
            // 
            // btnEditDynamicStatus
            // 
            this.btnEditDynamicStatus.TabIndex = 2;
            // 
            // cmbGroup
            // 
            this.cmbGroup.TabIndex = 4;
            // 
            // pnlLabelVariant
            // 
            this.pnlLabelVariant.TabIndex = 12;
            // 
            // pnlStatusVariant
            // 
            this.pnlStatusVariant.TabIndex = 15;
            // 
            // cmbStatusType
            // 
            this.cmbStatusType.TabIndex = 1;
            // 
            // lblStatusType
            // 
            this.lblStatusType.TabIndex = 0;
            // 
            // cmbLabelType
            // 
            this.cmbLabelType.TabIndex = 1;
            // 
            // lblLabelType
            // 
            this.lblLabelType.TabIndex = 0;
            // 
            // pnlLabelType
            // 
            this.pnlLabelType.TabIndex = 11;
            // 
            // pnlStatusType
            // 
            this.pnlStatusType.TabIndex = 14;
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.TabIndex = 10;
            this.lblDisplaySettings.Visible = false;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.TabIndex = 0;
            this.lblFunctionalitySettings.Visible = false;
            // 
            // lblRampRate
            // 
            this.lblRampRate.DataBindings.Add(new Binding("Visible", this.lightingDataBindingSource, "RampRateEditable", true, DataSourceUpdateMode.Never));
            this.lblRampRate.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.lblRampRate.Location = new Point(4, 0);
            this.lblRampRate.Margin = new Padding(3, 1, 3, 0);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new Size(90, 13);
            this.lblRampRate.TabIndex = 0;
            this.lblRampRate.Text = "Ramp Rate";
            // 
            // lightingDataBindingSource
            // 
            this.lightingDataBindingSource.DataSource = typeof(LightingData);
            // 
            // lblTargetLevel1
            // 
            this.lblTargetLevel1.AutoSize = true;
            this.lblTargetLevel1.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.lblTargetLevel1.Location = new Point(8, 4);
            this.lblTargetLevel1.Margin = new Padding(3, 1, 3, 0);
            this.lblTargetLevel1.Name = "lblTargetLevel1";
            this.lblTargetLevel1.Size = new Size(38, 13);
            this.lblTargetLevel1.TabIndex = 0;
            this.lblTargetLevel1.Text = "Preset";
            // 
            // cmbRampRate
            // 
            this.cmbRampRate.DataBindings.Add(new Binding("SelectedValue", this.lightingDataBindingSource, "RampRate", true));
            this.cmbRampRate.DataSource = this.rampRatesBindingSource;
            this.cmbRampRate.DisplayMember = "FormattedDisplay";
            this.cmbRampRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRampRate.FormattingEnabled = true;
            this.cmbRampRate.Location = new Point(4, 20);
            this.cmbRampRate.Name = "cmbRampRate";
            this.cmbRampRate.Size = new Size(90, 21);
            this.cmbRampRate.TabIndex = 1;
            this.cmbRampRate.ValueMember = "ValueAsInt";
            // 
            // rampRatesBindingSource
            // 
            this.rampRatesBindingSource.DataMember = "RampRates";
            this.rampRatesBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // lblOffset
            // 
            this.lblOffset.AutoSize = true;
            this.lblOffset.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.lblOffset.Location = new Point(8, 4);
            this.lblOffset.Margin = new Padding(3, 1, 3, 0);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new Size(38, 13);
            this.lblOffset.TabIndex = 0;
            this.lblOffset.Text = "Offset";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Location = new Point(4, 120);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(492, 44);
            this.flowLayoutPanel1.TabIndex = 73;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.levelControl1);
            this.panel2.Controls.Add(this.lblOffset);
            this.panel2.DataBindings.Add(new Binding("Visible", this.lightingDataBindingSource, "OffsetEditable", true, DataSourceUpdateMode.Never));
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(246, 44);
            this.panel2.TabIndex = 0;
            // 
            // levelControl1
            // 
            this.levelControl1.AutoSize = true;
            this.levelControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.levelControl1.DataBindings.Add(new Binding("Value", this.lightingDataBindingSource, "Offset", true));
            this.levelControl1.Group = null;
            this.levelControl1.Location = new Point(4, 20);
            this.levelControl1.MinLevel = 1;
            this.levelControl1.Name = "levelControl1";
            this.levelControl1.Size = new Size(239, 21);
            this.levelControl1.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.levelControl2);
            this.panel3.Controls.Add(this.lblTargetLevel1);
            this.panel3.DataBindings.Add(new Binding("Visible", this.lightingDataBindingSource, "TargetLevel1Editable", true, DataSourceUpdateMode.Never));
            this.panel3.Location = new Point(246, 0);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(246, 44);
            this.panel3.TabIndex = 1;
            // 
            // levelControl2
            // 
            this.levelControl2.AutoSize = true;
            this.levelControl2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.levelControl2.DataBindings.Add(new Binding("Value", this.lightingDataBindingSource, "TargetLevel1", true));
            this.levelControl2.Group = null;
            this.levelControl2.Location = new Point(4, 20);
            this.levelControl2.Name = "levelControl2";
            this.levelControl2.Size = new Size(239, 21);
            this.levelControl2.TabIndex = 1;
            // 
            // pnlRampRate
            // 
            this.pnlRampRate.Controls.Add(this.cmbRampRate);
            this.pnlRampRate.Controls.Add(this.lblRampRate);
            this.pnlRampRate.DataBindings.Add(new Binding("Visible", this.lightingDataBindingSource, "RampRateEditable", true, DataSourceUpdateMode.Never));
            this.pnlRampRate.Location = new Point(266, 72);
            this.pnlRampRate.Margin = new Padding(0);
            this.pnlRampRate.Name = "pnlRampRate";
            this.pnlRampRate.Size = new Size(100, 42);
            this.pnlRampRate.TabIndex = 9;
            // 
            // LightingWidget
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.pnlRampRate);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "LightingWidget";
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.pnlRampRate, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.pnlIcons, 0);
            this.Controls.SetChildIndex(this.pnlLabelVariant, 0);
            this.Controls.SetChildIndex(this.pnlStatusVariant, 0);
            this.Controls.SetChildIndex(this.pnlLabelType, 0);
            this.Controls.SetChildIndex(this.pnlStatusType, 0);
            this.Controls.SetChildIndex(this.cmbGroup, 0);
            this.Controls.SetChildIndex(this.lblGroup, 0);
            this.Controls.SetChildIndex(this.lblApplication, 0);
            this.Controls.SetChildIndex(this.btnAddGroup, 0);
            this.Controls.SetChildIndex(this.btnEditGroup, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.cmbApplication, 0);
            this.Controls.SetChildIndex(this.cmbLeftMacroFunction, 0);
            ((System.ComponentModel.ISupportInitialize)(this.appGroupButtonFunctionsDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsLightingBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelAppGroupDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedApplicationGroupsBindingSource)).EndInit();
            this.pnlIcons.ResumeLayout(false);
            this.pnlIcons.PerformLayout();
            this.pnlLabelVariant.ResumeLayout(false);
            this.pnlLabelVariant.PerformLayout();
            this.pnlStatusVariant.ResumeLayout(false);
            this.pnlStatusVariant.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelTypeDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).EndInit();
            this.pnlLabelType.ResumeLayout(false);
            this.pnlLabelType.PerformLayout();
            this.pnlStatusType.ResumeLayout(false);
            this.pnlStatusType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lightingDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesBindingSource)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pnlRampRate.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
