/*
 * Provides the settings panel for an HVAC temperature display widget. Its controls bind to the
 * widget's HVACTempDisplayData through one central binding source, which the group, units, zone,
 * precision and icon controls all read from. SetUpDataSource must run whenever the edited widget
 * changes: it detaches the display text and group bindings, lets the base rebind, then points the
 * source at the new data and reattaches them. The icon panel follows the unit's UseBigIcon flag
 * but is kept hidden for low widget numbers. The add and edit buttons send group requests to the
 * unit's network.
 */
using CBusLogicModel.CBusObjects;
using CBusLogicModel.EDLT;
using CBusLogicModel.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT;
using eDLT.WidgetPanels.baseWidgePanels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CBusLogicModel.Units.EDLT.Utilities;

namespace eDLT.WidgetPanels
{
    /// <summary>
    /// Relies on BaseWidget for _unit, EDLTWidget and the shared constant and unit binding sources
    /// that InitializeComponent chains from.
    /// </summary>
    public class HVACTempWidget : BaseWidget
    {

        private IContainer components;
        private NumericUpDown nudDecimalPlaces;
        private Label lblComGroup;
        private Label lblZone;
        private Label lblDecimalPlaces;
        private ComboBox cmbDisplayUnits;
        private Label lblDisplayUnits;
        private Label lblDisplayText;
        private Label lblIcon;
        public Controls.SharpImageSelector btnIcon;
        /// <summary>
        /// Typed as HVACTempDisplayData at design time and repointed at the live widget data in
        /// SetUpDataSource. zoneGroupsBindingSource reads its ZoneGroups list through this source,
        /// so the group list follows it.
        /// </summary>
        private BindingSource hVACTempDisplayDataBindingSource;
        private BindingSource temperatureUnitsBindingSource;
        private ComboBox cmbComGroup;
        private BindingSource zoneGroupsBindingSource;
        public Button btnEditGroup;
        public Button btnAddGroup;
        public Controls.ComboImageTagDLT cmbDisplayText;
        private ComboBox cmbZone;
        private BindingSource hVACZoneBindingSource;
        private Panel pnlIcon;
        private BindingSource staticTextSuggestBindingSource;

        public HVACTempWidget(EDLTUnit unit)
            : base(unit)
        {
            InitializeComponent();
            WidgetType = WidgetTypes.HVACTempDisplay;
            pnlIcon.Visible = true;
            // Clearing first matters because adding a second binding for the same property throws.
            pnlIcon.DataBindings.Clear();
            // DataSourceUpdateMode.Never: the panel only reflects UseBigIcon and hiding it never
            // writes back to the unit.
            pnlIcon.DataBindings.Add(new Binding("Visible", _unit, "UseBigIcon", true, DataSourceUpdateMode.Never));
            pnlIcon.VisibleChanged += new EventHandler(pnlIcon_VisibleChanged);
        }

        private void pnlIcon_VisibleChanged(object sender, EventArgs e)
        {
            // The icon panel is never shown for widget numbers up to 5, so any binding that turns
            // it visible is reverted here. SetUpDataSource hides it below 5, so number 5 itself is
            // shown then and hidden by this handler.
            if (EDLTWidget != null && EDLTWidget._widgetNumber <= 5)
            {
                if (pnlIcon.Visible)
                    pnlIcon.Visible = false;
            }
        }

        public override void SetUpDataSource()
        {
            // The display text combo and the group binding are detached before the base rebinds,
            // so neither acts on the previous widget's data during the switch.
            cmbDisplayText.BindingDataSource = null;
            cmbComGroup.DataBindings.Clear();

            base.SetUpDataSource();

            //couldn't seem to find the concrete type without doing this
            hVACTempDisplayDataBindingSource.DataSource = EDLTWidget.WidgetData;
            // Passing false refreshes the bound controls' values without re-reading property
            // metadata.
            hVACTempDisplayDataBindingSource.ResetBindings(false);

            HVACTempDisplayData concreteData = EDLTWidget.WidgetData as HVACTempDisplayData;
            if (concreteData != null)
            {
                cmbDisplayText.BindingDataSource = concreteData;
                // The group binding is re-added only when the data is HVACTempDisplayData; for any
                // other type the combo stays unbound.
                cmbComGroup.DataBindings.Add("SelectedValue", hVACTempDisplayDataBindingSource, "ZoneGroup", true);
            }

            if (EDLTWidget != null)
            {
                if (EDLTWidget._widgetNumber < 5)
                {
                    pnlIcon.Visible = false;
                }
                else
                {
                    // Re-reads UseBigIcon for widgets numbered 5 and up, since the icon panel may
                    // have been forced hidden while showing a lower-numbered widget.
                    pnlIcon.DataBindings["Visible"].ReadValue();
                }
            }
        }

      

        /// <summary>
        /// Wired to btnAddGroup in InitializeComponent.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            //Add Group
            AddGroup();
        }

        /// <summary>
        /// Wired to btnEditGroup in InitializeComponent.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Edit button
            EditGroup();
        }

        /// <summary>
        /// Asks the network for a new zone-variable group and, if the returned address is already
        /// in the list, selects it and pushes it into ZoneGroup.
        /// </summary>
        private void AddGroup()
        {
            //172 is CONFIG_GROUP_TYPE_VAR_ZONE
            string sAddr = this._unit.Network.AddGroupRequest(172.ToString(), "");
            // A null reply leaves the selection unchanged, and so does an address that is not in
            // the combo's list.
            if (sAddr != null)
            {

                // Tracks each item's position because foreach gives no index. Every item must be a
                // CBusGroup, or the loop's cast throws.
                int i = 0;

                foreach (CBusGroup g in cmbComGroup.Items)
                {
                    if (string.Equals(g.Value, sAddr))
                    {
                        cmbComGroup.SelectedIndex = i;

                        BindingSource bs = cmbComGroup.DataSource as BindingSource;
                        // Moves the list position along with the selection so the combo and its
                        // binding source stay on the same item.
                        bs.CurrencyManager.Position = i;

                        if (cmbComGroup.DataBindings["SelectedValue"] != null)
                        {
                            // The group binding has no OnPropertyChanged mode, so the new value is
                            // written explicitly.
                            cmbComGroup.DataBindings["SelectedValue"].WriteValue();
                        }

                        break;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Asks the network to edit the group stored in ZoneGroup, using the same group type as
        /// AddGroup. Does nothing when the widget data is another type.
        /// </summary>
        private void EditGroup()
        {
            HVACTempDisplayData concreteData = EDLTWidget.WidgetData as HVACTempDisplayData;
            if (concreteData != null)
            {
                // Throws if ZoneGroup is null.
                this._unit.Network.EditGroupRequest(172.ToString(), concreteData.ZoneGroup.ToString());
            }
        }

        private void cmbComGroup_SelectionChangeCommitted(object sender, EventArgs e)
        {
            BindingSource bs = cmbComGroup.DataSource as BindingSource;
            if (bs != null)
            {
                // Selecting from code does not move the binding source, so the position is synced
                // before writing.
                bs.CurrencyManager.Position = cmbComGroup.SelectedIndex;
            }

            // Without this, a committed selection would only reach ZoneGroup when the combo is
            // validated.
            cmbComGroup.DataBindings["SelectedValue"].WriteValue();
        }

        /// <summary>
        /// The components container owns the binding sources created in InitializeComponent, so
        /// disposing it releases them before the base cleanup.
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
        /// Builds the layout and bindings. Most controls write back on property change. Precision
        /// is capped at 2 decimal places, with the default minimum of 0. The edit button's Enabled
        /// only reads IsGroupEditable. BeginInit and EndInit bracket the setup, so binding sources
        /// finish initialising after all their members are set. Each SetChildIndex call moves a
        /// control to the front, so pnlIcon, which is set last, sits on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.hVACTempDisplayDataBindingSource = new BindingSource(this.components);
            this.nudDecimalPlaces = new NumericUpDown();
            this.lblComGroup = new Label();
            this.lblZone = new Label();
            this.lblDecimalPlaces = new Label();
            this.cmbDisplayUnits = new ComboBox();
            this.temperatureUnitsBindingSource = new BindingSource(this.components);
            this.lblDisplayUnits = new Label();
            this.lblDisplayText = new Label();
            this.lblIcon = new Label();
            this.btnIcon = new eDLT.Controls.SharpImageSelector();
            this.cmbComGroup = new ComboBox();
            this.zoneGroupsBindingSource = new BindingSource(this.components);
            this.btnEditGroup = new Button();
            this.btnAddGroup = new Button();
            this.cmbDisplayText = new eDLT.Controls.ComboImageTagDLT();
            this.staticTextSuggestBindingSource = new BindingSource(this.components);
            this.cmbZone = new ComboBox();
            this.hVACZoneBindingSource = new BindingSource(this.components);
            this.pnlIcon = new Panel();
            ((ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((ISupportInitialize)(this.hVACTempDisplayDataBindingSource)).BeginInit();
            ((ISupportInitialize)(this.nudDecimalPlaces)).BeginInit();
            ((ISupportInitialize)(this.temperatureUnitsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.zoneGroupsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.staticTextSuggestBindingSource)).BeginInit();
            ((ISupportInitialize)(this.hVACZoneBindingSource)).BeginInit();
            this.pnlIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new Point(2, 128);
            this.lblDisplaySettings.TabIndex = 7;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.TabIndex = 0;
            // 
            // hVACTempDisplayDataBindingSource
            // 
            this.hVACTempDisplayDataBindingSource.DataSource = typeof(HVACTempDisplayData);
            // 
            // nudDecimalPlaces
            // 
            this.nudDecimalPlaces.DataBindings.Add(new Binding("Value", this.hVACTempDisplayDataBindingSource, "Precision", true, DataSourceUpdateMode.OnPropertyChanged));
            this.nudDecimalPlaces.Location = new Point(232, 172);
            this.nudDecimalPlaces.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudDecimalPlaces.Name = "nudDecimalPlaces";
            this.nudDecimalPlaces.Size = new Size(47, 20);
            this.nudDecimalPlaces.TabIndex = 11;
            this.nudDecimalPlaces.TextAlign = HorizontalAlignment.Right;
            // 
            // lblComGroup
            // 
            this.lblComGroup.AutoSize = true;
            this.lblComGroup.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblComGroup.Location = new Point(8, 24);
            this.lblComGroup.Name = "lblComGroup";
            this.lblComGroup.Size = new Size(111, 13);
            this.lblComGroup.TabIndex = 1;
            this.lblComGroup.Text = "Communication Group";
            // 
            // lblZone
            // 
            this.lblZone.AutoSize = true;
            this.lblZone.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblZone.Location = new Point(276, 24);
            this.lblZone.Name = "lblZone";
            this.lblZone.Size = new Size(31, 13);
            this.lblZone.TabIndex = 5;
            this.lblZone.Text = "Zone";
            // 
            // lblDecimalPlaces
            // 
            this.lblDecimalPlaces.AutoSize = true;
            this.lblDecimalPlaces.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDecimalPlaces.Location = new Point(232, 148);
            this.lblDecimalPlaces.Name = "lblDecimalPlaces";
            this.lblDecimalPlaces.Size = new Size(76, 13);
            this.lblDecimalPlaces.TabIndex = 10;
            this.lblDecimalPlaces.Text = "Decimal Places";
            // 
            // cmbDisplayUnits
            // 
            this.cmbDisplayUnits.DataBindings.Add(new Binding("SelectedValue", this.hVACTempDisplayDataBindingSource, "DisplayUnits", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cmbDisplayUnits.DataSource = this.temperatureUnitsBindingSource;
            this.cmbDisplayUnits.DisplayMember = "FormattedDisplay";
            this.cmbDisplayUnits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDisplayUnits.FormattingEnabled = true;
            this.cmbDisplayUnits.Location = new Point(8, 172);
            this.cmbDisplayUnits.Name = "cmbDisplayUnits";
            this.cmbDisplayUnits.Size = new Size(197, 21);
            this.cmbDisplayUnits.TabIndex = 9;
            this.cmbDisplayUnits.ValueMember = "ValueAsInt";
            // 
            // temperatureUnitsBindingSource
            // 
            this.temperatureUnitsBindingSource.DataMember = "TemperatureUnits";
            this.temperatureUnitsBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // lblDisplayUnits
            // 
            this.lblDisplayUnits.AutoSize = true;
            this.lblDisplayUnits.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayUnits.Location = new Point(8, 148);
            this.lblDisplayUnits.Name = "lblDisplayUnits";
            this.lblDisplayUnits.Size = new Size(68, 13);
            this.lblDisplayUnits.TabIndex = 8;
            this.lblDisplayUnits.Text = "Display Units";
            // 
            // lblDisplayText
            // 
            this.lblDisplayText.AutoSize = true;
            this.lblDisplayText.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayText.Location = new Point(8, 204);
            this.lblDisplayText.Name = "lblDisplayText";
            this.lblDisplayText.Size = new Size(66, 13);
            this.lblDisplayText.TabIndex = 13;
            this.lblDisplayText.Text = "Display Text";
            // 
            // lblIcon
            // 
            this.lblIcon.AutoSize = true;
            this.lblIcon.Font = new Font("Tahoma", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblIcon.Location = new Point(4, 4);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new Size(28, 13);
            this.lblIcon.TabIndex = 0;
            this.lblIcon.Text = "Icon";
            // 
            // btnIcon
            // 
            this.btnIcon.DataBindings.Add(new Binding("Index", this.hVACTempDisplayDataBindingSource, "BigIconIndex", true, DataSourceUpdateMode.OnPropertyChanged));
            this.btnIcon.images = null;
            this.btnIcon.images2 = null;
            this.btnIcon.images3 = null;
            this.btnIcon.Index = 0;
            this.btnIcon.Location = new Point(4, 28);
            this.btnIcon.Name = "btnIcon";
            this.btnIcon.Size = new Size(34, 33);
            this.btnIcon.startIndex = 1;
            this.btnIcon.startIndex2 = 128;
            this.btnIcon.startIndex3 = 249;
            this.btnIcon.TabIndex = 1;
            // 
            // cmbComGroup
            // 
            this.cmbComGroup.DataBindings.Add(new Binding("SelectedValue", this.hVACTempDisplayDataBindingSource, "ZoneGroup", true));
            this.cmbComGroup.DataSource = this.zoneGroupsBindingSource;
            this.cmbComGroup.DisplayMember = "FormattedDisplay";
            this.cmbComGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbComGroup.FormattingEnabled = true;
            this.cmbComGroup.Location = new Point(8, 44);
            this.cmbComGroup.Name = "cmbComGroup";
            this.cmbComGroup.Size = new Size(197, 21);
            this.cmbComGroup.TabIndex = 2;
            this.cmbComGroup.ValueMember = "AddressAsInt";
            this.cmbComGroup.SelectionChangeCommitted += new EventHandler(this.cmbComGroup_SelectionChangeCommitted);
            // 
            // zoneGroupsBindingSource
            // 
            this.zoneGroupsBindingSource.DataMember = "ZoneGroups";
            this.zoneGroupsBindingSource.DataSource = this.hVACTempDisplayDataBindingSource;
            // 
            // btnEditGroup
            // 
            this.btnEditGroup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEditGroup.DataBindings.Add(new Binding("Enabled", this.hVACTempDisplayDataBindingSource, "IsGroupEditable", true, DataSourceUpdateMode.Never));
            this.btnEditGroup.Image = eDLT.Properties.Resources.micro10x16_pen_Std;
            this.btnEditGroup.Location = new Point(232, 43);
            this.btnEditGroup.Margin = new Padding(0);
            this.btnEditGroup.Name = "btnEditGroup";
            this.btnEditGroup.Size = new Size(23, 23);
            this.btnEditGroup.TabIndex = 4;
            this.btnEditGroup.UseVisualStyleBackColor = true;
            this.btnEditGroup.Click += new EventHandler(this.button1_Click);
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddGroup.Image = eDLT.Properties.Resources.micro10x16_cross_Std;
            this.btnAddGroup.Location = new Point(208, 43);
            this.btnAddGroup.Margin = new Padding(0);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new Size(23, 23);
            this.btnAddGroup.TabIndex = 3;
            this.btnAddGroup.UseVisualStyleBackColor = true;
            this.btnAddGroup.Click += new EventHandler(this.button2_Click);
            // 
            // cmbDisplayText
            // 
            this.cmbDisplayText.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.cmbDisplayText.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cmbDisplayText.BindingDataSource = null;
            this.cmbDisplayText.DataSource = this.staticTextSuggestBindingSource;
            this.cmbDisplayText.DisplayMember = "FormattedDisplay";
            this.cmbDisplayText.DrawingString = "";
            this.cmbDisplayText.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbDisplayText.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDisplayText.FormattingEnabled = true;
            this.cmbDisplayText.IndexMember = "FunctionStatusText";
            this.cmbDisplayText.Location = new Point(8, 224);
            this.cmbDisplayText.Margin = new Padding(0);
            this.cmbDisplayText.MaxLength = 64;
            this.cmbDisplayText.Name = "cmbDisplayText";
            this.cmbDisplayText.Size = new Size(197, 21);
            this.cmbDisplayText.TabIndex = 14;
            this.cmbDisplayText.TextEditable = true;
            this.cmbDisplayText.TextMember = "LabelValueText";
            this.cmbDisplayText.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource
            // 
            this.staticTextSuggestBindingSource.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // cmbZone
            // 
            this.cmbZone.DataBindings.Add(new Binding("SelectedValue", this.hVACTempDisplayDataBindingSource, "Zone", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cmbZone.DataSource = this.hVACZoneBindingSource;
            this.cmbZone.DisplayMember = "FormattedDisplay";
            this.cmbZone.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbZone.FormattingEnabled = true;
            this.cmbZone.Location = new Point(276, 44);
            this.cmbZone.Name = "cmbZone";
            this.cmbZone.Size = new Size(100, 21);
            this.cmbZone.TabIndex = 6;
            this.cmbZone.ValueMember = "ValueAsInt";
            // 
            // hVACZoneBindingSource
            // 
            this.hVACZoneBindingSource.DataMember = "HVACZone";
            this.hVACZoneBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // pnlIcon
            // 
            this.pnlIcon.Controls.Add(this.btnIcon);
            this.pnlIcon.Controls.Add(this.lblIcon);
            this.pnlIcon.Location = new Point(344, 144);
            this.pnlIcon.Name = "pnlIcon";
            this.pnlIcon.Size = new Size(64, 65);
            this.pnlIcon.TabIndex = 12;
            // 
            // HVACTempWidget
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.pnlIcon);
            this.Controls.Add(this.cmbZone);
            this.Controls.Add(this.cmbDisplayText);
            this.Controls.Add(this.btnEditGroup);
            this.Controls.Add(this.btnAddGroup);
            this.Controls.Add(this.lblDisplayText);
            this.Controls.Add(this.cmbComGroup);
            this.Controls.Add(this.lblDisplayUnits);
            this.Controls.Add(this.cmbDisplayUnits);
            this.Controls.Add(this.lblComGroup);
            this.Controls.Add(this.lblDecimalPlaces);
            this.Controls.Add(this.lblZone);
            this.Controls.Add(this.nudDecimalPlaces);
            this.Name = "HVACTempWidget";
            this.Controls.SetChildIndex(this.nudDecimalPlaces, 0);
            this.Controls.SetChildIndex(this.lblZone, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblDecimalPlaces, 0);
            this.Controls.SetChildIndex(this.lblComGroup, 0);
            this.Controls.SetChildIndex(this.cmbDisplayUnits, 0);
            this.Controls.SetChildIndex(this.lblDisplayUnits, 0);
            this.Controls.SetChildIndex(this.cmbComGroup, 0);
            this.Controls.SetChildIndex(this.lblDisplayText, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.btnAddGroup, 0);
            this.Controls.SetChildIndex(this.btnEditGroup, 0);
            this.Controls.SetChildIndex(this.cmbDisplayText, 0);
            this.Controls.SetChildIndex(this.cmbZone, 0);
            this.Controls.SetChildIndex(this.pnlIcon, 0);
            ((ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((ISupportInitialize)(this.hVACTempDisplayDataBindingSource)).EndInit();
            ((ISupportInitialize)(this.nudDecimalPlaces)).EndInit();
            ((ISupportInitialize)(this.temperatureUnitsBindingSource)).EndInit();
            ((ISupportInitialize)(this.zoneGroupsBindingSource)).EndInit();
            ((ISupportInitialize)(this.staticTextSuggestBindingSource)).EndInit();
            ((ISupportInitialize)(this.hVACZoneBindingSource)).EndInit();
            this.pnlIcon.ResumeLayout(false);
            this.pnlIcon.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
