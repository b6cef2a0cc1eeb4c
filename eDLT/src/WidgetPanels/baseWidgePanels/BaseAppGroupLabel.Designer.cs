using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CBusLogicModel.Utilities;
using eDLT.Controls;
using CBusLogicModel.ProgramableProperties;
using CBusLogicModel.Units;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.WidgetData;

namespace eDLT.WidgetPanels.baseWidgePanels
{
    partial class BaseAppGroupLabel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.cmbApplication = new System.Windows.Forms.ComboBox();
            this.statusLabelAppGroupDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.primSecApplicationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblApplication = new System.Windows.Forms.Label();
            this.lblGroup = new System.Windows.Forms.Label();
            this.lblStatusText = new System.Windows.Forms.Label();
            this.lblLabelText = new System.Windows.Forms.Label();
            this.lblIconsHeading = new System.Windows.Forms.Label();
            this.btnOffIcon = new SharpImageSelector();
            this.btnOnIcon = new SharpImageSelector();
            this.lblOffIcon = new System.Windows.Forms.Label();
            this.lblOnIcon = new System.Windows.Forms.Label();
            this.comboImageTagDLT1 = new ComboImageTagDLT();
            this.selectableLabelVariantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.selectableStatusVariantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnEditGroup = new System.Windows.Forms.Button();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.btnEditDynamicLabel = new System.Windows.Forms.Button();
            this.comboImageTagDLT2 = new ComboImageTagDLT();
            this.btnEditDynamicStatus = new System.Windows.Forms.Button();
            this.cmbGroup = new System.Windows.Forms.ComboBox();
            this.selectedApplicationGroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlIcons = new System.Windows.Forms.Panel();
            this.pnlLabelVariant = new System.Windows.Forms.Panel();
            this.pnlStatusVariant = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelTypeDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).BeginInit();
            this.pnlLabelType.SuspendLayout();
            this.pnlStatusType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelAppGroupDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectableLabelVariantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectableStatusVariantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedApplicationGroupsBindingSource)).BeginInit();
            this.pnlIcons.SuspendLayout();
            this.pnlLabelVariant.SuspendLayout();
            this.pnlStatusVariant.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbStatusType
            // 
            this.cmbStatusType.SelectedIndexChanged += new System.EventHandler(this.cmbStatusType_SelectedIndexChanged);
            // 
            // cmbLabelType
            // 
            this.cmbLabelType.SelectedIndexChanged += new System.EventHandler(this.cmbLabelType_SelectedIndexChanged);
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // cmbApplication
            // 
            this.cmbApplication.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.statusLabelAppGroupDataBindingSource, "ApplicationVariant", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbApplication.DataSource = this.primSecApplicationBindingSource;
            this.cmbApplication.DisplayMember = "FormattedDisplay";
            this.cmbApplication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbApplication.FormattingEnabled = true;
            this.cmbApplication.Location = new System.Drawing.Point(8, 44);
            this.cmbApplication.Name = "cmbApplication";
            this.cmbApplication.Size = new System.Drawing.Size(200, 21);
            this.cmbApplication.TabIndex = 0;
            this.cmbApplication.ValueMember = "ValueAsInt";
            this.cmbApplication.DropDown += new System.EventHandler(this.comboBox_DropDown);
            this.cmbApplication.SelectionChangeCommitted += new System.EventHandler(this.cmbApplication_SelectionChangeCommitted);
            // 
            // statusLabelAppGroupDataBindingSource
            // 
            this.statusLabelAppGroupDataBindingSource.DataSource = typeof(CBusLogicModel.Units.EDLT.WidgetData.BaseObjects.StatusLabelAppGroupData);
            // 
            // primSecApplicationBindingSource
            // 
            this.primSecApplicationBindingSource.DataMember = "PrimSecApplication";
            this.primSecApplicationBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // lblApplication
            // 
            this.lblApplication.AutoSize = true;
            this.lblApplication.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApplication.Location = new System.Drawing.Point(8, 24);
            this.lblApplication.Name = "lblApplication";
            this.lblApplication.Size = new System.Drawing.Size(59, 13);
            this.lblApplication.TabIndex = 16;
            this.lblApplication.Text = "Application";
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroup.Location = new System.Drawing.Point(220, 24);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(36, 13);
            this.lblGroup.TabIndex = 19;
            this.lblGroup.Text = "Group";
            // 
            // lblStatusText
            // 
            this.lblStatusText.AutoSize = true;
            this.lblStatusText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusText.Location = new System.Drawing.Point(4, 4);
            this.lblStatusText.Name = "lblStatusText";
            this.lblStatusText.Size = new System.Drawing.Size(38, 13);
            this.lblStatusText.TabIndex = 32;
            this.lblStatusText.Text = "Status";
            // 
            // lblLabelText
            // 
            this.lblLabelText.AutoSize = true;
            this.lblLabelText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabelText.Location = new System.Drawing.Point(4, 4);
            this.lblLabelText.Name = "lblLabelText";
            this.lblLabelText.Size = new System.Drawing.Size(32, 13);
            this.lblLabelText.TabIndex = 33;
            this.lblLabelText.Text = "Label";
            // 
            // lblIconsHeading
            // 
            this.lblIconsHeading.AutoSize = true;
            this.lblIconsHeading.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIconsHeading.Location = new System.Drawing.Point(4, 4);
            this.lblIconsHeading.Name = "lblIconsHeading";
            this.lblIconsHeading.Size = new System.Drawing.Size(57, 13);
            this.lblIconsHeading.TabIndex = 72;
            this.lblIconsHeading.Text = "State Icon";
            // 
            // btnOffIcon
            // 
            this.btnOffIcon.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.statusLabelAppGroupDataBindingSource, "StatusIconOffIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnOffIcon.images = null;
            this.btnOffIcon.images2 = null;
            this.btnOffIcon.images3 = null;
            this.btnOffIcon.Index = 0;
            this.btnOffIcon.Location = new System.Drawing.Point(32, 24);
            this.btnOffIcon.Name = "btnOffIcon";
            this.btnOffIcon.Size = new System.Drawing.Size(34, 33);
            this.btnOffIcon.startIndex = 1;
            this.btnOffIcon.startIndex2 = 128;
            this.btnOffIcon.startIndex3 = 249;
            this.btnOffIcon.TabIndex = 71;
            // 
            // btnOnIcon
            // 
            this.btnOnIcon.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.statusLabelAppGroupDataBindingSource, "StatusIconOnIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnOnIcon.images = null;
            this.btnOnIcon.images2 = null;
            this.btnOnIcon.images3 = null;
            this.btnOnIcon.Index = 0;
            this.btnOnIcon.Location = new System.Drawing.Point(100, 24);
            this.btnOnIcon.Name = "btnOnIcon";
            this.btnOnIcon.Size = new System.Drawing.Size(34, 33);
            this.btnOnIcon.startIndex = 1;
            this.btnOnIcon.startIndex2 = 128;
            this.btnOnIcon.startIndex3 = 249;
            this.btnOnIcon.TabIndex = 70;
            // 
            // lblOffIcon
            // 
            this.lblOffIcon.AutoSize = true;
            this.lblOffIcon.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOffIcon.Location = new System.Drawing.Point(4, 34);
            this.lblOffIcon.Name = "lblOffIcon";
            this.lblOffIcon.Size = new System.Drawing.Size(23, 13);
            this.lblOffIcon.TabIndex = 69;
            this.lblOffIcon.Text = "Off";
            // 
            // lblOnIcon
            // 
            this.lblOnIcon.AutoSize = true;
            this.lblOnIcon.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnIcon.Location = new System.Drawing.Point(72, 34);
            this.lblOnIcon.Name = "lblOnIcon";
            this.lblOnIcon.Size = new System.Drawing.Size(21, 13);
            this.lblOnIcon.TabIndex = 68;
            this.lblOnIcon.Text = "On";
            // 
            // comboImageTagDLT1
            // 
            this.comboImageTagDLT1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboImageTagDLT1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboImageTagDLT1.BindingDataSource = null;
            this.comboImageTagDLT1.DataBindings.Add(new System.Windows.Forms.Binding("TextEditable", this.statusLabelAppGroupDataBindingSource, "SelectableLabelText", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboImageTagDLT1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.statusLabelAppGroupDataBindingSource, "EnableSelectLabelVariant", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboImageTagDLT1.DataSource = this.selectableLabelVariantsBindingSource;
            this.comboImageTagDLT1.DisplayMember = "FormattedDisplay";
            this.comboImageTagDLT1.DrawingString = "";
            this.comboImageTagDLT1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboImageTagDLT1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboImageTagDLT1.FormattingEnabled = true;
            this.comboImageTagDLT1.IndexMember = "LabelValueIndex";
            this.comboImageTagDLT1.Location = new System.Drawing.Point(4, 24);
            this.comboImageTagDLT1.Margin = new System.Windows.Forms.Padding(0);
            this.comboImageTagDLT1.MaxLength = 64;
            this.comboImageTagDLT1.Name = "comboImageTagDLT1";
            this.comboImageTagDLT1.Size = new System.Drawing.Size(142, 21);
            this.comboImageTagDLT1.TabIndex = 75;
            this.comboImageTagDLT1.TextEditable = true;
            this.comboImageTagDLT1.TextMember = "LabelValueText";
            this.comboImageTagDLT1.ValueMember = "Name";
            this.comboImageTagDLT1.SelectedIndexChanged += new System.EventHandler(this.comboImageTagDLT1_SelectedIndexChanged);
            // 
            // selectableLabelVariantsBindingSource
            // 
            this.selectableLabelVariantsBindingSource.DataMember = "SelectableLabelVariants";
            this.selectableLabelVariantsBindingSource.DataSource = this.statusLabelAppGroupDataBindingSource;
            // 
            // selectableStatusVariantsBindingSource
            // 
            this.selectableStatusVariantsBindingSource.DataMember = "SelectableStatusVariants";
            this.selectableStatusVariantsBindingSource.DataSource = this.statusLabelAppGroupDataBindingSource;
            // 
            // btnEditGroup
            // 
            this.btnEditGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditGroup.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.statusLabelAppGroupDataBindingSource, "GroupIsEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnEditGroup.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
            this.btnEditGroup.Location = new System.Drawing.Point(428, 43);
            this.btnEditGroup.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditGroup.MaximumSize = new System.Drawing.Size(23, 23);
            this.btnEditGroup.MinimumSize = new System.Drawing.Size(23, 23);
            this.btnEditGroup.Name = "btnEditGroup";
            this.btnEditGroup.Size = new System.Drawing.Size(23, 23);
            this.btnEditGroup.TabIndex = 120;
            this.btnEditGroup.UseVisualStyleBackColor = true;
            this.btnEditGroup.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddGroup.Image = global::eDLT.Properties.Resources.micro10x16_cross_Std;
            this.btnAddGroup.Location = new System.Drawing.Point(404, 43);
            this.btnAddGroup.Margin = new System.Windows.Forms.Padding(0);
            this.btnAddGroup.MaximumSize = new System.Drawing.Size(23, 23);
            this.btnAddGroup.MinimumSize = new System.Drawing.Size(23, 23);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(23, 23);
            this.btnAddGroup.TabIndex = 119;
            this.btnAddGroup.UseVisualStyleBackColor = true;
            this.btnAddGroup.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnEditDynamicLabel
            // 
            this.btnEditDynamicLabel.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.statusLabelAppGroupDataBindingSource, "EnableSelectLabelVariant", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnEditDynamicLabel.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.statusLabelAppGroupDataBindingSource, "DynamicLabelSelected", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnEditDynamicLabel.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
            this.btnEditDynamicLabel.Location = new System.Drawing.Point(148, 23);
            this.btnEditDynamicLabel.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditDynamicLabel.MaximumSize = new System.Drawing.Size(23, 23);
            this.btnEditDynamicLabel.MinimumSize = new System.Drawing.Size(23, 23);
            this.btnEditDynamicLabel.Name = "btnEditDynamicLabel";
            this.btnEditDynamicLabel.Size = new System.Drawing.Size(23, 23);
            this.btnEditDynamicLabel.TabIndex = 122;
            this.btnEditDynamicLabel.UseVisualStyleBackColor = true;
            this.btnEditDynamicLabel.Click += new System.EventHandler(this.button3_Click);
            // 
            // comboImageTagDLT2
            // 
            this.comboImageTagDLT2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboImageTagDLT2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboImageTagDLT2.BindingDataSource = null;
            this.comboImageTagDLT2.DataBindings.Add(new System.Windows.Forms.Binding("TextEditable", this.statusLabelAppGroupDataBindingSource, "SelectableStatusText", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboImageTagDLT2.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.statusLabelAppGroupDataBindingSource, "EnableSelectStatusVariant", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboImageTagDLT2.DataSource = this.selectableStatusVariantsBindingSource;
            this.comboImageTagDLT2.DisplayMember = "FormattedDisplay";
            this.comboImageTagDLT2.DrawingString = "";
            this.comboImageTagDLT2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboImageTagDLT2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboImageTagDLT2.FormattingEnabled = true;
            this.comboImageTagDLT2.IndexMember = "StatusValueIndex";
            this.comboImageTagDLT2.Location = new System.Drawing.Point(4, 24);
            this.comboImageTagDLT2.Margin = new System.Windows.Forms.Padding(0);
            this.comboImageTagDLT2.MaxLength = 64;
            this.comboImageTagDLT2.Name = "comboImageTagDLT2";
            this.comboImageTagDLT2.Size = new System.Drawing.Size(142, 21);
            this.comboImageTagDLT2.TabIndex = 75;
            this.comboImageTagDLT2.TextEditable = true;
            this.comboImageTagDLT2.TextMember = "StatusValueText";
            this.comboImageTagDLT2.ValueMember = "Name";
            this.comboImageTagDLT2.SelectedIndexChanged += new System.EventHandler(this.comboImageTagDLT2_SelectedIndexChanged);
            // 
            // btnEditDynamicStatus
            // 
            this.btnEditDynamicStatus.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.statusLabelAppGroupDataBindingSource, "EnableSelectStatusVariant", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnEditDynamicStatus.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.statusLabelAppGroupDataBindingSource, "DynamicFunctionSelected", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnEditDynamicStatus.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
            this.btnEditDynamicStatus.Location = new System.Drawing.Point(148, 23);
            this.btnEditDynamicStatus.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditDynamicStatus.MaximumSize = new System.Drawing.Size(23, 23);
            this.btnEditDynamicStatus.MinimumSize = new System.Drawing.Size(23, 23);
            this.btnEditDynamicStatus.Name = "btnEditDynamicStatus";
            this.btnEditDynamicStatus.Size = new System.Drawing.Size(23, 23);
            this.btnEditDynamicStatus.TabIndex = 122;
            this.btnEditDynamicStatus.UseVisualStyleBackColor = true;
            this.btnEditDynamicStatus.Click += new System.EventHandler(this.button5_Click);
            // 
            // cmbGroup
            // 
            this.cmbGroup.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.statusLabelAppGroupDataBindingSource, "GroupAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbGroup.DataSource = this.selectedApplicationGroupsBindingSource;
            this.cmbGroup.DisplayMember = "FormattedDisplay";
            this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroup.FormattingEnabled = true;
            this.cmbGroup.Location = new System.Drawing.Point(220, 44);
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.Size = new System.Drawing.Size(182, 21);
            this.cmbGroup.TabIndex = 126;
            this.cmbGroup.ValueMember = "ValueAsInt";
            this.cmbGroup.DropDown += new System.EventHandler(this.comboBox_DropDown);
            this.cmbGroup.SelectedIndexChanged += new System.EventHandler(this.cmbGroup_SelectedIndexChanged);
            this.cmbGroup.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
            this.cmbGroup.SelectedValueChanged += new System.EventHandler(this.cmbGroup_SelectedValueChanged);
            // 
            // selectedApplicationGroupsBindingSource
            // 
            this.selectedApplicationGroupsBindingSource.DataMember = "SelectedApplicationGroups";
            this.selectedApplicationGroupsBindingSource.DataSource = this.statusLabelAppGroupDataBindingSource;
            this.selectedApplicationGroupsBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.selectedApplicationGroupsBindingSource_ListChanged);
            // 
            // pnlIcons
            // 
            this.pnlIcons.Controls.Add(this.btnOffIcon);
            this.pnlIcons.Controls.Add(this.lblOnIcon);
            this.pnlIcons.Controls.Add(this.lblOffIcon);
            this.pnlIcons.Controls.Add(this.btnOnIcon);
            this.pnlIcons.Controls.Add(this.lblIconsHeading);
            this.pnlIcons.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.eDLTUnitBindingSource, "UseBigIcon", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.pnlIcons.Location = new System.Drawing.Point(348, 184);
            this.pnlIcons.Name = "pnlIcons";
            this.pnlIcons.Size = new System.Drawing.Size(139, 59);
            this.pnlIcons.TabIndex = 127;
            // 
            // pnlLabelVariant
            // 
            this.pnlLabelVariant.Controls.Add(this.comboImageTagDLT1);
            this.pnlLabelVariant.Controls.Add(this.btnEditDynamicLabel);
            this.pnlLabelVariant.Controls.Add(this.lblLabelText);
            this.pnlLabelVariant.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.statusLabelAppGroupDataBindingSource, "SelectLabelVariantsEnabled", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.pnlLabelVariant.Location = new System.Drawing.Point(161, 184);
            this.pnlLabelVariant.Name = "pnlLabelVariant";
            this.pnlLabelVariant.Size = new System.Drawing.Size(175, 50);
            this.pnlLabelVariant.TabIndex = 128;
            // 
            // pnlStatusVariant
            // 
            this.pnlStatusVariant.Controls.Add(this.lblStatusText);
            this.pnlStatusVariant.Controls.Add(this.comboImageTagDLT2);
            this.pnlStatusVariant.Controls.Add(this.btnEditDynamicStatus);
            this.pnlStatusVariant.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.statusLabelAppGroupDataBindingSource, "SelectStatusVariantsEnabled", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.pnlStatusVariant.Location = new System.Drawing.Point(161, 237);
            this.pnlStatusVariant.Name = "pnlStatusVariant";
            this.pnlStatusVariant.Size = new System.Drawing.Size(175, 49);
            this.pnlStatusVariant.TabIndex = 129;
            // 
            // BaseAppGroupLabel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlStatusVariant);
            this.Controls.Add(this.pnlLabelVariant);
            this.Controls.Add(this.pnlIcons);
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.btnEditGroup);
            this.Controls.Add(this.btnAddGroup);
            this.Controls.Add(this.lblApplication);
            this.Controls.Add(this.cmbApplication);
            this.Controls.Add(this.lblGroup);
            this.Name = "BaseAppGroupLabel";
            this.Controls.SetChildIndex(this.pnlLabelType, 0);
            this.Controls.SetChildIndex(this.pnlStatusType, 0);
            this.Controls.SetChildIndex(this.lblGroup, 0);
            this.Controls.SetChildIndex(this.cmbApplication, 0);
            this.Controls.SetChildIndex(this.lblApplication, 0);
            this.Controls.SetChildIndex(this.btnAddGroup, 0);
            this.Controls.SetChildIndex(this.btnEditGroup, 0);
            this.Controls.SetChildIndex(this.cmbGroup, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.pnlIcons, 0);
            this.Controls.SetChildIndex(this.pnlLabelVariant, 0);
            this.Controls.SetChildIndex(this.pnlStatusVariant, 0);
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelTypeDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).EndInit();
            this.pnlLabelType.ResumeLayout(false);
            this.pnlLabelType.PerformLayout();
            this.pnlStatusType.ResumeLayout(false);
            this.pnlStatusType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelAppGroupDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectableLabelVariantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectableStatusVariantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedApplicationGroupsBindingSource)).EndInit();
            this.pnlIcons.ResumeLayout(false);
            this.pnlIcons.PerformLayout();
            this.pnlLabelVariant.ResumeLayout(false);
            this.pnlLabelVariant.PerformLayout();
            this.pnlStatusVariant.ResumeLayout(false);
            this.pnlStatusVariant.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public eDLT.Controls.SharpImageSelector btnOffIcon;
        public eDLT.Controls.SharpImageSelector btnOnIcon;
        public System.Windows.Forms.ComboBox cmbApplication;
        public System.Windows.Forms.BindingSource statusLabelAppGroupDataBindingSource;
        public eDLT.Controls.ComboImageTagDLT comboImageTagDLT1;
        public System.Windows.Forms.Label lblStatusText;
        public System.Windows.Forms.BindingSource primSecApplicationBindingSource;
        public System.Windows.Forms.Label lblOffIcon;
        public System.Windows.Forms.Label lblOnIcon;
        public System.Windows.Forms.Label lblApplication;
        public System.Windows.Forms.Button btnEditGroup;
        public System.Windows.Forms.Button btnAddGroup;
        public System.Windows.Forms.Label lblGroup;
        public System.Windows.Forms.Label lblLabelText;
        public System.Windows.Forms.Label lblIconsHeading;
        public System.Windows.Forms.Button btnEditDynamicLabel;
        private System.Windows.Forms.BindingSource selectableLabelVariantsBindingSource;
        private System.Windows.Forms.BindingSource selectableStatusVariantsBindingSource;
        public eDLT.Controls.ComboImageTagDLT comboImageTagDLT2;
        public System.Windows.Forms.Button btnEditDynamicStatus;
        public System.Windows.Forms.BindingSource selectedApplicationGroupsBindingSource;
        public System.Windows.Forms.ComboBox cmbGroup;
        public System.Windows.Forms.Panel pnlIcons;
        public System.Windows.Forms.Panel pnlLabelVariant;
        public System.Windows.Forms.Panel pnlStatusVariant;
    }
}
