using System;
using System.Windows.Forms;

namespace eDLT.WidgetPanels
{
    public partial class SceneWidget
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
            this.dualKeyMacroFunctionsSceneBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.sceneDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.valueAsIntDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.scenesNameValueBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.sceneCycleBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.scenesNameValueBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.rampRatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.SceneLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDelete = new eDLT.Controls.ButtonNoFocus();
            this.btnAdd = new eDLT.Controls.ButtonNoFocus();
            this.buttonNoFocus1 = new eDLT.Controls.ButtonNoFocus();
            this.buttonNoFocus2 = new eDLT.Controls.ButtonNoFocus();
            this.buttonNoFocus4 = new eDLT.Controls.ButtonNoFocus();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbGroup = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.levelControl1 = new eDLT.Controls.LevelControl();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbLeftMacroFunction = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.staticTextSuggestBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.comboBoxStaticText1 = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.rbSceneCycleVariantCycle = new System.Windows.Forms.RadioButton();
            this.rbSceneCycleVariantSelect = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbStatusVariants = new System.Windows.Forms.ComboBox();
            this.statusVariantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlIcon = new System.Windows.Forms.Panel();
            this.lblTitleMain = new System.Windows.Forms.Label();
            this.lblImage1Text = new System.Windows.Forms.Label();
            this.lblImage2Text = new System.Windows.Forms.Label();
            this.sis1 = new eDLT.Controls.SharpImageSelector();
            this.sis2 = new eDLT.Controls.SharpImageSelector();
            this.cmbVariants = new System.Windows.Forms.ComboBox();
            this.labelVariantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.functionStatusTypesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelTypeDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).BeginInit();
            this.pnlLabelType.SuspendLayout();
            this.pnlStatusType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsSceneBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sceneDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scenesNameValueBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sceneCycleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scenesNameValueBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusVariantsBindingSource)).BeginInit();
            this.pnlIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelVariantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionStatusTypesBindingSource)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbStatusType
            // 
            this.cmbStatusType.DataSource = this.functionStatusTypesBindingSource;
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
            // labelTypesBindingSource
            // 
            this.labelTypesBindingSource.DataMember = "LabelTypesScenes";
            // 
            // lblLabelType
            // 
            this.lblLabelType.TabIndex = 0;
            // 
            // pnlLabelType
            // 
            this.pnlLabelType.TabIndex = 8;
            // 
            // pnlStatusType
            // 
            this.pnlStatusType.Size = new System.Drawing.Size(155, 49);
            this.pnlStatusType.TabIndex = 9;
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new System.Drawing.Point(3, 167);
            this.lblDisplaySettings.TabIndex = 7;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.TabIndex = 0;
            // 
            // dualKeyMacroFunctionsSceneBindingSource
            // 
            this.dualKeyMacroFunctionsSceneBindingSource.DataMember = "DualKeyMacroFunctionsScene";
            this.dualKeyMacroFunctionsSceneBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // sceneDataBindingSource
            // 
            this.sceneDataBindingSource.DataSource = typeof(CBusLogicModel.Units.EDLT.WidgetData.SceneData);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.valueAsIntDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.sceneCycleBindingSource;
            this.dataGridView1.Location = new System.Drawing.Point(4, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(194, 130);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // valueAsIntDataGridViewTextBoxColumn
            // 
            this.valueAsIntDataGridViewTextBoxColumn.DataPropertyName = "ValueAsInt";
            this.valueAsIntDataGridViewTextBoxColumn.DataSource = this.scenesNameValueBindingSource1;
            this.valueAsIntDataGridViewTextBoxColumn.DisplayMember = "FormattedDisplay";
            this.valueAsIntDataGridViewTextBoxColumn.HeaderText = "ValueAsInt";
            this.valueAsIntDataGridViewTextBoxColumn.Name = "valueAsIntDataGridViewTextBoxColumn";
            this.valueAsIntDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.valueAsIntDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.valueAsIntDataGridViewTextBoxColumn.ValueMember = "ValueAsInt";
            // 
            // scenesNameValueBindingSource1
            // 
            this.scenesNameValueBindingSource1.DataMember = "ScenesNameValue";
            this.scenesNameValueBindingSource1.DataSource = this.eDLTUnitBindingSource;
            // 
            // sceneCycleBindingSource
            // 
            this.sceneCycleBindingSource.DataMember = "SceneCycle";
            this.sceneCycleBindingSource.DataSource = this.sceneDataBindingSource;
            // 
            // scenesNameValueBindingSource
            // 
            this.scenesNameValueBindingSource.DataMember = "ScenesNameValue";
            this.scenesNameValueBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // comboBox1
            // 
            this.comboBox1.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.sceneDataBindingSource, "RampRate", true));
            this.comboBox1.DataSource = this.rampRatesBindingSource;
            this.comboBox1.DisplayMember = "FormattedDisplay";
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(4, 24);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(120, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.ValueMember = "ValueAsInt";
            // 
            // rampRatesBindingSource
            // 
            this.rampRatesBindingSource.DataMember = "RampRates";
            this.rampRatesBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ramp Rate";
            // 
            // SceneLabel
            // 
            this.SceneLabel.AutoSize = true;
            this.SceneLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sceneDataBindingSource, "SceneCycleStateLabel", true));
            this.SceneLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SceneLabel.Location = new System.Drawing.Point(276, 24);
            this.SceneLabel.Name = "SceneLabel";
            this.SceneLabel.Size = new System.Drawing.Size(70, 13);
            this.SceneLabel.TabIndex = 4;
            this.SceneLabel.Text = "Scene Cycles";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(4, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Offset";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDelete.BackgroundImage = global::eDLT.Properties.Resources.DeleteScene;
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDelete.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.sceneDataBindingSource, "CanRemoveScene", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnDelete.Location = new System.Drawing.Point(200, 93);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(0);
            this.btnDelete.MaximumSize = new System.Drawing.Size(25, 25);
            this.btnDelete.MinimumSize = new System.Drawing.Size(25, 25);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(25, 25);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnAdd.BackgroundImage = global::eDLT.Properties.Resources.AddScene;
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnAdd.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.sceneDataBindingSource, "CanAddScene", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.btnAdd.Location = new System.Drawing.Point(200, 118);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(0);
            this.btnAdd.MaximumSize = new System.Drawing.Size(25, 25);
            this.btnAdd.MinimumSize = new System.Drawing.Size(25, 25);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(25, 25);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // buttonNoFocus1
            // 
            this.buttonNoFocus1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonNoFocus1.BackgroundImage = global::eDLT.Properties.Resources.arrow_up_icon;
            this.buttonNoFocus1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonNoFocus1.Location = new System.Drawing.Point(200, 41);
            this.buttonNoFocus1.Margin = new System.Windows.Forms.Padding(0);
            this.buttonNoFocus1.MaximumSize = new System.Drawing.Size(25, 25);
            this.buttonNoFocus1.MinimumSize = new System.Drawing.Size(25, 25);
            this.buttonNoFocus1.Name = "buttonNoFocus1";
            this.buttonNoFocus1.Size = new System.Drawing.Size(25, 25);
            this.buttonNoFocus1.TabIndex = 1;
            this.buttonNoFocus1.UseVisualStyleBackColor = true;
            this.buttonNoFocus1.Click += new System.EventHandler(this.buttonNoFocus1_Click);
            // 
            // buttonNoFocus2
            // 
            this.buttonNoFocus2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonNoFocus2.BackgroundImage = global::eDLT.Properties.Resources.arrow_down_icon;
            this.buttonNoFocus2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonNoFocus2.Location = new System.Drawing.Point(200, 66);
            this.buttonNoFocus2.Margin = new System.Windows.Forms.Padding(0);
            this.buttonNoFocus2.MaximumSize = new System.Drawing.Size(25, 25);
            this.buttonNoFocus2.MinimumSize = new System.Drawing.Size(25, 25);
            this.buttonNoFocus2.Name = "buttonNoFocus2";
            this.buttonNoFocus2.Size = new System.Drawing.Size(25, 25);
            this.buttonNoFocus2.TabIndex = 2;
            this.buttonNoFocus2.UseVisualStyleBackColor = true;
            this.buttonNoFocus2.Click += new System.EventHandler(this.buttonNoFocus2_Click);
            // 
            // buttonNoFocus4
            // 
            this.buttonNoFocus4.BackgroundImage = global::eDLT.Properties.Resources.EditGroup;
            this.buttonNoFocus4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonNoFocus4.Location = new System.Drawing.Point(472, 42);
            this.buttonNoFocus4.Margin = new System.Windows.Forms.Padding(0);
            this.buttonNoFocus4.MaximumSize = new System.Drawing.Size(25, 25);
            this.buttonNoFocus4.MinimumSize = new System.Drawing.Size(25, 25);
            this.buttonNoFocus4.Name = "buttonNoFocus4";
            this.buttonNoFocus4.Size = new System.Drawing.Size(25, 25);
            this.buttonNoFocus4.TabIndex = 6;
            this.buttonNoFocus4.UseVisualStyleBackColor = true;
            this.buttonNoFocus4.Click += new System.EventHandler(this.buttonNoFocus4_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.buttonNoFocus2);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.buttonNoFocus1);
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.sceneDataBindingSource, "ScenesAvailable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.panel1.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "SceneCycleSelectionEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.panel1.Location = new System.Drawing.Point(272, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(237, 150);
            this.panel1.TabIndex = 3;
            // 
            // cmbGroup
            // 
            this.cmbGroup.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.sceneDataBindingSource, "SceneItem", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroup.FormattingEnabled = true;
            this.cmbGroup.Location = new System.Drawing.Point(276, 44);
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.Size = new System.Drawing.Size(194, 21);
            this.cmbGroup.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.comboBox1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "RampRateEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.panel2.Location = new System.Drawing.Point(246, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(130, 52);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.levelControl1);
            this.panel3.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "OffsetEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(246, 52);
            this.panel3.TabIndex = 0;
            // 
            // levelControl1
            // 
            this.levelControl1.AutoSize = true;
            this.levelControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.levelControl1.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.sceneDataBindingSource, "Offset", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.levelControl1.Group = null;
            this.levelControl1.Location = new System.Drawing.Point(4, 24);
            this.levelControl1.Name = "levelControl1";
            this.levelControl1.Size = new System.Drawing.Size(239, 21);
            this.levelControl1.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 5);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(63, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Status Text";
            // 
            // cmbLeftMacroFunction
            // 
            this.cmbLeftMacroFunction.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.sceneDataBindingSource, "DualButtonMacrofunction", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbLeftMacroFunction.DataSource = this.dualKeyMacroFunctionsSceneBindingSource;
            this.cmbLeftMacroFunction.DisplayMember = "FormattedDisplay";
            this.cmbLeftMacroFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLeftMacroFunction.FormattingEnabled = true;
            this.cmbLeftMacroFunction.Location = new System.Drawing.Point(8, 44);
            this.cmbLeftMacroFunction.Name = "cmbLeftMacroFunction";
            this.cmbLeftMacroFunction.Size = new System.Drawing.Size(212, 21);
            this.cmbLeftMacroFunction.TabIndex = 2;
            this.cmbLeftMacroFunction.ValueMember = "Value";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Key Function";
            // 
            // staticTextSuggestBindingSource
            // 
            this.staticTextSuggestBindingSource.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // comboBoxStaticText1
            // 
            this.comboBoxStaticText1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxStaticText1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStaticText1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.sceneDataBindingSource, "StatusValueText", true));
            this.comboBoxStaticText1.DataSource = this.staticTextSuggestBindingSource1;
            this.comboBoxStaticText1.DisplayMember = "FormattedDisplay";
            this.comboBoxStaticText1.FormattingEnabled = true;
            this.comboBoxStaticText1.Location = new System.Drawing.Point(6, 24);
            this.comboBoxStaticText1.MaxLength = 64;
            this.comboBoxStaticText1.Name = "comboBoxStaticText1";
            this.comboBoxStaticText1.Size = new System.Drawing.Size(158, 21);
            this.comboBoxStaticText1.TabIndex = 1;
            this.comboBoxStaticText1.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource1
            // 
            this.staticTextSuggestBindingSource1.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource1.DataSource = this.eDLTUnitBindingSource;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel2);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel3);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(8, 68);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(376, 98);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this.panel3);
            this.flowLayoutPanel2.Controls.Add(this.panel2);
            this.flowLayoutPanel2.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "SceneSingleSelectionEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(376, 52);
            this.flowLayoutPanel2.TabIndex = 0;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.Controls.Add(this.rbSceneCycleVariantCycle);
            this.flowLayoutPanel3.Controls.Add(this.rbSceneCycleVariantSelect);
            this.flowLayoutPanel3.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "SceneCycleSelectionEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 52);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(94, 46);
            this.flowLayoutPanel3.TabIndex = 1;
            // 
            // rbSceneCycleVariantCycle
            // 
            this.rbSceneCycleVariantCycle.AutoSize = true;
            this.rbSceneCycleVariantCycle.Checked = true;
            this.rbSceneCycleVariantCycle.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.sceneDataBindingSource, "NotSceneCycleVariantSelect", true));
            this.rbSceneCycleVariantCycle.Location = new System.Drawing.Point(4, 4);
            this.rbSceneCycleVariantCycle.Margin = new System.Windows.Forms.Padding(4, 4, 0, 2);
            this.rbSceneCycleVariantCycle.Name = "rbSceneCycleVariantCycle";
            this.rbSceneCycleVariantCycle.Size = new System.Drawing.Size(83, 17);
            this.rbSceneCycleVariantCycle.TabIndex = 0;
            this.rbSceneCycleVariantCycle.TabStop = true;
            this.rbSceneCycleVariantCycle.Text = "Scene Cycle";
            this.rbSceneCycleVariantCycle.UseVisualStyleBackColor = true;
            // 
            // rbSceneCycleVariantSelect
            // 
            this.rbSceneCycleVariantSelect.AutoSize = true;
            this.rbSceneCycleVariantSelect.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.sceneDataBindingSource, "SceneCycleVariantSelect", true));
            this.rbSceneCycleVariantSelect.Location = new System.Drawing.Point(4, 25);
            this.rbSceneCycleVariantSelect.Margin = new System.Windows.Forms.Padding(4, 2, 4, 4);
            this.rbSceneCycleVariantSelect.Name = "rbSceneCycleVariantSelect";
            this.rbSceneCycleVariantSelect.Size = new System.Drawing.Size(86, 17);
            this.rbSceneCycleVariantSelect.TabIndex = 1;
            this.rbSceneCycleVariantSelect.Text = "Scene Select";
            this.rbSceneCycleVariantSelect.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.comboBoxStaticText1);
            this.panel4.Controls.Add(this.label11);
            this.panel4.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "SelectStatusVariantsEnabled", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.panel4.Location = new System.Drawing.Point(167, 234);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(170, 49);
            this.panel4.TabIndex = 10;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label4);
            this.panel6.Controls.Add(this.cmbStatusVariants);
            this.panel6.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "ShowStatusVariants", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.panel6.Location = new System.Drawing.Point(168, 236);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(170, 49);
            this.panel6.TabIndex = 75;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(4, 4);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 73;
            this.label4.Text = "Variant";
            // 
            // cmbStatusVariants
            // 
            this.cmbStatusVariants.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.sceneDataBindingSource, "SelectedStatusVariant", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbStatusVariants.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "ShowStatusVariants", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.cmbStatusVariants.DataSource = this.statusVariantsBindingSource;
            this.cmbStatusVariants.DisplayMember = "FormattedDisplay";
            this.cmbStatusVariants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatusVariants.FormattingEnabled = true;
            this.cmbStatusVariants.Location = new System.Drawing.Point(4, 24);
            this.cmbStatusVariants.Name = "cmbStatusVariants";
            this.cmbStatusVariants.Size = new System.Drawing.Size(121, 21);
            this.cmbStatusVariants.TabIndex = 72;
            this.cmbStatusVariants.ValueMember = "ValueAsInt";
            // 
            // statusVariantsBindingSource
            // 
            this.statusVariantsBindingSource.DataMember = "StatusVariants";
            this.statusVariantsBindingSource.DataSource = this.sceneDataBindingSource;
            // 
            // pnlIcon
            // 
            this.pnlIcon.Controls.Add(this.lblTitleMain);
            this.pnlIcon.Controls.Add(this.lblImage1Text);
            this.pnlIcon.Controls.Add(this.lblImage2Text);
            this.pnlIcon.Controls.Add(this.sis1);
            this.pnlIcon.Controls.Add(this.sis2);
            this.pnlIcon.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.eDLTUnitBindingSource, "UseBigIcon", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.pnlIcon.Location = new System.Drawing.Point(352, 184);
            this.pnlIcon.Name = "pnlIcon";
            this.pnlIcon.Size = new System.Drawing.Size(140, 68);
            this.pnlIcon.TabIndex = 11;
            // 
            // lblTitleMain
            // 
            this.lblTitleMain.AutoSize = true;
            this.lblTitleMain.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleMain.Location = new System.Drawing.Point(4, 4);
            this.lblTitleMain.Name = "lblTitleMain";
            this.lblTitleMain.Size = new System.Drawing.Size(57, 13);
            this.lblTitleMain.TabIndex = 0;
            this.lblTitleMain.Text = "State Icon";
            // 
            // lblImage1Text
            // 
            this.lblImage1Text.AutoSize = true;
            this.lblImage1Text.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImage1Text.Location = new System.Drawing.Point(72, 34);
            this.lblImage1Text.Name = "lblImage1Text";
            this.lblImage1Text.Size = new System.Drawing.Size(21, 13);
            this.lblImage1Text.TabIndex = 3;
            this.lblImage1Text.Text = "On";
            // 
            // lblImage2Text
            // 
            this.lblImage2Text.AutoSize = true;
            this.lblImage2Text.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImage2Text.Location = new System.Drawing.Point(4, 34);
            this.lblImage2Text.Name = "lblImage2Text";
            this.lblImage2Text.Size = new System.Drawing.Size(23, 13);
            this.lblImage2Text.TabIndex = 1;
            this.lblImage2Text.Text = "Off";
            // 
            // sis1
            // 
            this.sis1.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.sceneDataBindingSource, "StatusIconOnIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sis1.images = null;
            this.sis1.images2 = null;
            this.sis1.images3 = null;
            this.sis1.Index = 0;
            this.sis1.Location = new System.Drawing.Point(100, 24);
            this.sis1.Name = "sis1";
            this.sis1.Size = new System.Drawing.Size(34, 33);
            this.sis1.startIndex = 1;
            this.sis1.startIndex2 = 128;
            this.sis1.startIndex3 = 249;
            this.sis1.TabIndex = 4;
            // 
            // sis2
            // 
            this.sis2.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.sceneDataBindingSource, "StatusIconOffIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sis2.images = null;
            this.sis2.images2 = null;
            this.sis2.images3 = null;
            this.sis2.Index = 0;
            this.sis2.Location = new System.Drawing.Point(32, 24);
            this.sis2.Name = "sis2";
            this.sis2.Size = new System.Drawing.Size(34, 33);
            this.sis2.startIndex = 1;
            this.sis2.startIndex2 = 128;
            this.sis2.startIndex3 = 249;
            this.sis2.TabIndex = 2;
            // 
            // cmbVariants
            // 
            this.cmbVariants.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.sceneDataBindingSource, "SelectedLabelVariant", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbVariants.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "DltVariantsEnabled", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.cmbVariants.DataSource = this.labelVariantsBindingSource;
            this.cmbVariants.DisplayMember = "FormattedDisplay";
            this.cmbVariants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVariants.FormattingEnabled = true;
            this.cmbVariants.Location = new System.Drawing.Point(4, 24);
            this.cmbVariants.Name = "cmbVariants";
            this.cmbVariants.Size = new System.Drawing.Size(121, 21);
            this.cmbVariants.TabIndex = 71;
            this.cmbVariants.ValueMember = "ValueAsInt";
            // 
            // labelVariantsBindingSource
            // 
            this.labelVariantsBindingSource.DataMember = "LabelVariants";
            this.labelVariantsBindingSource.DataSource = this.sceneDataBindingSource;
            // 
            // functionStatusTypesBindingSource
            // 
            this.functionStatusTypesBindingSource.DataMember = "FunctionStatusTypesScenes";
            this.functionStatusTypesBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(4, 4);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 73;
            this.label2.Text = "Variant";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.cmbVariants);
            this.panel5.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.sceneDataBindingSource, "DltVariantsEnabled", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.panel5.Location = new System.Drawing.Point(168, 184);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(154, 48);
            this.panel5.TabIndex = 74;
            // 
            // SceneWidget
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.SceneLabel);
            this.Controls.Add(this.buttonNoFocus4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.pnlIcon);
            this.Controls.Add(this.cmbLeftMacroFunction);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.label6);
            this.Name = "SceneWidget";
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.panel4, 0);
            this.Controls.SetChildIndex(this.panel6, 0);
            this.Controls.SetChildIndex(this.cmbLeftMacroFunction, 0);
            this.Controls.SetChildIndex(this.pnlIcon, 0);
            this.Controls.SetChildIndex(this.panel5, 0);
            this.Controls.SetChildIndex(this.pnlStatusType, 0);
            this.Controls.SetChildIndex(this.pnlLabelType, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.buttonNoFocus4, 0);
            this.Controls.SetChildIndex(this.SceneLabel, 0);
            this.Controls.SetChildIndex(this.cmbGroup, 0);
            ((System.ComponentModel.ISupportInitialize)(this.statusLabelTypeDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).EndInit();
            this.pnlLabelType.ResumeLayout(false);
            this.pnlLabelType.PerformLayout();
            this.pnlStatusType.ResumeLayout(false);
            this.pnlStatusType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsSceneBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sceneDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scenesNameValueBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sceneCycleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scenesNameValueBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusVariantsBindingSource)).EndInit();
            this.pnlIcon.ResumeLayout(false);
            this.pnlIcon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelVariantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionStatusTypesBindingSource)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region UI Controls

        private BindingSource dualKeyMacroFunctionsSceneBindingSource;
        private BindingSource sceneDataBindingSource;
        private DataGridView dataGridView1;
        private eDLT.Controls.ButtonNoFocus btnDelete;
        private eDLT.Controls.ButtonNoFocus btnAdd;
        private eDLT.Controls.ButtonNoFocus buttonNoFocus1;
        private eDLT.Controls.ButtonNoFocus buttonNoFocus2;
        private BindingSource scenesNameValueBindingSource;
        private BindingSource scenesNameValueBindingSource1;
        private ComboBox comboBox1;
        private BindingSource rampRatesBindingSource;
        private Label label1;
        private Label SceneLabel;
        private Label label3;
        public Label label11;
        public ComboBox cmbLeftMacroFunction;
        public Label label6;
        private Panel panel1;
        public ComboBox cmbGroup;
        private Panel panel2;
        private Panel panel3;
        private BindingSource sceneCycleBindingSource;
        private DataGridViewComboBoxColumn valueAsIntDataGridViewTextBoxColumn;
        private eDLT.Controls.ButtonNoFocus buttonNoFocus4;
        private BindingSource staticTextSuggestBindingSource;
        private eDLT.Controls.ComboBoxStaticText comboBoxStaticText1;
        private BindingSource staticTextSuggestBindingSource1;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel3;
        private RadioButton rbSceneCycleVariantCycle;
        private RadioButton rbSceneCycleVariantSelect;
        private Panel panel4;
        private Panel pnlIcon;
        private Label lblTitleMain;
        private Label lblImage1Text;
        private Label lblImage2Text;
        public eDLT.Controls.SharpImageSelector sis1;
        public eDLT.Controls.SharpImageSelector sis2;
        private Controls.LevelControl levelControl1;
        private ComboBox cmbVariants;
        private BindingSource labelVariantsBindingSource;
        private ComboBox cmbStatusVariants;
        private BindingSource statusVariantsBindingSource;
        private BindingSource functionStatusTypesBindingSource;
        private Label label2;
        private Panel panel5;
        private Panel panel6;
        private Label label4;

        #endregion
    }
}
