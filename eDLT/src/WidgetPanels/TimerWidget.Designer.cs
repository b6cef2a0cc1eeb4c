using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using eDLT.Controls;

namespace eDLT.WidgetPanels
{
    partial class TimerWidget
    {
        private IContainer components;
        private Label lblOffset;
        private ComboBox cmbRampRate;
        private Label lblTargetLevel1;
        private Label lblRampRate;
        private TimerSelector timerSelector1;
        private Label label1;
        private BindingSource timerDataBindingSource;
        private BindingSource rampRatesBindingSource;
        private BindingSource dualKeyMacroFunctionTimerBindingSource;
        private BindingSource functionStatusTypesTimeBindingSource;
        private LevelControl levelControl1;
        private LevelControl levelControl2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblOffset = new Label();
            this.timerDataBindingSource = new BindingSource(this.components);
            this.cmbRampRate = new ComboBox();
            this.rampRatesBindingSource = new BindingSource(this.components);
            this.lblTargetLevel1 = new Label();
            this.lblRampRate = new Label();
            this.timerSelector1 = new TimerSelector();
            this.label1 = new Label();
            this.dualKeyMacroFunctionTimerBindingSource = new BindingSource(this.components);
            this.functionStatusTypesTimeBindingSource = new BindingSource(this.components);
            this.levelControl1 = new LevelControl();
            this.levelControl2 = new LevelControl();
            ((ISupportInitialize)(this.appGroupButtonFunctionsDataBindingSource)).BeginInit();
            ((ISupportInitialize)(this.dualKeyMacroFunctionsLightingBindingSource)).BeginInit();
            ((ISupportInitialize)(this.statusLabelAppGroupDataBindingSource)).BeginInit();
            ((ISupportInitialize)(this.primSecApplicationBindingSource)).BeginInit();
            ((ISupportInitialize)(this.selectedApplicationGroupsBindingSource)).BeginInit();
            this.pnlIcons.SuspendLayout();
            this.pnlLabelVariant.SuspendLayout();
            this.pnlStatusVariant.SuspendLayout();
            ((ISupportInitialize)(this.statusLabelTypeDataBindingSource)).BeginInit();
            ((ISupportInitialize)(this.labelTypesBindingSource)).BeginInit();
            this.pnlLabelType.SuspendLayout();
            this.pnlStatusType.SuspendLayout();
            ((ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((ISupportInitialize)(this.timerDataBindingSource)).BeginInit();
            ((ISupportInitialize)(this.rampRatesBindingSource)).BeginInit();
            ((ISupportInitialize)(this.dualKeyMacroFunctionTimerBindingSource)).BeginInit();
            ((ISupportInitialize)(this.functionStatusTypesTimeBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbLeftMacroFunction
            // 
            this.cmbLeftMacroFunction.DataSource = this.dualKeyMacroFunctionTimerBindingSource;
            this.cmbLeftMacroFunction.Location = new Point(289, 3);
            this.cmbLeftMacroFunction.Size = new Size(184, 21);
            this.cmbLeftMacroFunction.Visible = false;
            // 
            // label6
            // 
            this.label6.Location = new Point(206, 6);
            this.label6.TabIndex = 1;
            this.label6.Visible = false;
            // 
            // inherited controls
            // 
            this.btnOffIcon.TabIndex = 2;
            this.btnOnIcon.TabIndex = 4;
            this.cmbApplication.TabIndex = 4;
            this.comboImageTagDLT1.TabIndex = 1;
            this.lblStatusText.TabIndex = 0;
            this.lblOffIcon.TabIndex = 1;
            this.lblOnIcon.TabIndex = 3;
            this.lblApplication.TabIndex = 3;
            this.btnEditGroup.TabIndex = 8;
            this.btnAddGroup.TabIndex = 7;
            this.lblGroup.TabIndex = 5;
            this.lblLabelText.TabIndex = 0;
            this.lblIconsHeading.TabIndex = 0;
            this.btnEditDynamicLabel.TabIndex = 2;
            this.comboImageTagDLT2.TabIndex = 1;
            this.btnEditDynamicStatus.TabIndex = 2;
            this.cmbGroup.TabIndex = 6;
            // 
            // pnlIcons
            // 
            this.pnlIcons.Location = new Point(358, 182);
            this.pnlIcons.TabIndex = 20;
            // 
            // pnlLabelVariant
            // 
            this.pnlLabelVariant.Location = new Point(170, 182);
            this.pnlLabelVariant.TabIndex = 19;
            // 
            // pnlStatusVariant
            // 
            this.pnlStatusVariant.Location = new Point(170, 234);
            this.pnlStatusVariant.Size = new Size(171, 49);
            this.pnlStatusVariant.TabIndex = 22;
            // 
            // cmbStatusType
            // 
            this.cmbStatusType.DataSource = this.functionStatusTypesTimeBindingSource;
            this.cmbStatusType.TabIndex = 1;
            this.lblStatusType.TabIndex = 0;
            this.cmbLabelType.TabIndex = 1;
            this.lblLabelType.TabIndex = 0;
            // 
            // pnlLabelType
            // 
            this.pnlLabelType.Location = new Point(11, 182);
            this.pnlLabelType.TabIndex = 18;
            // 
            // pnlStatusType
            // 
            this.pnlStatusType.Location = new Point(11, 234);
            this.pnlStatusType.TabIndex = 21;
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new Point(0, 164);
            this.lblDisplaySettings.TabIndex = 17;
            this.lblFunctionalitySettings.TabIndex = 0;
            // 
            // lblOffset
            // 
            this.lblOffset.AutoSize = true;
            this.lblOffset.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblOffset.Location = new Point(8, 76);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new Size(77, 13);
            this.lblOffset.TabIndex = 9;
            this.lblOffset.Text = "Ramp To Level";
            // 
            // timerDataBindingSource
            // 
            this.timerDataBindingSource.DataSource = typeof(CBusLogicModel.Units.EDLT.WidgetData.TimerData);
            // 
            // cmbRampRate
            // 
            this.cmbRampRate.DataBindings.Add(new Binding("SelectedValue", this.timerDataBindingSource, "RampRate", true));
            this.cmbRampRate.DataSource = this.rampRatesBindingSource;
            this.cmbRampRate.DisplayMember = "FormattedDisplay";
            this.cmbRampRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRampRate.FormattingEnabled = true;
            this.cmbRampRate.Location = new Point(439, 72);
            this.cmbRampRate.Name = "cmbRampRate";
            this.cmbRampRate.Size = new Size(76, 21);
            this.cmbRampRate.TabIndex = 12;
            this.cmbRampRate.ValueMember = "ValueAsInt";
            // 
            // rampRatesBindingSource
            // 
            this.rampRatesBindingSource.DataMember = "RampRates";
            this.rampRatesBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // lblTargetLevel1
            // 
            this.lblTargetLevel1.AutoSize = true;
            this.lblTargetLevel1.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTargetLevel1.Location = new Point(8, 106);
            this.lblTargetLevel1.Name = "lblTargetLevel1";
            this.lblTargetLevel1.Size = new Size(48, 13);
            this.lblTargetLevel1.TabIndex = 13;
            this.lblTargetLevel1.Text = "Stay For";
            // 
            // lblRampRate
            // 
            this.lblRampRate.AutoSize = true;
            this.lblRampRate.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblRampRate.Location = new Point(356, 76);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new Size(64, 13);
            this.lblRampRate.TabIndex = 11;
            this.lblRampRate.Text = "Over Period";
            // 
            // timerSelector1
            // 
            this.timerSelector1.CustomFormat = "H:mm:ss";
            this.timerSelector1.DataBindings.Add(new Binding("TimerValue", this.timerDataBindingSource, "TimerValue", true, DataSourceUpdateMode.OnPropertyChanged));
            this.timerSelector1.Format = DateTimePickerFormat.Custom;
            this.timerSelector1.Location = new Point(100, 100);
            this.timerSelector1.MaxValue = 64800;
            this.timerSelector1.MinValue = 0;
            this.timerSelector1.Name = "timerSelector1";
            this.timerSelector1.ShowUpDown = true;
            this.timerSelector1.Size = new Size(73, 20);
            this.timerSelector1.TabIndex = 14;
            this.timerSelector1.TimerValue = 0;
            this.timerSelector1.Value = new System.DateTime(2013, 1, 16, 0, 0, 0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(180, 104);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Expire To Level";
            // 
            // dualKeyMacroFunctionTimerBindingSource
            // 
            this.dualKeyMacroFunctionTimerBindingSource.DataMember = "DualKeyMacroFunctionTimer";
            this.dualKeyMacroFunctionTimerBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // functionStatusTypesTimeBindingSource
            // 
            this.functionStatusTypesTimeBindingSource.DataMember = "FunctionStatusTypesTime";
            this.functionStatusTypesTimeBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // levelControl1
            // 
            this.levelControl1.AutoSize = true;
            this.levelControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.levelControl1.DataBindings.Add(new Binding("Value", this.timerDataBindingSource, "ExpiryLevel", true, DataSourceUpdateMode.OnPropertyChanged));
            this.levelControl1.Group = null;
            this.levelControl1.Location = new Point(276, 100);
            this.levelControl1.Margin = new Padding(0);
            this.levelControl1.Name = "levelControl1";
            this.levelControl1.Size = new Size(239, 21);
            this.levelControl1.TabIndex = 16;
            // 
            // levelControl2
            // 
            this.levelControl2.AutoSize = true;
            this.levelControl2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.levelControl2.DataBindings.Add(new Binding("Value", this.timerDataBindingSource, "TargetLevel", true));
            this.levelControl2.Group = null;
            this.levelControl2.Location = new Point(100, 72);
            this.levelControl2.Margin = new Padding(0);
            this.levelControl2.MinLevel = 1;
            this.levelControl2.Name = "levelControl2";
            this.levelControl2.Size = new Size(239, 21);
            this.levelControl2.TabIndex = 10;
            // 
            // TimerWidget
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.levelControl2);
            this.Controls.Add(this.levelControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTargetLevel1);
            this.Controls.Add(this.timerSelector1);
            this.Controls.Add(this.lblOffset);
            this.Controls.Add(this.cmbRampRate);
            this.Controls.Add(this.lblRampRate);
            this.Name = "TimerWidget";
            this.Controls.SetChildIndex(this.pnlLabelType, 0);
            this.Controls.SetChildIndex(this.pnlStatusType, 0);
            this.Controls.SetChildIndex(this.pnlIcons, 0);
            this.Controls.SetChildIndex(this.pnlLabelVariant, 0);
            this.Controls.SetChildIndex(this.pnlStatusVariant, 0);
            this.Controls.SetChildIndex(this.cmbGroup, 0);
            this.Controls.SetChildIndex(this.lblGroup, 0);
            this.Controls.SetChildIndex(this.lblApplication, 0);
            this.Controls.SetChildIndex(this.btnAddGroup, 0);
            this.Controls.SetChildIndex(this.btnEditGroup, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.cmbApplication, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.cmbLeftMacroFunction, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.lblRampRate, 0);
            this.Controls.SetChildIndex(this.cmbRampRate, 0);
            this.Controls.SetChildIndex(this.lblOffset, 0);
            this.Controls.SetChildIndex(this.timerSelector1, 0);
            this.Controls.SetChildIndex(this.lblTargetLevel1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.levelControl1, 0);
            this.Controls.SetChildIndex(this.levelControl2, 0);
            ((ISupportInitialize)(this.appGroupButtonFunctionsDataBindingSource)).EndInit();
            ((ISupportInitialize)(this.dualKeyMacroFunctionsLightingBindingSource)).EndInit();
            ((ISupportInitialize)(this.statusLabelAppGroupDataBindingSource)).EndInit();
            ((ISupportInitialize)(this.primSecApplicationBindingSource)).EndInit();
            ((ISupportInitialize)(this.selectedApplicationGroupsBindingSource)).EndInit();
            this.pnlIcons.ResumeLayout(false);
            this.pnlIcons.PerformLayout();
            this.pnlLabelVariant.ResumeLayout(false);
            this.pnlLabelVariant.PerformLayout();
            this.pnlStatusVariant.ResumeLayout(false);
            this.pnlStatusVariant.PerformLayout();
            ((ISupportInitialize)(this.statusLabelTypeDataBindingSource)).EndInit();
            ((ISupportInitialize)(this.labelTypesBindingSource)).EndInit();
            this.pnlLabelType.ResumeLayout(false);
            this.pnlLabelType.PerformLayout();
            this.pnlStatusType.ResumeLayout(false);
            this.pnlStatusType.PerformLayout();
            ((ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((ISupportInitialize)(this.timerDataBindingSource)).EndInit();
            ((ISupportInitialize)(this.rampRatesBindingSource)).EndInit();
            ((ISupportInitialize)(this.dualKeyMacroFunctionTimerBindingSource)).EndInit();
            ((ISupportInitialize)(this.functionStatusTypesTimeBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
