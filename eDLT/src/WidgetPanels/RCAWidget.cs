/*
 * Adds off and on colour drop-downs to the base dual-key panel, each storing the selected
 * KeyColours item's ValueAsInt into OffColour or OnColour on RCPData. The constructor builds the
 * controls and rebinds the on-icon to StatusIconIndex. rCPDataBindingSource only knows the RCPData
 * type until SetUpDataSource points it at EDLTWidget.WidgetData, so the colour and icon bindings
 * carry no widget values before that call.
 */
using CBusLogicModel.EDLT.WidgetData;
using eDLT.WidgetPanels.baseWidgePanels;
using System;
using System.Drawing;
using System.Windows.Forms;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;

namespace eDLT.WidgetPanels
{
	/// <summary>
	/// Panel for a dual-action key that adds off and on colour choices to the base dual-key
	/// settings.
	/// </summary>
	public class RCAWidget : BaseDualKey
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Supplies the DualKeyMacroFunctionsRCP list that fills cmbLeftMacroFunction.
        /// </summary>
        private System.Windows.Forms.BindingSource dualKeyMacroFunctionsRCPBindingSource;
        private System.Windows.Forms.BindingSource rCPDataBindingSource;
        private System.Windows.Forms.ComboBox cmbQSColour2;
        /// <summary>
        /// A second KeyColours source lets the two colour combos keep separate current positions,
        /// so a choice in one does not move the other.
        /// </summary>
        private System.Windows.Forms.BindingSource keyColoursBindingSource1;
        private System.Windows.Forms.ComboBox cmbQSColour1;
        private System.Windows.Forms.BindingSource keyColoursBindingSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Supplies the FunctionStatusTypesRCP list shown in cmbStatusType.
        /// </summary>
        private System.Windows.Forms.BindingSource functionStatusTypesRCPBindingSource;

        public RCAWidget(EDLTUnit unit)
            : base(unit)
        {
            // Must run first, because rCPDataBindingSource is created here and the rebinding below
            // would otherwise use a null source.
            InitializeComponent();
            // Identifies this panel's widget type to the base class.
            WidgetType = WidgetTypes.RoomCourtesy;
            //now override existing widgets binding to fix data value binding to new subclass.
            Binding b = this.btnOnIcon.DataBindings["Index"];
            // A control cannot hold two bindings to the same property, so any existing Index
            // binding must be removed before the new one is added.
            if (b != null)
            {
                this.btnOnIcon.DataBindings.Remove(b);
            }

            // Rebinding to rCPDataBindingSource makes the on-icon index read and write
            // StatusIconIndex on the RCP data. OnPropertyChanged pushes each change at once
            // instead of waiting for focus to leave.
            this.btnOnIcon.DataBindings.Add(new Binding("Index", rCPDataBindingSource, "StatusIconIndex", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Sets up the datasource for Widget to the data from the calling widget.
        /// We allow each widget to sepcifiy it's own data type to be used by the 
        /// listboxes for the Macromode
        /// </summary>
        public override void SetUpDataSource()
        {
            // Runs before the rebinding so that the Clear below removes any bindings the base
            // class put on cmbLeftMacroFunction.
            base.SetUpDataSource();
            //Sets up the datasource for Widget to the data from the calling widget
            //We allow each widget to sepcifiy it's own data type to be used by the 
            //listboxes for the neat to read labels
            rCPDataBindingSource.DataSource = EDLTWidget.WidgetData;
            // The base class's macro-function binding is cleared and replaced with one bound to
            // KeyMacrofunction on the same data object.
            cmbLeftMacroFunction.DataBindings.Clear();
            // Clear drops every binding on the combo, so only this SelectedValue binding to
            // KeyMacrofunction remains.
            cmbLeftMacroFunction.DataBindings.Add("SelectedValue", rCPDataBindingSource.DataSource, "KeyMacrofunction", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null if InitializeComponent never ran, and it owns the binding sources
            // created there.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dualKeyMacroFunctionsRCPBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.rCPDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cmbQSColour2 = new System.Windows.Forms.ComboBox();
            this.keyColoursBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.cmbQSColour1 = new System.Windows.Forms.ComboBox();
            this.keyColoursBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.functionStatusTypesRCPBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.appGroupButtonFunctionsDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsLightingBindingSource)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsRCPBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCPDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyColoursBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyColoursBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionStatusTypesRCPBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbLeftMacroFunction
            // 
            this.cmbLeftMacroFunction.DataSource = this.dualKeyMacroFunctionsRCPBindingSource;
            this.cmbLeftMacroFunction.Size = new System.Drawing.Size(198, 21);
            this.cmbLeftMacroFunction.TabIndex = 8;
            this.cmbLeftMacroFunction.ValueMember = "ValueAsInt";
            // 
            // label6
            // 
            this.label6.TabIndex = 7;
            // 
            // btnOffIcon
            // 
            this.btnOffIcon.Location = new System.Drawing.Point(76, 0);
            this.btnOffIcon.TabIndex = 2;
            this.btnOffIcon.Visible = false;
            // 
            // btnOnIcon
            // 
            this.btnOnIcon.Location = new System.Drawing.Point(9, 22);
            this.btnOnIcon.TabIndex = 1;
            // 
            // cmbApplication
            // 
            this.cmbApplication.TabIndex = 2;
            // 
            // comboImageTagDLT1
            // 
            this.comboImageTagDLT1.TabIndex = 1;
            // 
            // lblStatusText
            // 
            this.lblStatusText.TabIndex = 0;
            // 
            // lblOffIcon
            // 
            this.lblOffIcon.Location = new System.Drawing.Point(49, 10);
            this.lblOffIcon.TabIndex = 3;
            this.lblOffIcon.Visible = false;
            // 
            // lblOnIcon
            // 
            this.lblOnIcon.Location = new System.Drawing.Point(116, 10);
            this.lblOnIcon.TabIndex = 4;
            this.lblOnIcon.Visible = false;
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
            this.lblLabelText.TabIndex = 0;
            // 
            // lblIconsHeading
            // 
            this.lblIconsHeading.Size = new System.Drawing.Size(33, 13);
            this.lblIconsHeading.TabIndex = 0;
            this.lblIconsHeading.Text = "State";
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
            // pnlIcons
            // 
            this.pnlIcons.Location = new System.Drawing.Point(341, 184);
            this.pnlIcons.Size = new System.Drawing.Size(48, 59);
            this.pnlIcons.TabIndex = 12;
            // 
            // pnlLabelVariant
            // 
            this.pnlLabelVariant.TabIndex = 11;
            // 
            // pnlStatusVariant
            // 
            this.pnlStatusVariant.TabIndex = 16;
            // 
            // cmbStatusType
            // 
            this.cmbStatusType.DataSource = this.functionStatusTypesRCPBindingSource;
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
            this.pnlLabelType.TabIndex = 10;
            // 
            // pnlStatusType
            // 
            this.pnlStatusType.TabIndex = 15;
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.TabIndex = 9;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.TabIndex = 0;
            // 
            // dualKeyMacroFunctionsRCPBindingSource
            // 
            this.dualKeyMacroFunctionsRCPBindingSource.DataMember = "DualKeyMacroFunctionsRCP";
            this.dualKeyMacroFunctionsRCPBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // rCPDataBindingSource
            // 
            this.rCPDataBindingSource.DataSource = typeof(CBusLogicModel.EDLT.WidgetData.RCPData);
            // 
            // cmbQSColour2
            // 
            this.cmbQSColour2.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.rCPDataBindingSource, "OnColour", true));
            this.cmbQSColour2.DataSource = this.keyColoursBindingSource1;
            this.cmbQSColour2.DisplayMember = "FormattedDisplay";
            this.cmbQSColour2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQSColour2.FormattingEnabled = true;
            this.cmbQSColour2.Location = new System.Drawing.Point(396, 260);
            this.cmbQSColour2.Name = "cmbQSColour2";
            this.cmbQSColour2.Size = new System.Drawing.Size(109, 21);
            this.cmbQSColour2.TabIndex = 18;
            this.cmbQSColour2.ValueMember = "ValueAsInt";
            // 
            // keyColoursBindingSource1
            // 
            this.keyColoursBindingSource1.DataMember = "KeyColours";
            this.keyColoursBindingSource1.DataSource = this.commonConstantsBindingSource;
            // 
            // cmbQSColour1
            // 
            this.cmbQSColour1.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.rCPDataBindingSource, "OffColour", true));
            this.cmbQSColour1.DataSource = this.keyColoursBindingSource;
            this.cmbQSColour1.DisplayMember = "FormattedDisplay";
            this.cmbQSColour1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQSColour1.FormattingEnabled = true;
            this.cmbQSColour1.Location = new System.Drawing.Point(396, 208);
            this.cmbQSColour1.Name = "cmbQSColour1";
            this.cmbQSColour1.Size = new System.Drawing.Size(109, 21);
            this.cmbQSColour1.TabIndex = 14;
            this.cmbQSColour1.ValueMember = "ValueAsInt";
            // 
            // keyColoursBindingSource
            // 
            this.keyColoursBindingSource.DataMember = "KeyColours";
            this.keyColoursBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(396, 188);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Off Colour";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(396, 240);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "On Colour";
            // 
            // functionStatusTypesRCPBindingSource
            // 
            this.functionStatusTypesRCPBindingSource.DataMember = "FunctionStatusTypesRCP";
            this.functionStatusTypesRCPBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // RCAWidget
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbQSColour2);
            this.Controls.Add(this.cmbQSColour1);
            this.Name = "RCAWidget";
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
            this.Controls.SetChildIndex(this.cmbLeftMacroFunction, 0);
            this.Controls.SetChildIndex(this.cmbApplication, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.cmbQSColour1, 0);
            this.Controls.SetChildIndex(this.cmbQSColour2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsRCPBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCPDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyColoursBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyColoursBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionStatusTypesRCPBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
