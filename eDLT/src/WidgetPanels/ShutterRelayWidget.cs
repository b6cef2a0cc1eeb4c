/*
 * A Windows Forms panel for editing a shutter relay widget, built on the dual-key base panel. The
 * constructor builds the controls and drops the left function combo binding. SetUpDataSource then
 * points the shutter relay binding source at the widget's data and rebinds the combo to the left
 * button function. Two level controls edit TargetLevel1 and TargetLevel2 within 6 to 248, and the
 * two preset panels show or hide from the editable flags. SetUpDataSource must run after
 * construction, since it reads EDLTWidget.WidgetData.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.EDLT.WidgetData;
using eDLT.WidgetPanels.baseWidgePanels;
using CBusLogicModel.Units.EDLT.Utilities;

namespace eDLT.WidgetPanels
{
    /// <summary>
    /// Editing panel for a shutter relay key pair. Each preset level panel is shown only while its
    /// TargetLevel1Editable or TargetLevel2Editable value is true.
    /// </summary>
    public class ShutterRelayWidget : BaseDualKey
    {

        #region Constructor & initialise

        /// <summary>
        /// Initialises a new instance of the <see cref="ShutterRelayWidget"/> class.
        /// </summary>
        /// <param name="unit">The eDLT unit that this widget is associated with.</param>
        public ShutterRelayWidget(EDLTUnit unit) : base(unit)
        {
            InitializeComponent();
            // Drops the combo binding set up by the base designer code, so no binding to the left
            // key function is live before SetUpDataSource runs.
            cmbLeftMacroFunction.DataBindings.Clear();

            WidgetType = WidgetTypes.Shutter;
        }

        public override void SetUpDataSource()
        {
            // The base setup runs first, so the Clear below also removes any combo binding the
            // base may have added.
            base.SetUpDataSource();
            // Until this line the source holds only the ShutterRelayData type, so the level
            // controls and visibility bindings have no live values.
            shutterRelayDataBindingSource.DataSource = EDLTWidget.WidgetData;
            // Clears every binding on the combo, including the "SelectedValue" binding added by an
            // earlier call, so repeated calls never add a duplicate binding.
            cmbLeftMacroFunction.DataBindings.Clear();
            cmbLeftMacroFunction.ValueMember = "ValueAsInt";
            // Clear has already emptied the collection, so this lookup normally returns null.
            Binding bindingLeftButtonMacroFunction = cmbLeftMacroFunction.DataBindings["SelectedValue"];
            if (bindingLeftButtonMacroFunction != null)
            {
                cmbLeftMacroFunction.DataBindings.Remove(bindingLeftButtonMacroFunction);
            }
            // Writes back as soon as the selection changes, using the "ValueAsInt" value of the
            // chosen item.
            cmbLeftMacroFunction.DataBindings.Add("SelectedValue", appGroupButtonFunctionsDataBindingSource, "LeftButtonMacrofunction", true, DataSourceUpdateMode.OnPropertyChanged);
            // Passing false refreshes the values without a schema change, so the level controls
            // and panel visibility read the new widget data.
            shutterRelayDataBindingSource.ResetBindings(false);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases the unmanaged resources used by this <see cref="ShutterRelayWidget"/>
        /// and optionally releases the managed resources
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes shutterRelayDataBindingSource, which
            // InitializeComponent created inside that container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            shutterRelayDataBindingSource = new BindingSource(components);
            lblTargetLevel2 = new Label();
            lblTargetLevel1 = new Label();
            panel1 = new Panel();
            levelControl1 = new Controls.LevelControl();
            panel2 = new Panel();
            levelControl2 = new Controls.LevelControl();
            ((System.ComponentModel.ISupportInitialize)(appGroupButtonFunctionsDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dualKeyMacroFunctionsLightingBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(statusLabelAppGroupDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(primSecApplicationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(selectedApplicationGroupsBindingSource)).BeginInit();
            pnlIcons.SuspendLayout();
            pnlLabelVariant.SuspendLayout();
            pnlStatusVariant.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(statusLabelTypeDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(labelTypesBindingSource)).BeginInit();
            pnlLabelType.SuspendLayout();
            pnlStatusType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(shutterRelayDataBindingSource)).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // cmbLeftMacroFunction
            // 
            cmbLeftMacroFunction.TabIndex = 8;
            // 
            // label6
            // 
            label6.TabIndex = 7;
            // 
            // dualKeyMacroFunctionsLightingBindingSource
            // 
            dualKeyMacroFunctionsLightingBindingSource.DataMember = "ShutterRelayKeyFunctions";
            // 
            // btnOffIcon
            // 
            btnOffIcon.TabIndex = 2;
            // 
            // btnOnIcon
            // 
            btnOnIcon.TabIndex = 4;
            // 
            // cmbApplication
            // 
            cmbApplication.TabIndex = 2;
            // 
            // comboImageTagDLT1
            // 
            comboImageTagDLT1.TabIndex = 1;
            // 
            // lblStatusText
            // 
            lblStatusText.TabIndex = 0;
            // 
            // lblOffIcon
            // 
            lblOffIcon.TabIndex = 1;
            // 
            // lblOnIcon
            // 
            lblOnIcon.TabIndex = 3;
            // 
            // lblApplication
            // 
            lblApplication.TabIndex = 1;
            // 
            // btnEditGroup
            // 
            btnEditGroup.TabIndex = 6;
            // 
            // btnAddGroup
            // 
            btnAddGroup.TabIndex = 5;
            // 
            // lblGroup
            // 
            lblGroup.TabIndex = 3;
            // 
            // lblLabelText
            // 
            lblLabelText.TabIndex = 0;
            // 
            // lblIconsHeading
            // 
            lblIconsHeading.TabIndex = 0;
            // 
            // btnEditDynamicLabel
            // 
            btnEditDynamicLabel.TabIndex = 2;
            // 
            // comboImageTagDLT2
            // 
            comboImageTagDLT2.TabIndex = 1;
            // 
            // btnEditDynamicStatus
            // 
            btnEditDynamicStatus.TabIndex = 2;
            // 
            // cmbGroup
            // 
            cmbGroup.TabIndex = 4;
            // 
            // pnlIcons
            // 
            pnlIcons.TabIndex = 14;
            // 
            // pnlLabelVariant
            // 
            pnlLabelVariant.TabIndex = 13;
            // 
            // pnlStatusVariant
            // 
            pnlStatusVariant.TabIndex = 16;
            // 
            // cmbStatusType
            // 
            cmbStatusType.TabIndex = 1;
            // 
            // lblStatusType
            // 
            lblStatusType.TabIndex = 0;
            // 
            // cmbLabelType
            // 
            cmbLabelType.TabIndex = 1;
            // 
            // lblLabelType
            // 
            lblLabelType.TabIndex = 0;
            // 
            // pnlLabelType
            // 
            pnlLabelType.TabIndex = 12;
            // 
            // pnlStatusType
            // 
            pnlStatusType.TabIndex = 15;
            // 
            // lblDisplaySettings
            // 
            lblDisplaySettings.Location = new System.Drawing.Point(4, 168);
            lblDisplaySettings.TabIndex = 11;
            // 
            // lblFunctionalitySettings
            // 
            lblFunctionalitySettings.TabIndex = 0;
            // 
            // shutterRelayDataBindingSource
            // 
            shutterRelayDataBindingSource.DataSource = typeof(ShutterRelayData);
            // 
            // lblTargetLevel2
            // 
            lblTargetLevel2.AutoSize = true;
            lblTargetLevel2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTargetLevel2.Location = new System.Drawing.Point(4, 4);
            lblTargetLevel2.Margin = new Padding(0);
            lblTargetLevel2.Name = "lblTargetLevel2";
            lblTargetLevel2.Size = new System.Drawing.Size(66, 13);
            lblTargetLevel2.TabIndex = 0;
            lblTargetLevel2.Text = "Preset Right";
            // 
            // lblTargetLevel1
            // 
            lblTargetLevel1.AutoSize = true;
            lblTargetLevel1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTargetLevel1.Location = new System.Drawing.Point(4, 4);
            lblTargetLevel1.Margin = new Padding(0);
            lblTargetLevel1.Name = "lblTargetLevel1";
            lblTargetLevel1.Size = new System.Drawing.Size(60, 13);
            lblTargetLevel1.TabIndex = 0;
            lblTargetLevel1.Text = "Preset Left";
            // 
            // panel1
            // 
            panel1.AutoSize = true;
            panel1.Controls.Add(levelControl1);
            panel1.Controls.Add(lblTargetLevel1);
            panel1.DataBindings.Add(new Binding("Visible", shutterRelayDataBindingSource, "TargetLevel1Editable", true, DataSourceUpdateMode.Never));
            panel1.Location = new System.Drawing.Point(8, 116);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(248, 52);
            panel1.TabIndex = 9;
            // 
            // levelControl1
            // 
            levelControl1.AutoSize = true;
            levelControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            levelControl1.DataBindings.Add(new Binding("Value", shutterRelayDataBindingSource, "TargetLevel1", true, DataSourceUpdateMode.OnPropertyChanged));
            levelControl1.Group = null;
            levelControl1.Location = new System.Drawing.Point(4, 24);
            levelControl1.MaxLevel = 248;
            levelControl1.MinLevel = 6;
            levelControl1.Name = "levelControl1";
            levelControl1.Size = new System.Drawing.Size(239, 21);
            levelControl1.TabIndex = 1;
            // 
            // panel2
            // 
            panel2.AutoSize = true;
            panel2.Controls.Add(levelControl2);
            panel2.Controls.Add(lblTargetLevel2);
            panel2.DataBindings.Add(new Binding("Visible", shutterRelayDataBindingSource, "TargetLevel2Editable", true, DataSourceUpdateMode.Never));
            panel2.Location = new System.Drawing.Point(264, 116);
            panel2.Margin = new Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(249, 52);
            panel2.TabIndex = 10;
            // 
            // levelControl2
            // 
            levelControl2.AutoSize = true;
            levelControl2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            levelControl2.DataBindings.Add(new Binding("Value", shutterRelayDataBindingSource, "TargetLevel2", true, DataSourceUpdateMode.OnPropertyChanged));
            levelControl2.Group = null;
            levelControl2.Location = new System.Drawing.Point(4, 24);
            levelControl2.MaxLevel = 248;
            levelControl2.MinLevel = 6;
            levelControl2.Name = "levelControl2";
            levelControl2.Size = new System.Drawing.Size(239, 21);
            levelControl2.TabIndex = 1;
            // 
            // ShutterRelayWidget
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(panel2);
            Controls.Add(panel1);
            Name = "ShutterRelayWidget";
            Controls.SetChildIndex(pnlLabelType, 0);
            Controls.SetChildIndex(pnlStatusType, 0);
            Controls.SetChildIndex(pnlIcons, 0);
            Controls.SetChildIndex(pnlLabelVariant, 0);
            Controls.SetChildIndex(pnlStatusVariant, 0);
            Controls.SetChildIndex(cmbGroup, 0);
            Controls.SetChildIndex(lblGroup, 0);
            Controls.SetChildIndex(lblApplication, 0);
            Controls.SetChildIndex(btnAddGroup, 0);
            Controls.SetChildIndex(btnEditGroup, 0);
            Controls.SetChildIndex(lblFunctionalitySettings, 0);
            Controls.SetChildIndex(cmbApplication, 0);
            Controls.SetChildIndex(label6, 0);
            Controls.SetChildIndex(cmbLeftMacroFunction, 0);
            Controls.SetChildIndex(panel1, 0);
            Controls.SetChildIndex(panel2, 0);
            Controls.SetChildIndex(lblDisplaySettings, 0);
            ((System.ComponentModel.ISupportInitialize)(appGroupButtonFunctionsDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dualKeyMacroFunctionsLightingBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(statusLabelAppGroupDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(primSecApplicationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(selectedApplicationGroupsBindingSource)).EndInit();
            pnlIcons.ResumeLayout(false);
            pnlIcons.PerformLayout();
            pnlLabelVariant.ResumeLayout(false);
            pnlLabelVariant.PerformLayout();
            pnlStatusVariant.ResumeLayout(false);
            pnlStatusVariant.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(statusLabelTypeDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(labelTypesBindingSource)).EndInit();
            pnlLabelType.ResumeLayout(false);
            pnlLabelType.PerformLayout();
            pnlStatusType.ResumeLayout(false);
            pnlStatusType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(shutterRelayDataBindingSource)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private IContainer components;
        private Label lblTargetLevel2;
        private Label lblTargetLevel1;
        /// <summary>
        /// Feeds panel1 and panel2 visibility one way (Never writes back) and the two level values
        /// two way.
        /// </summary>
        private BindingSource shutterRelayDataBindingSource;
        private Panel panel1;
        private Panel panel2;
        /// <summary>
        /// Writes TargetLevel1 on every value change; MinLevel 6 and MaxLevel 248 set the allowed
        /// range, and levelControl2 does the same for TargetLevel2.
        /// </summary>
        private Controls.LevelControl levelControl1;
        private Controls.LevelControl levelControl2;
    }
}
