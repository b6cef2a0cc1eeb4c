/*
 * Provides a settings widget with a single "Display Type" drop-down whose selection is two-way
 * bound to the DisplayType property of the widget's time and date data. The designer code creates
 * the controls and binding sources. SetUpDataSource then points those bindings at the live
 * constants and widget data. Derived widgets reuse these controls through public fields and set
 * their own widget type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CBusLogicModel.EDLT.WidgetData;
using CBusLogicModel.Units.EDLT;
using eDLT.WidgetPanels.baseWidgePanels;
using CBusLogicModel.Units.EDLT.Utilities;

namespace eDLT.WidgetPanels
{
    /// <summary>
    /// A widget to display time date data
    /// </summary>
    public class TimeDateWidget2 : BaseWidget
    {
        #region Constructor and initialise

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeDateWidget2"/> class.
        /// </summary>
        /// <param name="unit">The <see cref="EDLTUnit"/> this widget is associated with.</param>
        public TimeDateWidget2(EDLTUnit unit) : base(unit)
        {
            InitializeComponent();
            // Derived constructors such as TimeDate2Slice run after this one and overwrite this
            // type with their own.
            WidgetType = WidgetTypes.TimeDate;
        }

        /// <summary>
        /// Builds the same controls and type as the unit constructor, but calls the base class
        /// without a unit.
        /// </summary>
        public TimeDateWidget2()
        {
            InitializeComponent();
            WidgetType = WidgetTypes.TimeDate;

        }
        /// <summary>
        /// Sets up the data source.
        /// </summary>
        public override void SetUpDataSource()
        {
            // Base setup runs first because the lines below read commonConstants and EDLTWidget,
            // which this class never assigns.
            base.SetUpDataSource();
            commonConstantsBindingSource.DataSource = commonConstants;
            // The combo's SelectedValue is bound through this source to DisplayType with
            // OnPropertyChanged, so each new selection is written straight into the widget data.
            timeAndDateData2SliceBindingSource.DataSource = EDLTWidget.WidgetData;
            // This replaces the designer's functionStatusTypesTimeBindingSource as the combo's
            // list. Items still show FormattedDisplay, and their ValueAsInt feeds DisplayType.
            cmbFunctionStatusType.DataSource = commonConstants.TwoSliceTimeDateStatus;
        }

        #endregion

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designed code goes here

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            functionStatusTypesTimeBindingSource = new System.Windows.Forms.BindingSource(components);
            timeAndDateData2SliceBindingSource = new System.Windows.Forms.BindingSource(components);
            lblStatusType = new System.Windows.Forms.Label();
            cmbFunctionStatusType = new System.Windows.Forms.ComboBox();
            dateFormatBindingSource = new System.Windows.Forms.BindingSource(components);
            timeFormatBindingSource = new System.Windows.Forms.BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)(RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(functionStatusTypesTimeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(timeAndDateData2SliceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dateFormatBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(timeFormatBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // RedrawTimer
            // 
            RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new System.Drawing.Point(4, 4);
            this.lblDisplaySettings.TabIndex = 0;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.Location = new System.Drawing.Point(252, 10);
            this.lblFunctionalitySettings.TabIndex = 3;
            this.lblFunctionalitySettings.Visible = false;
            // 
            // functionStatusTypesTimeBindingSource
            // 
            this.functionStatusTypesTimeBindingSource.DataMember = "TwoSliceTimeDateStatus";
            this.functionStatusTypesTimeBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // timeAndDateData2SliceBindingSource
            // 
            this.timeAndDateData2SliceBindingSource.DataSource = typeof(CBusLogicModel.EDLT.WidgetData.TimeAndDateData);
            // 
            // lblStatusType
            // 
            this.lblStatusType.AutoSize = true;
            this.lblStatusType.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusType.Location = new System.Drawing.Point(8, 28);
            this.lblStatusType.Name = "lblStatusType";
            this.lblStatusType.Size = new System.Drawing.Size(68, 13);
            this.lblStatusType.TabIndex = 1;
            this.lblStatusType.Text = "Display Type";
            // 
            // cmbFunctionStatusType
            // 
            this.cmbFunctionStatusType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.timeAndDateData2SliceBindingSource, "DisplayType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbFunctionStatusType.DataSource = this.functionStatusTypesTimeBindingSource;
            this.cmbFunctionStatusType.DisplayMember = "FormattedDisplay";
            this.cmbFunctionStatusType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFunctionStatusType.FormattingEnabled = true;
            this.cmbFunctionStatusType.Location = new System.Drawing.Point(8, 52);
            this.cmbFunctionStatusType.Name = "cmbFunctionStatusType";
            this.cmbFunctionStatusType.Size = new System.Drawing.Size(258, 21);
            this.cmbFunctionStatusType.TabIndex = 2;
            this.cmbFunctionStatusType.ValueMember = "ValueAsInt";
            // 
            // dateFormatBindingSource
            // 
            this.dateFormatBindingSource.DataMember = "DateFormat";
            this.dateFormatBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // timeFormatBindingSource
            // 
            this.timeFormatBindingSource.DataMember = "TimeFormat";
            this.timeFormatBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // TimeDateWidget2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblStatusType);
            this.Controls.Add(this.cmbFunctionStatusType);
            this.Name = "TimeDateWidget2";
            this.Controls.SetChildIndex(this.cmbFunctionStatusType, 0);
            this.Controls.SetChildIndex(this.lblStatusType, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            ((System.ComponentModel.ISupportInitialize)(RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(functionStatusTypesTimeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(timeAndDateData2SliceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dateFormatBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(timeFormatBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private IContainer components;
        /// <summary>
        /// Public so TimeDate2Slice's designer code can reach them.
        /// </summary>
        public BindingSource functionStatusTypesTimeBindingSource;
        public BindingSource timeAndDateData2SliceBindingSource;
        public Label lblStatusType;
        public ComboBox cmbFunctionStatusType;
        private BindingSource dateFormatBindingSource;
        private BindingSource timeFormatBindingSource;

        
    }
}
