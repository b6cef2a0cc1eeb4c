namespace eDLT
{
    partial class FrmBaseUnit
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RedrawTimer = new System.Timers.Timer();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpMain = new System.Windows.Forms.TabPage();
            this.tpKeyFunctions = new System.Windows.Forms.TabPage();
            this.tpStandby = new System.Windows.Forms.TabPage();
            this.tpDisplay = new System.Windows.Forms.TabPage();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.lblPartName = new System.Windows.Forms.Label();
            this.tbPartName = new System.Windows.Forms.TextBox();
            this.rbSinglePage = new System.Windows.Forms.RadioButton();
            this.rbMultiPage = new System.Windows.Forms.RadioButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.btnMoveWidgetUp = new System.Windows.Forms.Button();
            this.btnMoveWidgetDown = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnPaste = new System.Windows.Forms.Button();
            this.btnPreviousPage = new System.Windows.Forms.Button();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.lblPage = new System.Windows.Forms.Label();
            this.cmbWidgetType = new System.Windows.Forms.ComboBox();
            this.pnlWidget = new System.Windows.Forms.Panel();
            this.eDLTScreenGraphicsPanel1 = new eDLT.Controls.eDLTScreenGraphicsPanel();
            this.lblBrightness = new System.Windows.Forms.Label();
            this.cmbAddEditBackGroundBirghtness = new eDLT.Controls.PPControls.ComboBoxAddEdit();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.rbRestoreLast = new System.Windows.Forms.RadioButton();
            this.rbRestorePreset = new System.Windows.Forms.RadioButton();
            this.flpWidgetPresetLevels = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.tpKeyFunctions.SuspendLayout();
            this.tpDisplay.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Interval = 200;
            this.RedrawTimer.AutoReset = false;
            this.RedrawTimer.SynchronizingObject = this;
            this.RedrawTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.redrawTimer_Elapsed);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpMain);
            this.tabControl.Controls.Add(this.tpKeyFunctions);
            this.tabControl.Controls.Add(this.tpStandby);
            this.tabControl.Controls.Add(this.tpDisplay);
            this.tabControl.Controls.Add(this.tpGeneral);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tpKeyFunctions_SelectedIndexChanged);
            this.tabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyDown);
            // 
            // tpMain
            // 
            this.tpMain.Controls.Add(this.lblPartName);
            this.tpMain.Controls.Add(this.tbPartName);
            this.tpMain.Controls.Add(this.rbSinglePage);
            this.tpMain.Controls.Add(this.rbMultiPage);
            this.tpMain.Name = "tpMain";
            this.tpMain.Text = "Unit";
            this.lblPartName.Location = new System.Drawing.Point(12, 15);
            this.lblPartName.Size = new System.Drawing.Size(80, 20);
            this.lblPartName.Text = "Part Name";
            this.tbPartName.Location = new System.Drawing.Point(100, 12);
            this.tbPartName.MaxLength = 16;
            this.tbPartName.Name = "tbPartName";
            this.tbPartName.Size = new System.Drawing.Size(200, 20);
            this.tbPartName.TextChanged += new System.EventHandler(this.tbPartName_TextChanged);
            this.rbSinglePage.Location = new System.Drawing.Point(100, 44);
            this.rbSinglePage.Name = "rbSinglePage";
            this.rbSinglePage.Size = new System.Drawing.Size(200, 20);
            this.rbSinglePage.Text = "Single page";
            this.rbMultiPage.Location = new System.Drawing.Point(100, 68);
            this.rbMultiPage.Name = "rbMultiPage";
            this.rbMultiPage.Size = new System.Drawing.Size(200, 20);
            this.rbMultiPage.Text = "Multi page";
            // 
            // tpKeyFunctions
            // 
            this.tpKeyFunctions.Controls.Add(this.dataGridView1);
            this.tpKeyFunctions.Controls.Add(this.btnPreviousPage);
            this.tpKeyFunctions.Controls.Add(this.lblPage);
            this.tpKeyFunctions.Controls.Add(this.btnNextPage);
            this.tpKeyFunctions.Controls.Add(this.btnMoveWidgetUp);
            this.tpKeyFunctions.Controls.Add(this.btnMoveWidgetDown);
            this.tpKeyFunctions.Controls.Add(this.btnCopy);
            this.tpKeyFunctions.Controls.Add(this.btnPaste);
            this.tpKeyFunctions.Controls.Add(this.cmbWidgetType);
            this.tpKeyFunctions.Controls.Add(this.pnlWidget);
            this.tpKeyFunctions.Controls.Add(this.eDLTScreenGraphicsPanel1);
            this.tpKeyFunctions.Name = "tpKeyFunctions";
            this.tpKeyFunctions.Text = "Key Functions";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Location = new System.Drawing.Point(6, 6);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(180, 140);
            this.dataGridView1.DataSourceChanged += new System.EventHandler(this.dataGridView1_DataSourceChanged);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            this.dataGridView1.CurrentCellChanged += new System.EventHandler(this.dataGridView1_CurrentCellChanged);
            // 
            // page navigation, move and copy/paste buttons, widget type
            // 
            this.btnPreviousPage.Location = new System.Drawing.Point(6, 150);
            this.btnPreviousPage.Name = "btnPreviousPage";
            this.btnPreviousPage.Size = new System.Drawing.Size(30, 23);
            this.btnPreviousPage.Text = "<";
            this.btnPreviousPage.Click += new System.EventHandler(this.btnPreviousPage_Click);
            this.lblPage.Location = new System.Drawing.Point(40, 155);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(110, 20);
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnNextPage.Location = new System.Drawing.Point(156, 150);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(30, 23);
            this.btnNextPage.Text = ">";
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            this.btnMoveWidgetUp.Location = new System.Drawing.Point(6, 180);
            this.btnMoveWidgetUp.Name = "btnMoveWidgetUp";
            this.btnMoveWidgetUp.Size = new System.Drawing.Size(88, 23);
            this.btnMoveWidgetUp.Text = "Move Up";
            this.btnMoveWidgetUp.Click += new System.EventHandler(this.btnMoveWidgetUp_Click);
            this.btnMoveWidgetDown.Location = new System.Drawing.Point(98, 180);
            this.btnMoveWidgetDown.Name = "btnMoveWidgetDown";
            this.btnMoveWidgetDown.Size = new System.Drawing.Size(88, 23);
            this.btnMoveWidgetDown.Text = "Move Down";
            this.btnMoveWidgetDown.Click += new System.EventHandler(this.btnMoveWidgetDown_Click);
            this.btnCopy.Location = new System.Drawing.Point(6, 208);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(88, 23);
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            this.btnPaste.Enabled = false;
            this.btnPaste.Location = new System.Drawing.Point(98, 208);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(88, 23);
            this.btnPaste.Text = "Paste";
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            this.cmbWidgetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWidgetType.Location = new System.Drawing.Point(192, 6);
            this.cmbWidgetType.Name = "cmbWidgetType";
            this.cmbWidgetType.Size = new System.Drawing.Size(220, 21);
            this.cmbWidgetType.SelectedIndexChanged += new System.EventHandler(this.cmbWidgetType_SelectedIndexChanged);
            // 
            // pnlWidget: hosts the panel of the selected widget
            // 
            this.pnlWidget.AutoScroll = true;
            this.pnlWidget.Location = new System.Drawing.Point(192, 32);
            this.pnlWidget.Name = "pnlWidget";
            this.pnlWidget.Size = new System.Drawing.Size(520, 560);
            // 
            // eDLTScreenGraphicsPanel1
            // 
            this.eDLTScreenGraphicsPanel1.Location = new System.Drawing.Point(716, 6);
            this.eDLTScreenGraphicsPanel1.Name = "eDLTScreenGraphicsPanel1";
            // 
            // tpStandby
            // 
            this.tpStandby.Name = "tpStandby";
            this.tpStandby.Text = "Standby";
            // 
            // tpDisplay
            // 
            this.tpDisplay.Controls.Add(this.lblBrightness);
            this.tpDisplay.Controls.Add(this.cmbAddEditBackGroundBirghtness);
            this.tpDisplay.Controls.Add(this.comboBox2);
            this.tpDisplay.Name = "tpDisplay";
            this.tpDisplay.Text = "Display";
            this.lblBrightness.Location = new System.Drawing.Point(12, 15);
            this.lblBrightness.Size = new System.Drawing.Size(220, 20);
            this.lblBrightness.Text = "Backlight active brightness group";
            this.cmbAddEditBackGroundBirghtness.Location = new System.Drawing.Point(240, 12);
            this.cmbAddEditBackGroundBirghtness.Name = "cmbAddEditBackGroundBirghtness";
            this.cmbAddEditBackGroundBirghtness.VisibleChanged += new System.EventHandler(this.cmbAddEditBackGroundBirghtness_VisibleChanged);
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new System.Drawing.Point(240, 48);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Visible = false;
            this.comboBox2.SelectedValueChanged += new System.EventHandler(this.comboBox2_SelectedValueChanged);
            // 
            // tpGeneral: restore levels
            // 
            this.tpGeneral.Controls.Add(this.flpWidgetPresetLevels);
            this.tpGeneral.Controls.Add(this.rbRestorePreset);
            this.tpGeneral.Controls.Add(this.rbRestoreLast);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Text = "General";
            this.rbRestoreLast.Checked = true;
            this.rbRestoreLast.Location = new System.Drawing.Point(12, 12);
            this.rbRestoreLast.Name = "rbRestoreLast";
            this.rbRestoreLast.Size = new System.Drawing.Size(300, 20);
            this.rbRestoreLast.Text = "Power restore: last levels";
            this.rbRestorePreset.Location = new System.Drawing.Point(12, 36);
            this.rbRestorePreset.Name = "rbRestorePreset";
            this.rbRestorePreset.Size = new System.Drawing.Size(300, 20);
            this.rbRestorePreset.Text = "Power restore: preset levels";
            this.rbRestorePreset.CheckedChanged += new System.EventHandler(this.rbRestorePreset_CheckedChanged);
            this.flpWidgetPresetLevels.AutoScroll = true;
            this.flpWidgetPresetLevels.Location = new System.Drawing.Point(12, 64);
            this.flpWidgetPresetLevels.Name = "flpWidgetPresetLevels";
            this.flpWidgetPresetLevels.Size = new System.Drawing.Size(520, 500);
            this.flpWidgetPresetLevels.Visible = false;
            // 
            // FrmBaseUnit
            // 
            this.Controls.Add(this.tabControl);
            this.Name = "FrmBaseUnit";
            this.Size = new System.Drawing.Size(960, 640);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmBaseUnit_KeyDown);
            this.HandleDestroyed += new System.EventHandler(this.FrmBaseUnit_HandleDestroyed);
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.tpKeyFunctions.ResumeLayout(false);
            this.tpDisplay.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Timers.Timer RedrawTimer;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpMain;
        private System.Windows.Forms.TabPage tpKeyFunctions;
        private System.Windows.Forms.TabPage tpStandby;
        private System.Windows.Forms.TabPage tpDisplay;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.Label lblPartName;
        internal System.Windows.Forms.TextBox tbPartName;
        internal System.Windows.Forms.RadioButton rbSinglePage;
        internal System.Windows.Forms.RadioButton rbMultiPage;
        internal System.Windows.Forms.DataGridView dataGridView1;
        internal System.Windows.Forms.Button btnMoveWidgetUp;
        internal System.Windows.Forms.Button btnMoveWidgetDown;
        internal System.Windows.Forms.Button btnCopy;
        internal System.Windows.Forms.Button btnPaste;
        private System.Windows.Forms.Button btnPreviousPage;
        private System.Windows.Forms.Button btnNextPage;
        private System.Windows.Forms.Label lblPage;
        internal System.Windows.Forms.ComboBox cmbWidgetType;
        internal System.Windows.Forms.Panel pnlWidget;
        private eDLT.Controls.eDLTScreenGraphicsPanel eDLTScreenGraphicsPanel1;
        private System.Windows.Forms.Label lblBrightness;
        private eDLT.Controls.PPControls.ComboBoxAddEdit cmbAddEditBackGroundBirghtness;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.RadioButton rbRestoreLast;
        internal System.Windows.Forms.RadioButton rbRestorePreset;
        internal System.Windows.Forms.FlowLayoutPanel flpWidgetPresetLevels;
    }
}
