/*
 * Extends the group-and-label panel with a key-function drop-down whose choices come from the
 * shared constants' DualKeyMacroFunctionsLighting list. The drop-down shows FormattedDisplay and
 * writes the chosen Value into the widget data's DualButtonMacrofunction as soon as the selection
 * changes. Both constructors mark the widget as Lighting. LightingWidget calls this
 * SetUpDataSource before wiring its own sources.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CBusLogicModel.Units;

using eDLT.Controls;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.WidgetData.BaseObjects;

#region SharpLogger

using SharpLogger;
using CBusLogicModel.Units.EDLT.Utilities;

#endregion

#region GlobalCommon


#endregion

namespace eDLT.WidgetPanels.baseWidgePanels
{
    /// <summary>
    /// Panel for a two-way key: adds the key-function picker to the inherited group and label
    /// settings, bound to the widget's button-function data.
    /// </summary>
    public class BaseDualKey :
        BaseAppGroupLabel
    {
        /// <summary>
        /// Separate from any base container; Dispose releases only the two binding sources created
        /// here.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Public, so derived panels such as LightingWidget can change its tab order.
        /// </summary>
        public ComboBox cmbLeftMacroFunction;

        public System.Windows.Forms.Label label6;

        /// <summary>
        /// Typed only as AppGroupButtonFunctionsData until SetUpDataSource assigns the widget's
        /// data.
        /// </summary>
        public System.Windows.Forms.BindingSource appGroupButtonFunctionsDataBindingSource;

        /// <summary>
        /// Supplies the drop-down's choices from the DualKeyMacroFunctionsLighting member of the
        /// shared constants source.
        /// </summary>
        public System.Windows.Forms.BindingSource dualKeyMacroFunctionsLightingBindingSource;

        public BaseDualKey(EDLTUnit unit) :
            base(unit)
        {
            this.InitializeComponent();
            this.WidgetType = WidgetTypes.Lighting;
        }

        /// <summary>
        /// Builds the panel without a unit; the base is built through its parameterless
        /// constructor.
        /// </summary>
        public BaseDualKey()
        {
            this.InitializeComponent();
            this.WidgetType = WidgetTypes.Lighting;
        }

        /// <summary>
        /// The base call runs first; the function combo binding only resolves once the widget data
        /// is assigned to its binding source.
        /// </summary>
        public override void SetUpDataSource()
        {
            base.SetUpDataSource();
            this.appGroupButtonFunctionsDataBindingSource.DataSource = EDLTWidget.WidgetData;
        }
        /// <summary>
        /// Disposes only this class's container, then lets the base dispose what it owns.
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
        /// The base binding sources and panels are also opened and closed here, because this class
        /// re-positions their controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            cmbLeftMacroFunction = new ComboBox();
            appGroupButtonFunctionsDataBindingSource = new BindingSource(this.components);
            dualKeyMacroFunctionsLightingBindingSource = new BindingSource(this.components);
            label6 = new System.Windows.Forms.Label();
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
            ((System.ComponentModel.ISupportInitialize)(this.appGroupButtonFunctionsDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsLightingBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lblGroup
            // 
            this.lblGroup.Location = new Point(216, 24);
            // 
            // comboImageTagDLT2
            // 
            this.comboImageTagDLT2.Location = new Point(4, 24);
            // 
            // btnEditDynamicStatus
            // 
            this.btnEditDynamicStatus.Location = new Point(148, 23);
            // 
            // pnlLabelVariant
            // 
            this.pnlLabelVariant.Location = new Point(160, 184);
            this.pnlLabelVariant.Size = new Size(179, 50);
            // 
            // pnlStatusVariant
            // 
            this.pnlStatusVariant.Location = new Point(160, 236);
            this.pnlStatusVariant.Size = new Size(179, 49);
            // 
            // cmbStatusType
            // 
            this.cmbStatusType.Location = new Point(4, 24);
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new Point(4, 164);
            // 
            // cmbLeftMacroFunction
            // 
            this.cmbLeftMacroFunction.DataBindings.Add(new Binding("SelectedValue", this.appGroupButtonFunctionsDataBindingSource, "DualButtonMacrofunction", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cmbLeftMacroFunction.DataSource = this.dualKeyMacroFunctionsLightingBindingSource;
            this.cmbLeftMacroFunction.DisplayMember = "FormattedDisplay";
            this.cmbLeftMacroFunction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLeftMacroFunction.FormattingEnabled = true;
            this.cmbLeftMacroFunction.Location = new Point(8, 92);
            this.cmbLeftMacroFunction.Name = "cmbLeftMacroFunction";
            this.cmbLeftMacroFunction.Size = new Size(249, 21);
            this.cmbLeftMacroFunction.TabIndex = 2;
            this.cmbLeftMacroFunction.ValueMember = "Value";
            // 
            // appGroupButtonFunctionsDataBindingSource
            // 
            this.appGroupButtonFunctionsDataBindingSource.DataSource = typeof(AppGroupButtonFunctionsData);
            // 
            // dualKeyMacroFunctionsLightingBindingSource
            // 
            this.dualKeyMacroFunctionsLightingBindingSource.DataMember = "DualKeyMacroFunctionsLighting";
            this.dualKeyMacroFunctionsLightingBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.label6.Location = new Point(8, 72);
            this.label6.Name = "label6";
            this.label6.Size = new Size(69, 13);
            this.label6.TabIndex = 21;
            this.label6.Text = "Key Function";
            // 
            // BaseDualKey
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.cmbLeftMacroFunction);
            this.Controls.Add(this.label6);
            this.Name = "BaseDualKey";
            this.Controls.SetChildIndex(this.pnlLabelType, 0);
            this.Controls.SetChildIndex(this.pnlStatusType, 0);
            this.Controls.SetChildIndex(this.btnEditGroup, 0);
            this.Controls.SetChildIndex(this.cmbGroup, 0);
            this.Controls.SetChildIndex(this.pnlIcons, 0);
            this.Controls.SetChildIndex(this.pnlLabelVariant, 0);
            this.Controls.SetChildIndex(this.pnlStatusVariant, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblGroup, 0);
            this.Controls.SetChildIndex(this.lblApplication, 0);
            this.Controls.SetChildIndex(this.btnAddGroup, 0);
            this.Controls.SetChildIndex(this.cmbApplication, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.cmbLeftMacroFunction, 0);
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
            ((System.ComponentModel.ISupportInitialize)(this.appGroupButtonFunctionsDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsLightingBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
