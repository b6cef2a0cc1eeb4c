using System.ComponentModel;
using System.Windows.Forms;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Units.EDLT.Utilities;

namespace eDLT.WidgetPanels
{
    /// <summary>
    /// A widget to display time date data
    /// </summary>
    public class TimeDate2Slice : TimeDateWidget2
    {
        #region Constructor and initialise

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeDate2Slice"/> class.
        /// </summary>
        /// <param name="unit">The <see cref="EDLTUnit"/> this widget is associated with.</param>
        public TimeDate2Slice(EDLTUnit unit) : base(unit)
        {
            // Runs after the base InitializeComponent, so it only moves the inherited controls.
            // The widget type set by the base constructor is replaced here.
            InitializeComponent();
            WidgetType = WidgetTypes.TimeDate2Slice;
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

        /// <summary>
        ///  Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(functionStatusTypesTimeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(timeAndDateData2SliceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(eDLTUnitBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStatusType
            // 
            this.lblStatusType.Location = new System.Drawing.Point(8, 28);
            // 
            // cmbFunctionStatusType
            // 
            this.cmbFunctionStatusType.Location = new System.Drawing.Point(8, 52);
            // 
            // TimeDate2Slice
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "TimeDate2Slice";
            ((System.ComponentModel.ISupportInitialize)(functionStatusTypesTimeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(timeAndDateData2SliceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(eDLTUnitBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Never assigned in this class, so Dispose here adds nothing beyond the base Dispose.
        /// </summary>
        private IContainer components;
    }
}
