/*
 * Builds a fan-speed variant of the multi-level widget panel. The constructor hands the unit to
 * the base panel, then moves and relabels inherited controls, then sets the widget type. Dispose
 * releases the local container before the base panel's resources.
 */
namespace eDLT
{
    #region Using Directives

    using System.ComponentModel;
    using System.Drawing.Imaging;
    using CBusLogicModel.Units.EDLT;
    using CBusLogicModel.Units.EDLT.Utilities;
    #endregion

    /// <summary>
    /// Reuses the multi-level panel's controls and relabels them for fan speeds; only positions,
    /// sizes and texts are changed here, so the base class must create every control this designer
    /// code touches.
    /// </summary>
    public class FanControlWidget : WidgetPanels.MultiLevelWidget2
    {
        #region Private Declarations

        /// <summary>
        /// Dispose checks this for null, so it may stay unset.
        /// </summary>
        private IContainer components;
        #endregion

        #region Constructor

        public FanControlWidget(EDLTUnit unit):base(unit)
        { 
            InitializeComponent();

            // Set after InitializeComponent so this value overrides whatever the base constructor
            // assigned.
            this.WidgetType = WidgetTypes.FanController;
        }

        #endregion

        #region Dispose

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Always reached, even when disposing is false, so the base panel releases its own
            // resources.
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Edits are wrapped in BeginInit/SuspendLayout and EndInit/ResumeLayout pairs so that
        /// bindings and layout apply once, after every change. The speed radio buttons stack at y
        /// 89, 115 and 138. The redraw timer is switched off.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.multiLevelDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).BeginInit();
            this.pnlLabelType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).BeginInit();
            this.pnlLabelVariant.SuspendLayout();
            this.pnlIcons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlIcons
            // 
            this.pnlIcons.TabIndex = 15;
            // 
            // cmbGroup
            // 
            this.cmbGroup.Location = new System.Drawing.Point(216, 40);
            // 
            // btnEditGroup
            // 
            this.btnEditGroup.Location = new System.Drawing.Point(424, 36);
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Location = new System.Drawing.Point(400, 36);
            // 
            // lblGroup
            // 
            this.lblGroup.Location = new System.Drawing.Point(216, 20);
            // 
            // label4
            // 
            this.label4.Size = new System.Drawing.Size(88, 13);
            this.label4.Text = "Low Status Label";
            // 
            // label5
            // 
            this.label5.Size = new System.Drawing.Size(105, 13);
            this.label5.Text = "Medium Status Label";
            // 
            // label6
            // 
            this.label6.Size = new System.Drawing.Size(90, 13);
            this.label6.Text = "High Status Label";
            // 
            // rb2Speed
            // 
            this.rb2Speed.Location = new System.Drawing.Point(8, 115);
            this.rb2Speed.Size = new System.Drawing.Size(150, 17);
            this.rb2Speed.Text = "2 Speeds (Off, Low, High)";
            // 
            // rb3Speed
            // 
            this.rb3Speed.Location = new System.Drawing.Point(8, 138);
            this.rb3Speed.Size = new System.Drawing.Size(177, 17);
            this.rb3Speed.Text = "3 Speeds (Off, Low, Med, High)";
            // 
            // label3
            // 
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.Text = "Speed Thresholds";
            // 
            // rb1Level
            // 
            this.rb1Level.Location = new System.Drawing.Point(8, 89);
            this.rb1Level.Size = new System.Drawing.Size(119, 17);
            this.rb1Level.Text = "1 Speed (Off, High)";
            // 
            // label2
            // 
            this.label2.Size = new System.Drawing.Size(52, 13);
            this.label2.Text = "Med/High";
            // 
            // lblNumberOfLevels
            // 
            this.lblNumberOfLevels.Size = new System.Drawing.Size(95, 13);
            this.lblNumberOfLevels.Text = "Number of Speeds";
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // FanControlWidget
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "FanControlWidget";
            ((System.ComponentModel.ISupportInitialize)(this.multiLevelDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelTypesBindingSource)).EndInit();
            this.pnlLabelType.ResumeLayout(false);
            this.pnlLabelType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primSecApplicationBindingSource)).EndInit();
            this.pnlLabelVariant.ResumeLayout(false);
            this.pnlLabelVariant.PerformLayout();
            this.pnlIcons.ResumeLayout(false);
            this.pnlIcons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
