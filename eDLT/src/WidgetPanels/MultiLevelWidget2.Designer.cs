namespace eDLT.WidgetPanels
{
    using eDLT.Controls;
    partial class MultiLevelWidget2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    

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
            this.multiLevelDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblNumberOfLevels = new System.Windows.Forms.Label();
            this.rb2Speed = new System.Windows.Forms.RadioButton();
            this.rb3Speed = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.labelTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlLabelType = new System.Windows.Forms.Panel();
            this.cmbLabelType = new System.Windows.Forms.ComboBox();
            this.lblLabelType = new System.Windows.Forms.Label();
            this.primSecApplicationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlLabelVariant = new System.Windows.Forms.Panel();
            this.comboImageTagDLT1 = new eDLT.Controls.ComboImageTagDLT();
            this.selectableLabelVariantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnEditDynamicLabel = new System.Windows.Forms.Button();
            this.lblLabelText = new System.Windows.Forms.Label();
            this.pnlIcons = new System.Windows.Forms.Panel();
            this.btnOffIcon = new eDLT.Controls.SharpImageSelector();
            this.lblOnIcon = new System.Windows.Forms.Label();
            this.lblOffIcon = new System.Windows.Forms.Label();
            this.btnOnIcon = new eDLT.Controls.SharpImageSelector();
            this.lblIconsHeading = new System.Windows.Forms.Label();
            this.cmbGroup = new System.Windows.Forms.ComboBox();
            this.selectedApplicationGroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnEditGroup = new System.Windows.Forms.Button();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.lblApplication = new System.Windows.Forms.Label();
            this.cmbApplication = new System.Windows.Forms.ComboBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.rb1Level = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlThreshold = new System.Windows.Forms.Panel();
            this.levelControl1 = new eDLT.Controls.LevelControl();
            this.pnlMedHigh = new System.Windows.Forms.Panel();
            this.levelControl2 = new eDLT.Controls.LevelControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.comboBoxStaticText1 = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblOff = new System.Windows.Forms.Label();
            this.pnlLowStatus = new System.Windows.Forms.Panel();
            this.comboBoxStaticText2 = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.pnlMedStatus = new System.Windows.Forms.Panel();
            this.comboBoxStaticText3 = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.comboBoxStaticText4 = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource3 = new System.Windows.Forms.BindingSource(this.components);
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiLevelDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).BeginInit();
            this.pnlLabelType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).BeginInit();
            this.pnlLabelVariant.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectableLabelVariantsBindingSource)).BeginInit();
            this.pnlIcons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedApplicationGroupsBindingSource)).BeginInit();
            this.pnlThreshold.SuspendLayout();
            this.pnlMedHigh.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).BeginInit();
            this.pnlLowStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource1)).BeginInit();
            this.pnlMedStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource2)).BeginInit();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource3)).BeginInit();
            this.SuspendLayout();
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new System.Drawing.Point(4, 164);
            this.lblDisplaySettings.TabIndex = 12;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.TabIndex = 0;
            // 
            // multiLevelDataBindingSource
            // 
            this.multiLevelDataBindingSource.DataSource = typeof(CBusLogicModel.EDLT.WidgetData.MultiLevelData);
            // 
            // lblNumberOfLevels
            // 
            this.lblNumberOfLevels.AutoSize = true;
            this.lblNumberOfLevels.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumberOfLevels.Location = new System.Drawing.Point(8, 68);
            this.lblNumberOfLevels.Name = "lblNumberOfLevels";
            this.lblNumberOfLevels.Size = new System.Drawing.Size(90, 13);
            this.lblNumberOfLevels.TabIndex = 7;
            this.lblNumberOfLevels.Text = "Number of Levels";
            // 
            // rb2Speed
            // 
            this.rb2Speed.AutoSize = true;
            this.rb2Speed.Checked = true;
            this.rb2Speed.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.multiLevelDataBindingSource, "IsTwoSpeed", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.rb2Speed.Location = new System.Drawing.Point(8, 112);
            this.rb2Speed.Name = "rb2Speed";
            this.rb2Speed.Size = new System.Drawing.Size(61, 17);
            this.rb2Speed.TabIndex = 9;
            this.rb2Speed.TabStop = true;
            this.rb2Speed.Text = "2 levels";
            this.rb2Speed.UseVisualStyleBackColor = true;
            // 
            // rb3Speed
            // 
            this.rb3Speed.AutoSize = true;
            this.rb3Speed.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.multiLevelDataBindingSource, "IsThreeSpeed", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.rb3Speed.Location = new System.Drawing.Point(8, 136);
            this.rb3Speed.Name = "rb3Speed";
            this.rb3Speed.Size = new System.Drawing.Size(61, 17);
            this.rb3Speed.TabIndex = 10;
            this.rb3Speed.Text = "3 levels";
            this.rb3Speed.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(4, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Level Thresholds";
            // 
            // labelTypesBindingSource
            // 
            this.labelTypesBindingSource.DataMember = "LabelTypes";
            this.labelTypesBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // pnlLabelType
            // 
            this.pnlLabelType.Controls.Add(this.cmbLabelType);
            this.pnlLabelType.Controls.Add(this.lblLabelType);
            this.pnlLabelType.Location = new System.Drawing.Point(3, 182);
            this.pnlLabelType.Name = "pnlLabelType";
            this.pnlLabelType.Size = new System.Drawing.Size(154, 50);
            this.pnlLabelType.TabIndex = 13;
            // 
            // cmbLabelType
            // 
            this.cmbLabelType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.multiLevelDataBindingSource, "LabelDisplayType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbLabelType.DataSource = this.labelTypesBindingSource;
            this.cmbLabelType.DisplayMember = "FormattedDisplay";
            this.cmbLabelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLabelType.FormattingEnabled = true;
            this.cmbLabelType.Location = new System.Drawing.Point(4, 24);
            this.cmbLabelType.Name = "cmbLabelType";
            this.cmbLabelType.Size = new System.Drawing.Size(142, 21);
            this.cmbLabelType.TabIndex = 1;
            this.cmbLabelType.ValueMember = "ValueAsInt";
            this.cmbLabelType.SelectedIndexChanged += new System.EventHandler(this.cmbLabelType_SelectedIndexChanged);
            // 
            // lblLabelType
            // 
            this.lblLabelType.AutoSize = true;
            this.lblLabelType.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabelType.Location = new System.Drawing.Point(4, 4);
            this.lblLabelType.Name = "lblLabelType";
            this.lblLabelType.Size = new System.Drawing.Size(59, 13);
            this.lblLabelType.TabIndex = 0;
            this.lblLabelType.Text = "Label Type";
            // 
            // primSecApplicationBindingSource
            // 
            this.primSecApplicationBindingSource.DataMember = "PrimSecApplication";
            this.primSecApplicationBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // pnlLabelVariant
            // 
            this.pnlLabelVariant.Controls.Add(this.comboImageTagDLT1);
            this.pnlLabelVariant.Controls.Add(this.btnEditDynamicLabel);
            this.pnlLabelVariant.Controls.Add(this.lblLabelText);
            this.pnlLabelVariant.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.multiLevelDataBindingSource, "SelectLabelVariantsEnabled", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.pnlLabelVariant.Location = new System.Drawing.Point(163, 182);
            this.pnlLabelVariant.Name = "pnlLabelVariant";
            this.pnlLabelVariant.Size = new System.Drawing.Size(177, 50);
            this.pnlLabelVariant.TabIndex = 14;
            // 
            // comboImageTagDLT1
            // 
            this.comboImageTagDLT1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboImageTagDLT1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboImageTagDLT1.BindingDataSource = null;
            this.comboImageTagDLT1.DataBindings.Add(new System.Windows.Forms.Binding("TextEditable", this.multiLevelDataBindingSource, "SelectableLabelText", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboImageTagDLT1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.multiLevelDataBindingSource, "EnableSelectLabelVariant", true, System.Windows.Forms.DataSourceUpdateMode.Never));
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
            this.comboImageTagDLT1.TabIndex = 1;
            this.comboImageTagDLT1.TextEditable = true;
            this.comboImageTagDLT1.TextMember = "LabelValueText";
            this.comboImageTagDLT1.ValueMember = "Name";
            this.comboImageTagDLT1.SelectedIndexChanged += new System.EventHandler(this.comboImageTagDLT1_SelectedIndexChanged);
            // 
            // selectableLabelVariantsBindingSource
            // 
            this.selectableLabelVariantsBindingSource.DataMember = "SelectableLabelVariants";
            this.selectableLabelVariantsBindingSource.DataSource = this.multiLevelDataBindingSource;
            // 
            // btnEditDynamicLabel
            // 
            this.btnEditDynamicLabel.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.multiLevelDataBindingSource, "GroupIsEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnEditDynamicLabel.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.multiLevelDataBindingSource, "DynamicLabelSelected", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnEditDynamicLabel.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
            this.btnEditDynamicLabel.Location = new System.Drawing.Point(148, 23);
            this.btnEditDynamicLabel.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditDynamicLabel.MaximumSize = new System.Drawing.Size(23, 23);
            this.btnEditDynamicLabel.MinimumSize = new System.Drawing.Size(23, 23);
            this.btnEditDynamicLabel.Name = "btnEditDynamicLabel";
            this.btnEditDynamicLabel.Size = new System.Drawing.Size(23, 23);
            this.btnEditDynamicLabel.TabIndex = 2;
            this.btnEditDynamicLabel.UseVisualStyleBackColor = true;
            this.btnEditDynamicLabel.Click += new System.EventHandler(this.btnEditDynamicLabel_Click);
            // 
            // lblLabelText
            // 
            this.lblLabelText.AutoSize = true;
            this.lblLabelText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabelText.Location = new System.Drawing.Point(4, 4);
            this.lblLabelText.Name = "lblLabelText";
            this.lblLabelText.Size = new System.Drawing.Size(32, 13);
            this.lblLabelText.TabIndex = 0;
            this.lblLabelText.Text = "Label";
            // 
            // pnlIcons
            // 
            this.pnlIcons.Controls.Add(this.btnOffIcon);
            this.pnlIcons.Controls.Add(this.lblOnIcon);
            this.pnlIcons.Controls.Add(this.lblOffIcon);
            this.pnlIcons.Controls.Add(this.btnOnIcon);
            this.pnlIcons.Controls.Add(this.lblIconsHeading);
            this.pnlIcons.Location = new System.Drawing.Point(349, 173);
            this.pnlIcons.Name = "pnlIcons";
            this.pnlIcons.Size = new System.Drawing.Size(139, 59);
            this.pnlIcons.TabIndex = 16;
            // 
            // btnOffIcon
            // 
            this.btnOffIcon.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.multiLevelDataBindingSource, "StatusIconOffIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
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
            this.btnOffIcon.TabIndex = 2;
            // 
            // lblOnIcon
            // 
            this.lblOnIcon.AutoSize = true;
            this.lblOnIcon.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnIcon.Location = new System.Drawing.Point(72, 34);
            this.lblOnIcon.Name = "lblOnIcon";
            this.lblOnIcon.Size = new System.Drawing.Size(21, 13);
            this.lblOnIcon.TabIndex = 3;
            this.lblOnIcon.Text = "On";
            // 
            // lblOffIcon
            // 
            this.lblOffIcon.AutoSize = true;
            this.lblOffIcon.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOffIcon.Location = new System.Drawing.Point(4, 34);
            this.lblOffIcon.Name = "lblOffIcon";
            this.lblOffIcon.Size = new System.Drawing.Size(23, 13);
            this.lblOffIcon.TabIndex = 1;
            this.lblOffIcon.Text = "Off";
            // 
            // btnOnIcon
            // 
            this.btnOnIcon.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.multiLevelDataBindingSource, "StatusIconOnIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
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
            this.btnOnIcon.TabIndex = 4;
            // 
            // lblIconsHeading
            // 
            this.lblIconsHeading.AutoSize = true;
            this.lblIconsHeading.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIconsHeading.Location = new System.Drawing.Point(4, 4);
            this.lblIconsHeading.Name = "lblIconsHeading";
            this.lblIconsHeading.Size = new System.Drawing.Size(57, 13);
            this.lblIconsHeading.TabIndex = 0;
            this.lblIconsHeading.Text = "State Icon";
            // 
            // cmbGroup
            // 
            this.cmbGroup.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.multiLevelDataBindingSource, "GroupAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbGroup.DataSource = this.selectedApplicationGroupsBindingSource;
            this.cmbGroup.DisplayMember = "FormattedDisplay";
            this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroup.FormattingEnabled = true;
            this.cmbGroup.Location = new System.Drawing.Point(220, 40);
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.Size = new System.Drawing.Size(182, 21);
            this.cmbGroup.TabIndex = 4;
            this.cmbGroup.ValueMember = "ValueAsInt";
            this.cmbGroup.SelectedIndexChanged += new System.EventHandler(this.cmbGroup_SelectedIndexChanged);
            this.cmbGroup.SelectionChangeCommitted += new System.EventHandler(this.cmbGroup_SelectionChangeCommitted);
            // 
            // selectedApplicationGroupsBindingSource
            // 
            this.selectedApplicationGroupsBindingSource.DataMember = "SelectedApplicationGroups";
            this.selectedApplicationGroupsBindingSource.DataSource = this.multiLevelDataBindingSource;
            // 
            // btnEditGroup
            // 
            this.btnEditGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditGroup.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.multiLevelDataBindingSource, "GroupIsEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnEditGroup.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
            this.btnEditGroup.Location = new System.Drawing.Point(428, 39);
            this.btnEditGroup.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditGroup.MaximumSize = new System.Drawing.Size(23, 23);
            this.btnEditGroup.MinimumSize = new System.Drawing.Size(23, 23);
            this.btnEditGroup.Name = "btnEditGroup";
            this.btnEditGroup.Size = new System.Drawing.Size(23, 23);
            this.btnEditGroup.TabIndex = 6;
            this.btnEditGroup.UseVisualStyleBackColor = true;
            this.btnEditGroup.Click += new System.EventHandler(this.btnEditGroup_Click);
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddGroup.Image = global::eDLT.Properties.Resources.micro10x16_cross_Std;
            this.btnAddGroup.Location = new System.Drawing.Point(404, 39);
            this.btnAddGroup.Margin = new System.Windows.Forms.Padding(0);
            this.btnAddGroup.MaximumSize = new System.Drawing.Size(23, 23);
            this.btnAddGroup.MinimumSize = new System.Drawing.Size(23, 23);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(23, 23);
            this.btnAddGroup.TabIndex = 5;
            this.btnAddGroup.UseVisualStyleBackColor = true;
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // lblApplication
            // 
            this.lblApplication.AutoSize = true;
            this.lblApplication.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApplication.Location = new System.Drawing.Point(8, 20);
            this.lblApplication.Name = "lblApplication";
            this.lblApplication.Size = new System.Drawing.Size(59, 13);
            this.lblApplication.TabIndex = 1;
            this.lblApplication.Text = "Application";
            // 
            // cmbApplication
            // 
            this.cmbApplication.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.multiLevelDataBindingSource, "ApplicationVariant", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbApplication.DataSource = this.primSecApplicationBindingSource;
            this.cmbApplication.DisplayMember = "FormattedDisplay";
            this.cmbApplication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbApplication.FormattingEnabled = true;
            this.cmbApplication.Location = new System.Drawing.Point(8, 40);
            this.cmbApplication.Name = "cmbApplication";
            this.cmbApplication.Size = new System.Drawing.Size(200, 21);
            this.cmbApplication.TabIndex = 2;
            this.cmbApplication.ValueMember = "ValueAsInt";
            this.cmbApplication.SelectionChangeCommitted += new System.EventHandler(this.cmbApplication_SelectionChangeCommitted);
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroup.Location = new System.Drawing.Point(220, 20);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(36, 13);
            this.lblGroup.TabIndex = 3;
            this.lblGroup.Text = "Group";
            // 
            // rb1Level
            // 
            this.rb1Level.AutoSize = true;
            this.rb1Level.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.multiLevelDataBindingSource, "IsOneSpeed", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.rb1Level.Location = new System.Drawing.Point(8, 88);
            this.rb1Level.Name = "rb1Level";
            this.rb1Level.Size = new System.Drawing.Size(56, 17);
            this.rb1Level.TabIndex = 8;
            this.rb1Level.Text = "1 level";
            this.rb1Level.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.multiLevelDataBindingSource, "LowMediumLabelText", true));
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "1 to 2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "2 to 3";
            // 
            // pnlThreshold
            // 
            this.pnlThreshold.Controls.Add(this.levelControl1);
            this.pnlThreshold.Controls.Add(this.pnlMedHigh);
            this.pnlThreshold.Controls.Add(this.label1);
            this.pnlThreshold.Controls.Add(this.label3);
            this.pnlThreshold.Location = new System.Drawing.Point(213, 66);
            this.pnlThreshold.Name = "pnlThreshold";
            this.pnlThreshold.Size = new System.Drawing.Size(307, 94);
            this.pnlThreshold.TabIndex = 11;
            // 
            // levelControl1
            // 
            this.levelControl1.AutoSize = true;
            this.levelControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.levelControl1.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.multiLevelDataBindingSource, "LowMedThreshold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.levelControl1.Group = null;
            this.levelControl1.Location = new System.Drawing.Point(64, 24);
            this.levelControl1.MaxLevel = 253;
            this.levelControl1.MinLevel = 1;
            this.levelControl1.Name = "levelControl1";
            this.levelControl1.Size = new System.Drawing.Size(239, 21);
            this.levelControl1.TabIndex = 2;
            // 
            // pnlMedHigh
            // 
            this.pnlMedHigh.Controls.Add(this.levelControl2);
            this.pnlMedHigh.Controls.Add(this.label2);
            this.pnlMedHigh.Location = new System.Drawing.Point(0, 52);
            this.pnlMedHigh.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMedHigh.Name = "pnlMedHigh";
            this.pnlMedHigh.Size = new System.Drawing.Size(306, 27);
            this.pnlMedHigh.TabIndex = 3;
            // 
            // levelControl2
            // 
            this.levelControl2.AutoSize = true;
            this.levelControl2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.levelControl2.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.multiLevelDataBindingSource, "MedHighThreshold", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.levelControl2.Group = null;
            this.levelControl2.Location = new System.Drawing.Point(64, 4);
            this.levelControl2.MaxLevel = 254;
            this.levelControl2.MinLevel = 2;
            this.levelControl2.Name = "levelControl2";
            this.levelControl2.Size = new System.Drawing.Size(239, 21);
            this.levelControl2.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panel4);
            this.flowLayoutPanel1.Controls.Add(this.pnlLowStatus);
            this.flowLayoutPanel1.Controls.Add(this.pnlMedStatus);
            this.flowLayoutPanel1.Controls.Add(this.panel7);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 234);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(516, 53);
            this.flowLayoutPanel1.TabIndex = 17;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.comboBoxStaticText1);
            this.panel4.Controls.Add(this.lblOff);
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(127, 47);
            this.panel4.TabIndex = 0;
            // 
            // comboBoxStaticText1
            // 
            this.comboBoxStaticText1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxStaticText1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStaticText1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.multiLevelDataBindingSource, "StatusValueText", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboBoxStaticText1.DataSource = this.staticTextSuggestBindingSource;
            this.comboBoxStaticText1.DisplayMember = "FormattedDisplay";
            this.comboBoxStaticText1.FormattingEnabled = true;
            this.comboBoxStaticText1.Location = new System.Drawing.Point(4, 24);
            this.comboBoxStaticText1.MaxLength = 64;
            this.comboBoxStaticText1.Name = "comboBoxStaticText1";
            this.comboBoxStaticText1.Size = new System.Drawing.Size(118, 21);
            this.comboBoxStaticText1.TabIndex = 1;
            this.comboBoxStaticText1.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource
            // 
            this.staticTextSuggestBindingSource.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // lblOff
            // 
            this.lblOff.AutoSize = true;
            this.lblOff.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOff.Location = new System.Drawing.Point(4, 4);
            this.lblOff.Name = "lblOff";
            this.lblOff.Size = new System.Drawing.Size(85, 13);
            this.lblOff.TabIndex = 0;
            this.lblOff.Text = "Off Status Label";
            // 
            // pnlLowStatus
            // 
            this.pnlLowStatus.Controls.Add(this.comboBoxStaticText2);
            this.pnlLowStatus.Controls.Add(this.label4);
            this.pnlLowStatus.Location = new System.Drawing.Point(127, 0);
            this.pnlLowStatus.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLowStatus.Name = "pnlLowStatus";
            this.pnlLowStatus.Size = new System.Drawing.Size(127, 47);
            this.pnlLowStatus.TabIndex = 1;
            // 
            // comboBoxStaticText2
            // 
            this.comboBoxStaticText2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxStaticText2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStaticText2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.multiLevelDataBindingSource, "LowStatusText", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboBoxStaticText2.DataSource = this.staticTextSuggestBindingSource1;
            this.comboBoxStaticText2.DisplayMember = "FormattedDisplay";
            this.comboBoxStaticText2.FormattingEnabled = true;
            this.comboBoxStaticText2.Location = new System.Drawing.Point(4, 24);
            this.comboBoxStaticText2.MaxLength = 64;
            this.comboBoxStaticText2.Name = "comboBoxStaticText2";
            this.comboBoxStaticText2.Size = new System.Drawing.Size(118, 21);
            this.comboBoxStaticText2.TabIndex = 1;
            this.comboBoxStaticText2.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource1
            // 
            this.staticTextSuggestBindingSource1.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource1.DataSource = this.eDLTUnitBindingSource;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(4, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Level 1 Status Label";
            // 
            // pnlMedStatus
            // 
            this.pnlMedStatus.Controls.Add(this.comboBoxStaticText3);
            this.pnlMedStatus.Controls.Add(this.label5);
            this.pnlMedStatus.Location = new System.Drawing.Point(254, 0);
            this.pnlMedStatus.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMedStatus.Name = "pnlMedStatus";
            this.pnlMedStatus.Size = new System.Drawing.Size(127, 47);
            this.pnlMedStatus.TabIndex = 2;
            // 
            // comboBoxStaticText3
            // 
            this.comboBoxStaticText3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxStaticText3.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStaticText3.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.multiLevelDataBindingSource, "MedStatusText", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboBoxStaticText3.DataSource = this.staticTextSuggestBindingSource2;
            this.comboBoxStaticText3.DisplayMember = "FormattedDisplay";
            this.comboBoxStaticText3.FormattingEnabled = true;
            this.comboBoxStaticText3.Location = new System.Drawing.Point(4, 24);
            this.comboBoxStaticText3.MaxLength = 64;
            this.comboBoxStaticText3.Name = "comboBoxStaticText3";
            this.comboBoxStaticText3.Size = new System.Drawing.Size(118, 21);
            this.comboBoxStaticText3.TabIndex = 1;
            this.comboBoxStaticText3.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource2
            // 
            this.staticTextSuggestBindingSource2.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource2.DataSource = this.eDLTUnitBindingSource;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(4, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(103, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Level 2 Status Label";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.comboBoxStaticText4);
            this.panel7.Controls.Add(this.label6);
            this.panel7.Location = new System.Drawing.Point(381, 0);
            this.panel7.Margin = new System.Windows.Forms.Padding(0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(127, 47);
            this.panel7.TabIndex = 3;
            // 
            // comboBoxStaticText4
            // 
            this.comboBoxStaticText4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxStaticText4.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStaticText4.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.multiLevelDataBindingSource, "HighStatusText", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.comboBoxStaticText4.DataSource = this.staticTextSuggestBindingSource3;
            this.comboBoxStaticText4.DisplayMember = "FormattedDisplay";
            this.comboBoxStaticText4.FormattingEnabled = true;
            this.comboBoxStaticText4.Location = new System.Drawing.Point(4, 24);
            this.comboBoxStaticText4.MaxLength = 64;
            this.comboBoxStaticText4.Name = "comboBoxStaticText4";
            this.comboBoxStaticText4.Size = new System.Drawing.Size(118, 21);
            this.comboBoxStaticText4.TabIndex = 1;
            this.comboBoxStaticText4.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource3
            // 
            this.staticTextSuggestBindingSource3.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource3.DataSource = this.eDLTUnitBindingSource;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(4, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(103, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Level 3 Status Label";
            // 
            // MultiLevelWidget2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.pnlThreshold);
            this.Controls.Add(this.rb1Level);
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.btnEditGroup);
            this.Controls.Add(this.btnAddGroup);
            this.Controls.Add(this.lblApplication);
            this.Controls.Add(this.cmbApplication);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.pnlIcons);
            this.Controls.Add(this.pnlLabelVariant);
            this.Controls.Add(this.pnlLabelType);
            this.Controls.Add(this.lblNumberOfLevels);
            this.Controls.Add(this.rb3Speed);
            this.Controls.Add(this.rb2Speed);
            this.Name = "MultiLevelWidget2";
            this.Controls.SetChildIndex(this.rb2Speed, 0);
            this.Controls.SetChildIndex(this.rb3Speed, 0);
            this.Controls.SetChildIndex(this.lblNumberOfLevels, 0);
            this.Controls.SetChildIndex(this.pnlLabelType, 0);
            this.Controls.SetChildIndex(this.pnlLabelVariant, 0);
            this.Controls.SetChildIndex(this.pnlIcons, 0);
            this.Controls.SetChildIndex(this.lblGroup, 0);
            this.Controls.SetChildIndex(this.cmbApplication, 0);
            this.Controls.SetChildIndex(this.lblApplication, 0);
            this.Controls.SetChildIndex(this.btnAddGroup, 0);
            this.Controls.SetChildIndex(this.btnEditGroup, 0);
            this.Controls.SetChildIndex(this.cmbGroup, 0);
            this.Controls.SetChildIndex(this.rb1Level, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.pnlThreshold, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiLevelDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).EndInit();
            this.pnlLabelType.ResumeLayout(false);
            this.pnlLabelType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).EndInit();
            this.pnlLabelVariant.ResumeLayout(false);
            this.pnlLabelVariant.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectableLabelVariantsBindingSource)).EndInit();
            this.pnlIcons.ResumeLayout(false);
            this.pnlIcons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedApplicationGroupsBindingSource)).EndInit();
            this.pnlThreshold.ResumeLayout(false);
            this.pnlThreshold.PerformLayout();
            this.pnlMedHigh.ResumeLayout(false);
            this.pnlMedHigh.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).EndInit();
            this.pnlLowStatus.ResumeLayout(false);
            this.pnlLowStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource1)).EndInit();
            this.pnlMedStatus.ResumeLayout(false);
            this.pnlMedStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource2)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion




        /// <summary>
        /// BindingSource to label types
        /// </summary>
        protected System.Windows.Forms.BindingSource labelTypesBindingSource;

        /// <summary>
        /// container panel for the label type selection
        /// </summary>
        public System.Windows.Forms.Panel pnlLabelType;

        /// <summary>
        /// drop down list of the label types
        /// </summary>
        public System.Windows.Forms.ComboBox cmbLabelType;

        /// <summary>
        /// Contains the label text "Label Type"
        /// </summary>
        public System.Windows.Forms.Label lblLabelType;

        /// <summary>
        /// BindingSource to the multi level widget data
        /// </summary>
        public System.Windows.Forms.BindingSource multiLevelDataBindingSource;

        /// <summary>
        /// BindingSource to Primary/secondary applications
        /// </summary>
        public System.Windows.Forms.BindingSource primSecApplicationBindingSource;

        /// <summary>
        /// container panel for label variants combo and the dynamic label manager
        /// </summary>
        public System.Windows.Forms.Panel pnlLabelVariant;

        /// <summary>
        /// drop down list of available label variants for both static and dynamic label
        /// </summary>
        public ComboImageTagDLT comboImageTagDLT1;

        /// <summary>
        /// button for dynamic label edit access
        /// </summary>
        public System.Windows.Forms.Button btnEditDynamicLabel;

        /// <summary>
        /// "Label" "static string
        /// </summary>
        public System.Windows.Forms.Label lblLabelText;

        /// <summary>
        /// bidnig source for label variants
        /// </summary>
        private System.Windows.Forms.BindingSource selectableLabelVariantsBindingSource;


        /// <summary>
        /// container panel for icon selection and related UI items
        /// </summary>
        public System.Windows.Forms.Panel pnlIcons;

        /// <summary>
        /// Button for the selection of the Off icon
        /// </summary>
        public SharpImageSelector btnOffIcon;

        /// <summary>
        /// Contains the label text "On"
        /// </summary>
        public System.Windows.Forms.Label lblOnIcon;

        /// <summary>
        /// Contains the label text "Off"
        /// </summary>
        public System.Windows.Forms.Label lblOffIcon;

        /// <summary>
        /// Button for the selection of the On icon
        /// </summary>
        public SharpImageSelector btnOnIcon;

        /// <summary>
        /// Contains the label text "State icon"
        /// </summary>
        public System.Windows.Forms.Label lblIconsHeading;

        /// <summary>
        /// drop down list of the groups of the selected application
        /// </summary>
        public System.Windows.Forms.ComboBox cmbGroup;

        /// <summary>
        /// Edit Group button to launch the appropriate command window
        /// </summary>
        public System.Windows.Forms.Button btnEditGroup;

        /// <summary>
        /// Add new Group
        /// </summary>
        public System.Windows.Forms.Button btnAddGroup;

        /// <summary>
        /// Static Label - "Application"
        /// </summary>
        public System.Windows.Forms.Label lblApplication;

        /// <summary>
        /// Combo box for the applications
        /// </summary>
        public System.Windows.Forms.ComboBox cmbApplication;

        /// <summary>
        /// Label String "Group"
        /// </summary>
        public System.Windows.Forms.Label lblGroup;


        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlThreshold;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel4;
        private eDLT.Controls.ComboBoxStaticText comboBoxStaticText1;
        public System.Windows.Forms.Label lblOff;
        private System.Windows.Forms.Panel pnlLowStatus;
        private eDLT.Controls.ComboBoxStaticText comboBoxStaticText2;
        public System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlMedStatus;
        private eDLT.Controls.ComboBoxStaticText comboBoxStaticText3;
        public System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel7;
        private eDLT.Controls.ComboBoxStaticText comboBoxStaticText4;
        public System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnlMedHigh;
        private System.Windows.Forms.BindingSource selectedApplicationGroupsBindingSource;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource1;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource2;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource3;
        public LevelControl levelControl1;
        public LevelControl levelControl2;
        public System.Windows.Forms.RadioButton rb2Speed;
        public System.Windows.Forms.RadioButton rb3Speed;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.RadioButton rb1Level;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label lblNumberOfLevels;

    }
}
