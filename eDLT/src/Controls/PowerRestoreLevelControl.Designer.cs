namespace eDLT.Controls
{
  public partial class PowerRestoreLevelControl
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label lblGroup;
    private LevelControl lcLevel;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.lblGroup = new System.Windows.Forms.Label();
      this.lcLevel = new LevelControl();
      this.SuspendLayout();
      // 
      // lblGroup
      // 
      this.lblGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.lblGroup.AutoEllipsis = true;
      this.lblGroup.Location = new System.Drawing.Point(2, 2);
      this.lblGroup.Name = "lblGroup";
      this.lblGroup.Size = new System.Drawing.Size(228, 20);
      this.lblGroup.TabIndex = 0;
      this.lblGroup.Text = "lblGroup";
      this.lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lcLevel
      // 
      this.lcLevel.AutoSize = true;
      this.lcLevel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.lcLevel.Dock = System.Windows.Forms.DockStyle.Right;
      this.lcLevel.Group = null;
      this.lcLevel.Location = new System.Drawing.Point(236, 0);
      this.lcLevel.Name = "lcLevel";
      this.lcLevel.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
      this.lcLevel.Size = new System.Drawing.Size(239, 24);
      this.lcLevel.TabIndex = 4;
      // 
      // PowerRestoreLevelControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this.lcLevel);
      this.Controls.Add(this.lblGroup);
      this.Name = "PowerRestoreLevelControl";
      this.Size = new System.Drawing.Size(475, 24);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
