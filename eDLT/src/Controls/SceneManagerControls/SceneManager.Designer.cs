using CustomControls;

namespace eDLT.Controls.SceneManagerControls
{
  partial class SceneManager
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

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
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      this.CandidateGroupsDataGrid = new System.Windows.Forms.DataGridView();
      this.addressAsIntDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.tagNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.availableGroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.scenesBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.cBusEDLTUnitBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.SceneItemsDataGrid = new System.Windows.Forms.DataGridView();
      this.groupDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Level = new TrackBarColumn();
      this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.LevelAsPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.rampRateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.rampRatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.commonConstantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.itemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.lblUnitStoragePercent = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.ScenesDataGrid = new System.Windows.Forms.DataGridView();
      this.SceneIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.applicationNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.SceneGroupsUsed = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.sceneNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.canEditDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.btnClearItems = new System.Windows.Forms.Button();
      this.btnPaste = new System.Windows.Forms.Button();
      this.btnCopy = new System.Windows.Forms.Button();
      this.btnEditGroup = new ButtonNoFocus();
      this.btnNewGroup = new ButtonNoFocus();
      this.panel1 = new System.Windows.Forms.Panel();
      this.listDynamicLabel = new ListBoxImageTagDLT();
      this.btnEditDynamicLabel = new System.Windows.Forms.Button();
      this.label13 = new System.Windows.Forms.Label();
      this.comboBoxStaticText1 = new ComboBoxStaticText();
      this.staticTextSuggestBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.btnClearScene = new System.Windows.Forms.Button();
      this.btnEditTriggerGroup = new System.Windows.Forms.Button();
      this.btnAddTriggerGroup = new System.Windows.Forms.Button();
      this.btnEditActionSelector = new System.Windows.Forms.Button();
      this.btnAddActionSelector = new System.Windows.Forms.Button();
      this.lblScenesUsedTitle = new System.Windows.Forms.Label();
      this.lblScenesUsed = new System.Windows.Forms.Label();
      this.lblScenesUsedTotal = new System.Windows.Forms.Label();
      this.lblStorageUsedTitle = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.lblSceneName = new System.Windows.Forms.Label();
      this.cmbActionSelector = new System.Windows.Forms.ComboBox();
      this.levelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.triggerGroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.cmbTriggerGroup = new System.Windows.Forms.ComboBox();
      this.cmbApplication = new System.Windows.Forms.ComboBox();
      this.primSecApplicationBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.lblStorageUsedPercentSign = new System.Windows.Forms.Label();
      this.dynamicLabelActSlctBindingDataSource = new System.Windows.Forms.BindingSource(this.components);
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.panel4 = new System.Windows.Forms.Panel();
      this.btnDeleteSceneItems = new ButtonNoFocus();
      this.btnAddSceneItems = new ButtonNoFocus();
      this.panel2 = new System.Windows.Forms.Panel();
      this.btnCaptureLevels = new System.Windows.Forms.Button();
      this.cbLiveLevels = new System.Windows.Forms.CheckBox();
      this.cbSyncLevels = new System.Windows.Forms.CheckBox();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.trackBarColumn1 = new TrackBarColumn();
      this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.dataGridViewComboBoxColumn3 = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.dataGridViewComboBoxColumn4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.dataGridViewComboBoxColumn5 = new System.Windows.Forms.DataGridViewComboBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.CandidateGroupsDataGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.availableGroupsBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.scenesBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cBusEDLTUnitBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SceneItemsDataGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rampRatesBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ScenesDataGrid)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelsBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.triggerGroupsBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dynamicLabelActSlctBindingDataSource)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel4.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // CandidateGroupsDataGrid
      // 
      this.CandidateGroupsDataGrid.AllowUserToAddRows = false;
      this.CandidateGroupsDataGrid.AllowUserToDeleteRows = false;
      this.CandidateGroupsDataGrid.AllowUserToResizeRows = false;
      this.CandidateGroupsDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.CandidateGroupsDataGrid.AutoGenerateColumns = false;
      this.CandidateGroupsDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.CandidateGroupsDataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
      this.CandidateGroupsDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.CandidateGroupsDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.addressAsIntDataGridViewTextBoxColumn,
            this.tagNameDataGridViewTextBoxColumn});
      this.CandidateGroupsDataGrid.DataSource = this.availableGroupsBindingSource;
      this.CandidateGroupsDataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.CandidateGroupsDataGrid.GridColor = System.Drawing.SystemColors.Window;
      this.CandidateGroupsDataGrid.Location = new System.Drawing.Point(4, 85);
      this.CandidateGroupsDataGrid.Name = "CandidateGroupsDataGrid";
      this.CandidateGroupsDataGrid.ReadOnly = true;
      this.CandidateGroupsDataGrid.RowHeadersVisible = false;
      this.CandidateGroupsDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.CandidateGroupsDataGrid.Size = new System.Drawing.Size(180, 499);
      this.CandidateGroupsDataGrid.TabIndex = 5;
      this.CandidateGroupsDataGrid.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCandidateGrps_CellContentDoubleClick);
      this.CandidateGroupsDataGrid.Leave += new System.EventHandler(this.dataGridViewCandidateGrps_Leave);
      // 
      // addressAsIntDataGridViewTextBoxColumn
      // 
      this.addressAsIntDataGridViewTextBoxColumn.DataPropertyName = "AddressAsInt";
      this.addressAsIntDataGridViewTextBoxColumn.FillWeight = 26.34441F;
      this.addressAsIntDataGridViewTextBoxColumn.HeaderText = "Address";
      this.addressAsIntDataGridViewTextBoxColumn.MinimumWidth = 50;
      this.addressAsIntDataGridViewTextBoxColumn.Name = "addressAsIntDataGridViewTextBoxColumn";
      this.addressAsIntDataGridViewTextBoxColumn.ReadOnly = true;
      // 
      // tagNameDataGridViewTextBoxColumn
      // 
      this.tagNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.tagNameDataGridViewTextBoxColumn.DataPropertyName = "TagName";
      this.tagNameDataGridViewTextBoxColumn.HeaderText = "Name";
      this.tagNameDataGridViewTextBoxColumn.MinimumWidth = 60;
      this.tagNameDataGridViewTextBoxColumn.Name = "tagNameDataGridViewTextBoxColumn";
      this.tagNameDataGridViewTextBoxColumn.ReadOnly = true;
      // 
      // availableGroupsBindingSource
      // 
      this.availableGroupsBindingSource.DataMember = "AvailableGroups";
      this.availableGroupsBindingSource.DataSource = this.scenesBindingSource;
      // 
      // scenesBindingSource
      // 
      this.scenesBindingSource.DataMember = "Scenes";
      this.scenesBindingSource.DataSource = this.cBusEDLTUnitBindingSource;
      this.scenesBindingSource.CurrentChanged += new System.EventHandler(this.scenesBindingSource_CurrentChanged);
      // 
      // cBusEDLTUnitBindingSource
      // 
      this.cBusEDLTUnitBindingSource.DataSource = typeof(CBusLogicModel.Units.EDLT.EDLTUnit);
      // 
      // SceneItemsDataGrid
      // 
      this.SceneItemsDataGrid.AllowUserToAddRows = false;
      this.SceneItemsDataGrid.AllowUserToDeleteRows = false;
      this.SceneItemsDataGrid.AllowUserToResizeRows = false;
      this.SceneItemsDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.SceneItemsDataGrid.AutoGenerateColumns = false;
      this.SceneItemsDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.SceneItemsDataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
      this.SceneItemsDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.groupDataGridViewTextBoxColumn,
            this.Level,
            this.dataGridViewTextBoxColumn4,
            this.LevelAsPercent,
            this.rampRateDataGridViewTextBoxColumn});
      this.SceneItemsDataGrid.DataSource = this.itemsBindingSource;
      this.SceneItemsDataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.SceneItemsDataGrid.GridColor = System.Drawing.SystemColors.Window;
      this.SceneItemsDataGrid.Location = new System.Drawing.Point(4, 86);
      this.SceneItemsDataGrid.Name = "SceneItemsDataGrid";
      this.SceneItemsDataGrid.RowHeadersVisible = false;
      this.SceneItemsDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.SceneItemsDataGrid.Size = new System.Drawing.Size(428, 499);
      this.SceneItemsDataGrid.TabIndex = 7;
      this.SceneItemsDataGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSceneItems_CellEndEdit);
      this.SceneItemsDataGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.SceneItemsDataGrid_CellMouseDown);
      this.SceneItemsDataGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewSceneItems_CurrentCellDirtyStateChanged);
      this.SceneItemsDataGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewSceneItems_DataError);
      // 
      // groupDataGridViewTextBoxColumn
      // 
      this.groupDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.groupDataGridViewTextBoxColumn.DataPropertyName = "Group";
      this.groupDataGridViewTextBoxColumn.FillWeight = 50F;
      this.groupDataGridViewTextBoxColumn.HeaderText = "Group";
      this.groupDataGridViewTextBoxColumn.MinimumWidth = 120;
      this.groupDataGridViewTextBoxColumn.Name = "groupDataGridViewTextBoxColumn";
      this.groupDataGridViewTextBoxColumn.ReadOnly = true;
      // 
      // Level
      // 
      this.Level.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Level.DataPropertyName = "Level";
      this.Level.HeaderText = "Level";
      this.Level.MinimumWidth = 150;
      this.Level.Name = "Level";
      this.Level.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Level.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      // 
      // dataGridViewTextBoxColumn4
      // 
      this.dataGridViewTextBoxColumn4.DataPropertyName = "Level";
      this.dataGridViewTextBoxColumn4.FillWeight = 1F;
      this.dataGridViewTextBoxColumn4.HeaderText = "";
      this.dataGridViewTextBoxColumn4.MaxInputLength = 3;
      this.dataGridViewTextBoxColumn4.MinimumWidth = 30;
      this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
      // 
      // LevelAsPercent
      // 
      this.LevelAsPercent.DataPropertyName = "LevelAsPercent";
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle1.Format = "N0";
      this.LevelAsPercent.DefaultCellStyle = dataGridViewCellStyle1;
      this.LevelAsPercent.FillWeight = 1F;
      this.LevelAsPercent.HeaderText = "%";
      this.LevelAsPercent.MaxInputLength = 3;
      this.LevelAsPercent.MinimumWidth = 30;
      this.LevelAsPercent.Name = "LevelAsPercent";
      // 
      // rampRateDataGridViewTextBoxColumn
      // 
      this.rampRateDataGridViewTextBoxColumn.DataPropertyName = "RampRate";
      this.rampRateDataGridViewTextBoxColumn.DataSource = this.rampRatesBindingSource;
      this.rampRateDataGridViewTextBoxColumn.DisplayMember = "FormattedDisplay";
      this.rampRateDataGridViewTextBoxColumn.DisplayStyleForCurrentCellOnly = true;
      this.rampRateDataGridViewTextBoxColumn.FillWeight = 50F;
      this.rampRateDataGridViewTextBoxColumn.HeaderText = "Ramp Rate";
      this.rampRateDataGridViewTextBoxColumn.MinimumWidth = 90;
      this.rampRateDataGridViewTextBoxColumn.Name = "rampRateDataGridViewTextBoxColumn";
      this.rampRateDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.rampRateDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.rampRateDataGridViewTextBoxColumn.ValueMember = "ValueAsInt";
      // 
      // rampRatesBindingSource
      // 
      this.rampRatesBindingSource.DataMember = "RampRates";
      this.rampRatesBindingSource.DataSource = this.commonConstantsBindingSource;
      // 
      // commonConstantsBindingSource
      // 
      this.commonConstantsBindingSource.DataSource = typeof(CBusLogicModel.Utilities.CommonConstants);
      // 
      // itemsBindingSource
      // 
      this.itemsBindingSource.DataMember = "Items";
      this.itemsBindingSource.DataSource = this.scenesBindingSource;
      // 
      // lblUnitStoragePercent
      // 
      this.lblUnitStoragePercent.AutoSize = true;
      this.lblUnitStoragePercent.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cBusEDLTUnitBindingSource, "ScenesStorageUsedPercent", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.lblUnitStoragePercent.Location = new System.Drawing.Point(304, 332);
      this.lblUnitStoragePercent.Margin = new System.Windows.Forms.Padding(0);
      this.lblUnitStoragePercent.Name = "lblUnitStoragePercent";
      this.lblUnitStoragePercent.Size = new System.Drawing.Size(25, 13);
      this.lblUnitStoragePercent.TabIndex = 12;
      this.lblUnitStoragePercent.Text = "000";
      this.lblUnitStoragePercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
      this.label1.Location = new System.Drawing.Point(156, 131);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(49, 13);
      this.label1.TabIndex = 13;
      this.label1.Text = "Scenes";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(185, 6);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(70, 13);
      this.label2.TabIndex = 14;
      this.label2.Text = "Commands";
      // 
      // label3
      // 
      this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.Location = new System.Drawing.Point(42, 6);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(102, 13);
      this.label3.TabIndex = 15;
      this.label3.Text = "Available Groups";
      // 
      // ScenesDataGrid
      // 
      this.ScenesDataGrid.AllowUserToAddRows = false;
      this.ScenesDataGrid.AllowUserToDeleteRows = false;
      this.ScenesDataGrid.AllowUserToResizeRows = false;
      this.ScenesDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ScenesDataGrid.AutoGenerateColumns = false;
      this.ScenesDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.ScenesDataGrid.BackgroundColor = System.Drawing.Color.White;
      this.ScenesDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.ScenesDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SceneIndex,
            this.applicationNameDataGridViewTextBoxColumn,
            this.SceneGroupsUsed,
            this.sceneNameDataGridViewTextBoxColumn});
      this.ScenesDataGrid.DataSource = this.scenesBindingSource;
      this.ScenesDataGrid.GridColor = System.Drawing.Color.White;
      this.ScenesDataGrid.Location = new System.Drawing.Point(4, 86);
      this.ScenesDataGrid.MultiSelect = false;
      this.ScenesDataGrid.Name = "ScenesDataGrid";
      this.ScenesDataGrid.ReadOnly = true;
      this.ScenesDataGrid.RowHeadersVisible = false;
      this.ScenesDataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
      this.ScenesDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.ScenesDataGrid.Size = new System.Drawing.Size(352, 241);
      this.ScenesDataGrid.TabIndex = 23;
      this.ScenesDataGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
      // 
      // SceneIndex
      // 
      this.SceneIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.SceneIndex.DataPropertyName = "SceneIndex";
      this.SceneIndex.FillWeight = 1F;
      this.SceneIndex.Frozen = true;
      this.SceneIndex.HeaderText = "Scene";
      this.SceneIndex.Name = "SceneIndex";
      this.SceneIndex.ReadOnly = true;
      this.SceneIndex.Width = 50;
      // 
      // applicationNameDataGridViewTextBoxColumn
      // 
      this.applicationNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.applicationNameDataGridViewTextBoxColumn.DataPropertyName = "ApplicationName";
      this.applicationNameDataGridViewTextBoxColumn.Frozen = true;
      this.applicationNameDataGridViewTextBoxColumn.HeaderText = "Application";
      this.applicationNameDataGridViewTextBoxColumn.Name = "applicationNameDataGridViewTextBoxColumn";
      this.applicationNameDataGridViewTextBoxColumn.ReadOnly = true;
      this.applicationNameDataGridViewTextBoxColumn.Width = 99;
      // 
      // SceneGroupsUsed
      // 
      this.SceneGroupsUsed.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.SceneGroupsUsed.DataPropertyName = "GroupsUsedDescription";
      this.SceneGroupsUsed.Frozen = true;
      this.SceneGroupsUsed.HeaderText = "Groups Used";
      this.SceneGroupsUsed.Name = "SceneGroupsUsed";
      this.SceneGroupsUsed.ReadOnly = true;
      this.SceneGroupsUsed.Width = 98;
      // 
      // sceneNameDataGridViewTextBoxColumn
      // 
      this.sceneNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.sceneNameDataGridViewTextBoxColumn.DataPropertyName = "SceneName";
      this.sceneNameDataGridViewTextBoxColumn.Frozen = true;
      this.sceneNameDataGridViewTextBoxColumn.HeaderText = "Scene Label";
      this.sceneNameDataGridViewTextBoxColumn.Name = "sceneNameDataGridViewTextBoxColumn";
      this.sceneNameDataGridViewTextBoxColumn.ReadOnly = true;
      this.sceneNameDataGridViewTextBoxColumn.Width = 105;
      // 
      // canEditDataGridViewCheckBoxColumn
      // 
      this.canEditDataGridViewCheckBoxColumn.DataPropertyName = "CanEdit";
      this.canEditDataGridViewCheckBoxColumn.HeaderText = "CanEdit";
      this.canEditDataGridViewCheckBoxColumn.Name = "canEditDataGridViewCheckBoxColumn";
      // 
      // btnClearItems
      // 
      this.btnClearItems.Image = global::eDLT.Properties.Resources.clear;
      this.btnClearItems.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnClearItems.Location = new System.Drawing.Point(4, 24);
      this.btnClearItems.Name = "btnClearItems";
      this.btnClearItems.Size = new System.Drawing.Size(124, 60);
      this.btnClearItems.TabIndex = 19;
      this.btnClearItems.Text = "Clear Scene Items";
      this.btnClearItems.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnClearItems.UseVisualStyleBackColor = true;
      this.btnClearItems.Click += new System.EventHandler(this.button4_Click);
      // 
      // btnPaste
      // 
      this.btnPaste.AutoSize = true;
      this.btnPaste.Enabled = false;
      this.btnPaste.Image = global::eDLT.Properties.Resources.paste;
      this.btnPaste.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnPaste.Location = new System.Drawing.Point(104, 24);
      this.btnPaste.Name = "btnPaste";
      this.btnPaste.Size = new System.Drawing.Size(100, 60);
      this.btnPaste.TabIndex = 18;
      this.btnPaste.Text = "Paste Scene";
      this.btnPaste.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnPaste.UseVisualStyleBackColor = true;
      this.btnPaste.Click += new System.EventHandler(this.BtnPasteClick);
      // 
      // btnCopy
      // 
      this.btnCopy.AutoSize = true;
      this.btnCopy.Enabled = false;
      this.btnCopy.Image = global::eDLT.Properties.Resources.Copy;
      this.btnCopy.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnCopy.Location = new System.Drawing.Point(3, 24);
      this.btnCopy.Name = "btnCopy";
      this.btnCopy.Size = new System.Drawing.Size(100, 60);
      this.btnCopy.TabIndex = 17;
      this.btnCopy.Text = "Copy Scene";
      this.btnCopy.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnCopy.UseVisualStyleBackColor = true;
      this.btnCopy.Click += new System.EventHandler(this.BtnCopyClick);
      // 
      // btnEditGroup
      // 
      this.btnEditGroup.AutoSize = true;
      this.btnEditGroup.Enabled = false;
      this.btnEditGroup.Image = global::eDLT.Properties.Resources.EditGroup;
      this.btnEditGroup.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnEditGroup.Location = new System.Drawing.Point(96, 24);
      this.btnEditGroup.Name = "btnEditGroup";
      this.btnEditGroup.Size = new System.Drawing.Size(88, 60);
      this.btnEditGroup.TabIndex = 16;
      this.btnEditGroup.Text = "Edit Group";
      this.btnEditGroup.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnEditGroup.UseVisualStyleBackColor = true;
      this.btnEditGroup.Click += new System.EventHandler(this.btnEditGroup_Click);
      // 
      // btnNewGroup
      // 
      this.btnNewGroup.AutoSize = true;
      this.btnNewGroup.Enabled = false;
      this.btnNewGroup.Image = global::eDLT.Properties.Resources.AddGroup;
      this.btnNewGroup.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnNewGroup.Location = new System.Drawing.Point(4, 24);
      this.btnNewGroup.Name = "btnNewGroup";
      this.btnNewGroup.Size = new System.Drawing.Size(88, 60);
      this.btnNewGroup.TabIndex = 0;
      this.btnNewGroup.Text = "New Group";
      this.btnNewGroup.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnNewGroup.UseVisualStyleBackColor = true;
      this.btnNewGroup.Click += new System.EventHandler(this.btnNewGroup_Click);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.listDynamicLabel);
      this.panel1.Controls.Add(this.btnEditDynamicLabel);
      this.panel1.Controls.Add(this.label13);
      this.panel1.Controls.Add(this.comboBoxStaticText1);
      this.panel1.Controls.Add(this.btnClearScene);
      this.panel1.Controls.Add(this.btnEditTriggerGroup);
      this.panel1.Controls.Add(this.btnAddTriggerGroup);
      this.panel1.Controls.Add(this.btnEditActionSelector);
      this.panel1.Controls.Add(this.btnAddActionSelector);
      this.panel1.Controls.Add(this.lblScenesUsedTitle);
      this.panel1.Controls.Add(this.lblScenesUsed);
      this.panel1.Controls.Add(this.lblScenesUsedTotal);
      this.panel1.Controls.Add(this.lblStorageUsedTitle);
      this.panel1.Controls.Add(this.label7);
      this.panel1.Controls.Add(this.label6);
      this.panel1.Controls.Add(this.label5);
      this.panel1.Controls.Add(this.label4);
      this.panel1.Controls.Add(this.lblSceneName);
      this.panel1.Controls.Add(this.cmbActionSelector);
      this.panel1.Controls.Add(this.cmbTriggerGroup);
      this.panel1.Controls.Add(this.cmbApplication);
      this.panel1.Controls.Add(this.btnCopy);
      this.panel1.Controls.Add(this.btnPaste);
      this.panel1.Controls.Add(this.ScenesDataGrid);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.lblUnitStoragePercent);
      this.panel1.Controls.Add(this.lblStorageUsedPercentSign);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Margin = new System.Windows.Forms.Padding(0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(361, 588);
      this.panel1.TabIndex = 26;
      // 
      // listDynamicLabel
      // 
      this.listDynamicLabel.BindingDataSource = null;
      this.listDynamicLabel.DisplayMember = "FormattedDisplay";
      this.listDynamicLabel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.listDynamicLabel.FormattingEnabled = true;
      this.listDynamicLabel.IndexMember = null;
      this.listDynamicLabel.ItemHeight = 20;
      this.listDynamicLabel.Location = new System.Drawing.Point(128, 492);
      this.listDynamicLabel.Name = "listDynamicLabel";
      this.listDynamicLabel.Size = new System.Drawing.Size(165, 85);
      this.listDynamicLabel.TabIndex = 136;
      this.listDynamicLabel.TextMember = null;
      this.listDynamicLabel.ValueMember = "Name";
      this.listDynamicLabel.DoubleClick += new System.EventHandler(this.listDynamicLabel_DoubleClick);
      // 
      // btnEditDynamicLabel
      // 
      this.btnEditDynamicLabel.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
      this.btnEditDynamicLabel.Location = new System.Drawing.Point(296, 492);
      this.btnEditDynamicLabel.Margin = new System.Windows.Forms.Padding(0);
      this.btnEditDynamicLabel.MaximumSize = new System.Drawing.Size(23, 23);
      this.btnEditDynamicLabel.MinimumSize = new System.Drawing.Size(23, 23);
      this.btnEditDynamicLabel.Name = "btnEditDynamicLabel";
      this.btnEditDynamicLabel.Size = new System.Drawing.Size(23, 23);
      this.btnEditDynamicLabel.TabIndex = 135;
      this.btnEditDynamicLabel.UseVisualStyleBackColor = true;
      this.btnEditDynamicLabel.Click += new System.EventHandler(this.btnEditDynamicLabel_Click);
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(28, 492);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(75, 13);
      this.label13.TabIndex = 133;
      this.label13.Text = "Dynamic Label";
      // 
      // comboBoxStaticText1
      // 
      this.comboBoxStaticText1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.comboBoxStaticText1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this.comboBoxStaticText1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.scenesBindingSource, "SceneName", true));
      this.comboBoxStaticText1.DataSource = this.staticTextSuggestBindingSource;
      this.comboBoxStaticText1.DisplayMember = "FormattedDisplay";
      this.comboBoxStaticText1.FormattingEnabled = true;
      this.comboBoxStaticText1.Location = new System.Drawing.Point(128, 408);
      this.comboBoxStaticText1.MaxLength = 64;
      this.comboBoxStaticText1.Name = "comboBoxStaticText1";
      this.comboBoxStaticText1.Size = new System.Drawing.Size(165, 21);
      this.comboBoxStaticText1.TabIndex = 132;
      this.comboBoxStaticText1.ValueMember = "Name";
      // 
      // staticTextSuggestBindingSource
      // 
      this.staticTextSuggestBindingSource.DataMember = "StaticTextSuggest";
      this.staticTextSuggestBindingSource.DataSource = this.cBusEDLTUnitBindingSource;
      this.staticTextSuggestBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.StaticTextSuggestBindingSourceListChanged);
      // 
      // btnClearScene
      // 
      this.btnClearScene.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClearScene.AutoSize = true;
      this.btnClearScene.Image = global::eDLT.Properties.Resources.DeleteScene;
      this.btnClearScene.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnClearScene.Location = new System.Drawing.Point(256, 24);
      this.btnClearScene.Name = "btnClearScene";
      this.btnClearScene.Size = new System.Drawing.Size(100, 60);
      this.btnClearScene.TabIndex = 131;
      this.btnClearScene.Text = "Clear Scene";
      this.btnClearScene.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnClearScene.UseVisualStyleBackColor = true;
      this.btnClearScene.Click += new System.EventHandler(this.BtnClearSceneClick);
      // 
      // btnEditTriggerGroup
      // 
      this.btnEditTriggerGroup.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.scenesBindingSource, "TriggerGroupEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
      this.btnEditTriggerGroup.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
      this.btnEditTriggerGroup.Location = new System.Drawing.Point(320, 435);
      this.btnEditTriggerGroup.Margin = new System.Windows.Forms.Padding(0);
      this.btnEditTriggerGroup.Name = "btnEditTriggerGroup";
      this.btnEditTriggerGroup.Size = new System.Drawing.Size(23, 23);
      this.btnEditTriggerGroup.TabIndex = 128;
      this.btnEditTriggerGroup.UseVisualStyleBackColor = true;
      this.btnEditTriggerGroup.Click += new System.EventHandler(this.btnEditTriggerGroup_Click);
      // 
      // btnAddTriggerGroup
      // 
      this.btnAddTriggerGroup.Image = global::eDLT.Properties.Resources.micro10x16_cross_Std;
      this.btnAddTriggerGroup.Location = new System.Drawing.Point(296, 435);
      this.btnAddTriggerGroup.Margin = new System.Windows.Forms.Padding(0);
      this.btnAddTriggerGroup.Name = "btnAddTriggerGroup";
      this.btnAddTriggerGroup.Size = new System.Drawing.Size(23, 23);
      this.btnAddTriggerGroup.TabIndex = 127;
      this.btnAddTriggerGroup.UseVisualStyleBackColor = true;
      this.btnAddTriggerGroup.Click += new System.EventHandler(this.BtnAddTriggerGroupClick);
      // 
      // btnEditActionSelector
      // 
      this.btnEditActionSelector.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.scenesBindingSource, "ActionSelectorEditable", true, System.Windows.Forms.DataSourceUpdateMode.Never));
      this.btnEditActionSelector.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
      this.btnEditActionSelector.Location = new System.Drawing.Point(320, 463);
      this.btnEditActionSelector.Margin = new System.Windows.Forms.Padding(0);
      this.btnEditActionSelector.Name = "btnEditActionSelector";
      this.btnEditActionSelector.Size = new System.Drawing.Size(23, 23);
      this.btnEditActionSelector.TabIndex = 124;
      this.btnEditActionSelector.UseVisualStyleBackColor = true;
      this.btnEditActionSelector.Click += new System.EventHandler(this.btnEditActionSelector_Click);
      // 
      // btnAddActionSelector
      // 
      this.btnAddActionSelector.Image = global::eDLT.Properties.Resources.micro10x16_cross_Std;
      this.btnAddActionSelector.Location = new System.Drawing.Point(296, 463);
      this.btnAddActionSelector.Margin = new System.Windows.Forms.Padding(0);
      this.btnAddActionSelector.Name = "btnAddActionSelector";
      this.btnAddActionSelector.Size = new System.Drawing.Size(23, 23);
      this.btnAddActionSelector.TabIndex = 123;
      this.btnAddActionSelector.UseVisualStyleBackColor = true;
      this.btnAddActionSelector.Click += new System.EventHandler(this.BtnAddActionSelectorClick);
      // 
      // lblScenesUsedTitle
      // 
      this.lblScenesUsedTitle.AutoSize = true;
      this.lblScenesUsedTitle.Location = new System.Drawing.Point(8, 332);
      this.lblScenesUsedTitle.Name = "lblScenesUsedTitle";
      this.lblScenesUsedTitle.Size = new System.Drawing.Size(74, 13);
      this.lblScenesUsedTitle.TabIndex = 36;
      this.lblScenesUsedTitle.Text = "Scenes used: ";
      this.lblScenesUsedTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblScenesUsed
      // 
      this.lblScenesUsed.AutoSize = true;
      this.lblScenesUsed.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cBusEDLTUnitBindingSource, "ScenesStorageUsed", true));
      this.lblScenesUsed.Location = new System.Drawing.Point(104, 332);
      this.lblScenesUsed.Margin = new System.Windows.Forms.Padding(0);
      this.lblScenesUsed.Name = "lblScenesUsed";
      this.lblScenesUsed.Size = new System.Drawing.Size(13, 13);
      this.lblScenesUsed.TabIndex = 35;
      this.lblScenesUsed.Text = "4";
      this.lblScenesUsed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblScenesUsedTotal
      // 
      this.lblScenesUsedTotal.AutoSize = true;
      this.lblScenesUsedTotal.Location = new System.Drawing.Point(120, 332);
      this.lblScenesUsedTotal.Name = "lblScenesUsedTotal";
      this.lblScenesUsedTotal.Size = new System.Drawing.Size(23, 13);
      this.lblScenesUsedTotal.TabIndex = 37;
      this.lblScenesUsedTotal.Text = "/  8";
      this.lblScenesUsedTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblStorageUsedTitle
      // 
      this.lblStorageUsedTitle.AutoSize = true;
      this.lblStorageUsedTitle.Location = new System.Drawing.Point(184, 332);
      this.lblStorageUsedTitle.Name = "lblStorageUsedTitle";
      this.lblStorageUsedTitle.Size = new System.Drawing.Size(99, 13);
      this.lblStorageUsedTitle.TabIndex = 33;
      this.lblStorageUsedTitle.Text = "Unit storage used: ";
      this.lblStorageUsedTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label7.Location = new System.Drawing.Point(8, 356);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(112, 13);
      this.label7.TabIndex = 32;
      this.label7.Text = "Scene Information";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(28, 468);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(79, 13);
      this.label6.TabIndex = 31;
      this.label6.Text = "Action Selector";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(28, 440);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(73, 13);
      this.label5.TabIndex = 30;
      this.label5.Text = "Trigger Group";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(28, 384);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(59, 13);
      this.label4.TabIndex = 29;
      this.label4.Text = "Application";
      // 
      // lblSceneName
      // 
      this.lblSceneName.AutoSize = true;
      this.lblSceneName.Location = new System.Drawing.Point(28, 412);
      this.lblSceneName.Name = "lblSceneName";
      this.lblSceneName.Size = new System.Drawing.Size(64, 13);
      this.lblSceneName.TabIndex = 28;
      this.lblSceneName.Text = "Scene Label";
      // 
      // cmbActionSelector
      // 
      this.cmbActionSelector.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.scenesBindingSource, "ActionSelector", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.cmbActionSelector.DataSource = this.levelsBindingSource;
      this.cmbActionSelector.DisplayMember = "FormattedDisplay";
      this.cmbActionSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbActionSelector.Enabled = false;
      this.cmbActionSelector.FormattingEnabled = true;
      this.cmbActionSelector.Location = new System.Drawing.Point(128, 464);
      this.cmbActionSelector.Name = "cmbActionSelector";
      this.cmbActionSelector.Size = new System.Drawing.Size(165, 21);
      this.cmbActionSelector.TabIndex = 27;
      this.cmbActionSelector.ValueMember = "ValueAsInt";
      this.cmbActionSelector.DropDown += new System.EventHandler(this.ComboBox_DropDown);
      // 
      // levelsBindingSource
      // 
      this.levelsBindingSource.DataMember = "Levels";
      this.levelsBindingSource.DataSource = this.triggerGroupsBindingSource;
      this.levelsBindingSource.CurrentChanged += new System.EventHandler(this.levelsBindingSource_CurrentChanged);
      // 
      // triggerGroupsBindingSource
      // 
      this.triggerGroupsBindingSource.DataMember = "TriggerGroups";
      this.triggerGroupsBindingSource.DataSource = this.cBusEDLTUnitBindingSource;
      this.triggerGroupsBindingSource.CurrentChanged += new System.EventHandler(this.triggerGroupsBindingSource_CurrentChanged);
      // 
      // cmbTriggerGroup
      // 
      this.cmbTriggerGroup.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.scenesBindingSource, "TriggerGroup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.cmbTriggerGroup.DataSource = this.triggerGroupsBindingSource;
      this.cmbTriggerGroup.DisplayMember = "FormattedDisplay";
      this.cmbTriggerGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbTriggerGroup.Enabled = false;
      this.cmbTriggerGroup.FormattingEnabled = true;
      this.cmbTriggerGroup.Location = new System.Drawing.Point(128, 436);
      this.cmbTriggerGroup.Name = "cmbTriggerGroup";
      this.cmbTriggerGroup.Size = new System.Drawing.Size(165, 21);
      this.cmbTriggerGroup.TabIndex = 26;
      this.cmbTriggerGroup.ValueMember = "ValueAsInt";
      this.cmbTriggerGroup.DropDown += new System.EventHandler(this.ComboBox_DropDown);
      // 
      // cmbApplication
      // 
      this.cmbApplication.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.scenesBindingSource, "PriSecApplication", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.cmbApplication.DataSource = this.primSecApplicationBindingSource;
      this.cmbApplication.DisplayMember = "FormattedDisplay";
      this.cmbApplication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbApplication.Enabled = false;
      this.cmbApplication.FormattingEnabled = true;
      this.cmbApplication.Location = new System.Drawing.Point(128, 380);
      this.cmbApplication.Name = "cmbApplication";
      this.cmbApplication.Size = new System.Drawing.Size(165, 21);
      this.cmbApplication.TabIndex = 25;
      this.cmbApplication.ValueMember = "ValueAsInt";
      this.cmbApplication.DropDown += new System.EventHandler(this.ComboBox_DropDown);
      // 
      // primSecApplicationBindingSource
      // 
      this.primSecApplicationBindingSource.DataMember = "PrimSecApplication";
      this.primSecApplicationBindingSource.DataSource = this.cBusEDLTUnitBindingSource;
      // 
      // lblStorageUsedPercentSign
      // 
      this.lblStorageUsedPercentSign.AutoSize = true;
      this.lblStorageUsedPercentSign.Location = new System.Drawing.Point(332, 332);
      this.lblStorageUsedPercentSign.Name = "lblStorageUsedPercentSign";
      this.lblStorageUsedPercentSign.Size = new System.Drawing.Size(18, 13);
      this.lblStorageUsedPercentSign.TabIndex = 34;
      this.lblStorageUsedPercentSign.Text = "%";
      this.lblStorageUsedPercentSign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dynamicLabelActSlctBindingDataSource
      // 
      this.dynamicLabelActSlctBindingDataSource.DataMember = "DynamicAll";
      this.dynamicLabelActSlctBindingDataSource.DataSource = this.levelsBindingSource;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 4;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 361F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
      this.tableLayoutPanel1.Controls.Add(this.panel3, 3, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel4, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(1015, 588);
      this.tableLayoutPanel1.TabIndex = 27;
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.label3);
      this.panel3.Controls.Add(this.CandidateGroupsDataGrid);
      this.panel3.Controls.Add(this.btnNewGroup);
      this.panel3.Controls.Add(this.btnEditGroup);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel3.Location = new System.Drawing.Point(828, 0);
      this.panel3.Margin = new System.Windows.Forms.Padding(0);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(187, 588);
      this.panel3.TabIndex = 28;
      // 
      // panel4
      // 
      this.panel4.Controls.Add(this.btnDeleteSceneItems);
      this.panel4.Controls.Add(this.btnAddSceneItems);
      this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel4.Location = new System.Drawing.Point(797, 0);
      this.panel4.Margin = new System.Windows.Forms.Padding(0);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(31, 588);
      this.panel4.TabIndex = 29;
      // 
      // btnDeleteSceneItems
      // 
      this.btnDeleteSceneItems.Image = global::eDLT.Properties.Resources.rightarrow;
      this.btnDeleteSceneItems.Location = new System.Drawing.Point(3, 161);
      this.btnDeleteSceneItems.Name = "btnDeleteSceneItems";
      this.btnDeleteSceneItems.Size = new System.Drawing.Size(25, 25);
      this.btnDeleteSceneItems.TabIndex = 9;
      this.btnDeleteSceneItems.UseVisualStyleBackColor = true;
      this.btnDeleteSceneItems.Click += new System.EventHandler(this.buttonRemoveSceneItems_Click);
      // 
      // btnAddSceneItems
      // 
      this.btnAddSceneItems.AutoSize = true;
      this.btnAddSceneItems.Image = global::eDLT.Properties.Resources.leftarrow;
      this.btnAddSceneItems.Location = new System.Drawing.Point(3, 192);
      this.btnAddSceneItems.Name = "btnAddSceneItems";
      this.btnAddSceneItems.Size = new System.Drawing.Size(25, 25);
      this.btnAddSceneItems.TabIndex = 8;
      this.btnAddSceneItems.UseVisualStyleBackColor = true;
      this.btnAddSceneItems.Click += new System.EventHandler(this.BtnAddSceneItemsClick);
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.btnCaptureLevels);
      this.panel2.Controls.Add(this.cbLiveLevels);
      this.panel2.Controls.Add(this.cbSyncLevels);
      this.panel2.Controls.Add(this.label2);
      this.panel2.Controls.Add(this.SceneItemsDataGrid);
      this.panel2.Controls.Add(this.btnClearItems);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(361, 0);
      this.panel2.Margin = new System.Windows.Forms.Padding(0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(436, 588);
      this.panel2.TabIndex = 28;
      // 
      // btnCaptureLevels
      // 
      this.btnCaptureLevels.Image = global::eDLT.Properties.Resources.capture;
      this.btnCaptureLevels.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnCaptureLevels.Location = new System.Drawing.Point(128, 24);
      this.btnCaptureLevels.Name = "btnCaptureLevels";
      this.btnCaptureLevels.Size = new System.Drawing.Size(120, 60);
      this.btnCaptureLevels.TabIndex = 41;
      this.btnCaptureLevels.Text = "Capture Levels";
      this.btnCaptureLevels.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnCaptureLevels.UseVisualStyleBackColor = true;
      this.btnCaptureLevels.Click += new System.EventHandler(this.BtnCaptureLevelsClick);
      // 
      // cbLiveLevels
      // 
      this.cbLiveLevels.AutoSize = true;
      this.cbLiveLevels.Location = new System.Drawing.Point(255, 58);
      this.cbLiveLevels.Name = "cbLiveLevels";
      this.cbLiveLevels.Size = new System.Drawing.Size(153, 17);
      this.cbLiveLevels.TabIndex = 40;
      this.cbLiveLevels.Text = "Broadcast Levels (Instant)";
      this.cbLiveLevels.UseVisualStyleBackColor = true;
      this.cbLiveLevels.CheckedChanged += new System.EventHandler(this.cbLiveLevels_CheckedChanged);
      // 
      // cbSyncLevels
      // 
      this.cbSyncLevels.AutoSize = true;
      this.cbSyncLevels.Location = new System.Drawing.Point(255, 35);
      this.cbSyncLevels.Name = "cbSyncLevels";
      this.cbSyncLevels.Size = new System.Drawing.Size(83, 17);
      this.cbSyncLevels.TabIndex = 38;
      this.cbSyncLevels.Text = "Sync Sliders";
      this.cbSyncLevels.UseVisualStyleBackColor = true;
      this.cbSyncLevels.CheckedChanged += new System.EventHandler(this.cbSyncLevels_CheckedChanged);
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.DataPropertyName = "AddressAsInt";
      this.dataGridViewTextBoxColumn1.FillWeight = 26.34441F;
      this.dataGridViewTextBoxColumn1.HeaderText = "Address";
      this.dataGridViewTextBoxColumn1.MinimumWidth = 50;
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.Width = 50;
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn2.DataPropertyName = "TagName";
      this.dataGridViewTextBoxColumn2.HeaderText = "Name";
      this.dataGridViewTextBoxColumn2.MinimumWidth = 60;
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      // 
      // dataGridViewTextBoxColumn3
      // 
      this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewTextBoxColumn3.DataPropertyName = "Group";
      this.dataGridViewTextBoxColumn3.FillWeight = 50F;
      this.dataGridViewTextBoxColumn3.HeaderText = "Group";
      this.dataGridViewTextBoxColumn3.MinimumWidth = 120;
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      this.dataGridViewTextBoxColumn3.ReadOnly = true;
      // 
      // trackBarColumn1
      // 
      this.trackBarColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.trackBarColumn1.DataPropertyName = "Level";
      this.trackBarColumn1.FillWeight = 50F;
      this.trackBarColumn1.HeaderText = "Level";
      this.trackBarColumn1.MinimumWidth = 150;
      this.trackBarColumn1.Name = "trackBarColumn1";
      this.trackBarColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.trackBarColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      // 
      // dataGridViewComboBoxColumn1
      // 
      this.dataGridViewComboBoxColumn1.DataPropertyName = "RampRate";
      this.dataGridViewComboBoxColumn1.DataSource = this.rampRatesBindingSource;
      this.dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
      this.dataGridViewComboBoxColumn1.FillWeight = 50F;
      this.dataGridViewComboBoxColumn1.HeaderText = "Ramp Rate";
      this.dataGridViewComboBoxColumn1.MinimumWidth = 90;
      this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
      this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      // 
      // dataGridViewComboBoxColumn2
      // 
      this.dataGridViewComboBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewComboBoxColumn2.DataPropertyName = "NameIndex";
      this.dataGridViewComboBoxColumn2.HeaderText = "Scene Name";
      this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
      this.dataGridViewComboBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewComboBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      // 
      // dataGridViewComboBoxColumn3
      // 
      this.dataGridViewComboBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewComboBoxColumn3.DataPropertyName = "SeccondaryApplication";
      this.dataGridViewComboBoxColumn3.HeaderText = "Application";
      this.dataGridViewComboBoxColumn3.Name = "dataGridViewComboBoxColumn3";
      // 
      // dataGridViewComboBoxColumn4
      // 
      this.dataGridViewComboBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewComboBoxColumn4.DataPropertyName = "TriggerGroup";
      this.dataGridViewComboBoxColumn4.DisplayStyleForCurrentCellOnly = true;
      this.dataGridViewComboBoxColumn4.HeaderText = "Trigger Group";
      this.dataGridViewComboBoxColumn4.Name = "dataGridViewComboBoxColumn4";
      this.dataGridViewComboBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewComboBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      // 
      // dataGridViewComboBoxColumn5
      // 
      this.dataGridViewComboBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewComboBoxColumn5.DataPropertyName = "ActionSelector";
      this.dataGridViewComboBoxColumn5.DisplayStyleForCurrentCellOnly = true;
      this.dataGridViewComboBoxColumn5.HeaderText = "Action Selector";
      this.dataGridViewComboBoxColumn5.Name = "dataGridViewComboBoxColumn5";
      this.dataGridViewComboBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewComboBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      // 
      // SceneManager
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.DoubleBuffered = true;
      this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "SceneManager";
      this.Size = new System.Drawing.Size(1015, 588);
      ((System.ComponentModel.ISupportInitialize)(this.CandidateGroupsDataGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.availableGroupsBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.scenesBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cBusEDLTUnitBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SceneItemsDataGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rampRatesBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.itemsBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ScenesDataGrid)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.levelsBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.triggerGroupsBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dynamicLabelActSlctBindingDataSource)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel3.PerformLayout();
      this.panel4.ResumeLayout(false);
      this.panel4.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private ButtonNoFocus btnNewGroup;
    private System.Windows.Forms.DataGridView CandidateGroupsDataGrid;
    private System.Windows.Forms.DataGridView SceneItemsDataGrid;
    private System.Windows.Forms.Label lblUnitStoragePercent;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    public System.Windows.Forms.BindingSource cBusEDLTUnitBindingSource;
    private System.Windows.Forms.BindingSource availableGroupsBindingSource;
    private System.Windows.Forms.BindingSource itemsBindingSource;
    private System.Windows.Forms.BindingSource rampRatesBindingSource;
    public System.Windows.Forms.BindingSource commonConstantsBindingSource;
    public System.Windows.Forms.BindingSource scenesBindingSource;
    private ButtonNoFocus btnEditGroup;
    private System.Windows.Forms.Button btnPaste;
    private System.Windows.Forms.Button btnCopy;
    private System.Windows.Forms.Button btnClearItems;
    private System.Windows.Forms.DataGridViewComboBoxColumn SeccondaryApplicationDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridView ScenesDataGrid;
    private System.Windows.Forms.DataGridViewCheckBoxColumn canEditDataGridViewCheckBoxColumn;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.DataGridViewTextBoxColumn addressAsIntDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn tagNameDataGridViewTextBoxColumn;
    private ButtonNoFocus btnDeleteSceneItems;
    private ButtonNoFocus btnAddSceneItems;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private TrackBarColumn trackBarColumn1;
    private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
    private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
    private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn3;
    private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn4;
    private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn5;
    private System.Windows.Forms.BindingSource primSecApplicationBindingSource;
    private System.Windows.Forms.ComboBox cmbApplication;
    private System.Windows.Forms.ComboBox cmbTriggerGroup;
    private System.Windows.Forms.BindingSource triggerGroupsBindingSource;
    private System.Windows.Forms.ComboBox cmbActionSelector;
    private System.Windows.Forms.BindingSource levelsBindingSource;
    private System.Windows.Forms.Label lblSceneName;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label lblStorageUsedTitle;
    private System.Windows.Forms.Label lblScenesUsedTitle;
    private System.Windows.Forms.Label lblScenesUsed;
    private System.Windows.Forms.Label lblScenesUsedTotal;
    private System.Windows.Forms.Label lblStorageUsedPercentSign;
    private System.Windows.Forms.CheckBox cbSyncLevels;
    private System.Windows.Forms.CheckBox cbLiveLevels;
    private System.Windows.Forms.Button btnCaptureLevels;
    public System.Windows.Forms.Button btnEditTriggerGroup;
    public System.Windows.Forms.Button btnAddTriggerGroup;
    public System.Windows.Forms.Button btnEditActionSelector;
    public System.Windows.Forms.Button btnAddActionSelector;
    private System.Windows.Forms.DataGridViewTextBoxColumn SceneIndex;
    private System.Windows.Forms.DataGridViewTextBoxColumn applicationNameDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn SceneGroupsUsed;
    private System.Windows.Forms.DataGridViewTextBoxColumn sceneNameDataGridViewTextBoxColumn;
    private System.Windows.Forms.Button btnClearScene;
    private ComboBoxStaticText comboBoxStaticText1;
    private System.Windows.Forms.BindingSource staticTextSuggestBindingSource;
    private System.Windows.Forms.Label label13;
    public System.Windows.Forms.Button btnEditDynamicLabel;
    private System.Windows.Forms.BindingSource dynamicLabelActSlctBindingDataSource;
    private ListBoxImageTagDLT listDynamicLabel;
    private System.Windows.Forms.DataGridViewTextBoxColumn groupDataGridViewTextBoxColumn;
    private TrackBarColumn Level;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private System.Windows.Forms.DataGridViewTextBoxColumn LevelAsPercent;
    private System.Windows.Forms.DataGridViewComboBoxColumn rampRateDataGridViewTextBoxColumn;
  }
}
