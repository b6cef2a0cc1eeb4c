namespace eDLT.Controls
{
    partial class EDLTWidgetIconPanel
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDLTWidgetIconPanel));
            this.ilSmallIcons = new System.Windows.Forms.ImageList(this.components);
            this.lSmallIcons2 = new System.Windows.Forms.ImageList(this.components);
            this.lSmallIcons3 = new System.Windows.Forms.ImageList(this.components);
            this.ilBigIcons = new System.Windows.Forms.ImageList(this.components);
            this.lBigIcons2 = new System.Windows.Forms.ImageList(this.components);
            this.lBigIcons3 = new System.Windows.Forms.ImageList(this.components);
            this.iconSelectionPanel2 = new IconSelectionPanel();
            this.iconSelectionPanel1 = new IconSelectionPanel();
            this.SuspendLayout();
            // 
            // ilSmallIcons
            // 
            this.ilSmallIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilSmallIcons.ImageStream")));
            this.ilSmallIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilSmallIcons.Images.SetKeyName(0, "19.bmp");
            this.ilSmallIcons.Images.SetKeyName(1, "18.bmp");
            this.ilSmallIcons.Images.SetKeyName(2, "16.bmp");
            this.ilSmallIcons.Images.SetKeyName(3, "15.bmp");
            this.ilSmallIcons.Images.SetKeyName(4, "14.bmp");
            this.ilSmallIcons.Images.SetKeyName(5, "13.bmp");
            this.ilSmallIcons.Images.SetKeyName(6, "12.bmp");
            this.ilSmallIcons.Images.SetKeyName(7, "11.bmp");
            this.ilSmallIcons.Images.SetKeyName(8, "10.bmp");
            this.ilSmallIcons.Images.SetKeyName(9, "9.bmp");
            this.ilSmallIcons.Images.SetKeyName(10, "8.bmp");
            this.ilSmallIcons.Images.SetKeyName(11, "20.bmp");
            this.ilSmallIcons.Images.SetKeyName(12, "7.bmp");
            this.ilSmallIcons.Images.SetKeyName(13, "6.bmp");
            this.ilSmallIcons.Images.SetKeyName(14, "5.bmp");
            this.ilSmallIcons.Images.SetKeyName(15, "4.bmp");
            this.ilSmallIcons.Images.SetKeyName(16, "3.bmp");
            this.ilSmallIcons.Images.SetKeyName(17, "2.bmp");
            // 
            // lSmallIcons2
            // 
            this.lSmallIcons2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lSmallIcons2.ImageStream")));
            this.lSmallIcons2.TransparentColor = System.Drawing.Color.Transparent;
            this.lSmallIcons2.Images.SetKeyName(0, "1.bmp");
            this.lSmallIcons2.Images.SetKeyName(1, "35.bmp");
            this.lSmallIcons2.Images.SetKeyName(2, "34.bmp");
            this.lSmallIcons2.Images.SetKeyName(3, "33.bmp");
            this.lSmallIcons2.Images.SetKeyName(4, "32.bmp");
            this.lSmallIcons2.Images.SetKeyName(5, "31.bmp");
            this.lSmallIcons2.Images.SetKeyName(6, "30.bmp");
            this.lSmallIcons2.Images.SetKeyName(7, "29.bmp");
            this.lSmallIcons2.Images.SetKeyName(8, "28.bmp");
            this.lSmallIcons2.Images.SetKeyName(9, "27.bmp");
            this.lSmallIcons2.Images.SetKeyName(10, "26.bmp");
            // 
            // lSmallIcons3
            // 
            this.lSmallIcons3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lSmallIcons3.ImageStream")));
            this.lSmallIcons3.TransparentColor = System.Drawing.Color.Transparent;
            this.lSmallIcons3.Images.SetKeyName(0, "25.bmp");
            this.lSmallIcons3.Images.SetKeyName(1, "24.bmp");
            this.lSmallIcons3.Images.SetKeyName(2, "23.bmp");
            this.lSmallIcons3.Images.SetKeyName(3, "36.bmp");
            this.lSmallIcons3.Images.SetKeyName(4, "22.bmp");
            this.lSmallIcons3.Images.SetKeyName(5, "21.bmp");
            this.lSmallIcons3.Images.SetKeyName(6, "20.bmp");
            // 
            // ilBigIcons
            // 
            this.ilBigIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilBigIcons.ImageStream")));
            this.ilBigIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilBigIcons.Images.SetKeyName(0, "2.bmp");
            this.ilBigIcons.Images.SetKeyName(1, "8.bmp");
            this.ilBigIcons.Images.SetKeyName(2, "11.bmp");
            this.ilBigIcons.Images.SetKeyName(3, "14.bmp");
            this.ilBigIcons.Images.SetKeyName(4, "17.bmp");
            this.ilBigIcons.Images.SetKeyName(5, "20.bmp");
            this.ilBigIcons.Images.SetKeyName(6, "23.bmp");
            this.ilBigIcons.Images.SetKeyName(7, "1.bmp");
            this.ilBigIcons.Images.SetKeyName(8, "5.bmp");
            this.ilBigIcons.Images.SetKeyName(9, "9.bmp");
            this.ilBigIcons.Images.SetKeyName(10, "12.bmp");
            this.ilBigIcons.Images.SetKeyName(11, "15.bmp");
            this.ilBigIcons.Images.SetKeyName(12, "18.bmp");
            this.ilBigIcons.Images.SetKeyName(13, "21.bmp");
            this.ilBigIcons.Images.SetKeyName(14, "24.bmp");
            this.ilBigIcons.Images.SetKeyName(15, "4.bmp");
            this.ilBigIcons.Images.SetKeyName(16, "6.bmp");
            this.ilBigIcons.Images.SetKeyName(17, "10.bmp");
            this.ilBigIcons.Images.SetKeyName(18, "13.bmp");
            this.ilBigIcons.Images.SetKeyName(19, "16.bmp");
            this.ilBigIcons.Images.SetKeyName(20, "19.bmp");
            this.ilBigIcons.Images.SetKeyName(21, "22.bmp");
            this.ilBigIcons.Images.SetKeyName(22, "25.bmp");
            this.ilBigIcons.Images.SetKeyName(23, "7.bmp");
            this.ilBigIcons.Images.SetKeyName(24, "3.bmp");
            // 
            // lBigIcons2
            // 
            this.lBigIcons2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lBigIcons2.ImageStream")));
            this.lBigIcons2.TransparentColor = System.Drawing.Color.Transparent;
            this.lBigIcons2.Images.SetKeyName(0, "26.bmp");
            this.lBigIcons2.Images.SetKeyName(1, "27.bmp");
            this.lBigIcons2.Images.SetKeyName(2, "28.bmp");
            this.lBigIcons2.Images.SetKeyName(3, "29.bmp");
            this.lBigIcons2.Images.SetKeyName(4, "30.bmp");
            this.lBigIcons2.Images.SetKeyName(5, "31.bmp");
            this.lBigIcons2.Images.SetKeyName(6, "blank.bmp");
            this.lBigIcons2.Images.SetKeyName(7, "blank.bmp");
            this.lBigIcons2.Images.SetKeyName(8, "blank.bmp");
            this.lBigIcons2.Images.SetKeyName(9, "blank.bmp");
            this.lBigIcons2.Images.SetKeyName(10, "32.bmp");
            this.lBigIcons2.Images.SetKeyName(11, "33.bmp");
            this.lBigIcons2.Images.SetKeyName(12, "34.bmp");
            this.lBigIcons2.Images.SetKeyName(13, "35.bmp");
            this.lBigIcons2.Images.SetKeyName(14, "36.bmp");
            this.lBigIcons2.Images.SetKeyName(15, "37.bmp");
            // 
            // lBigIcons3
            // 
            this.lBigIcons3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lBigIcons3.ImageStream")));
            this.lBigIcons3.TransparentColor = System.Drawing.Color.Transparent;
            this.lBigIcons3.Images.SetKeyName(0, "43.bmp");
            this.lBigIcons3.Images.SetKeyName(1, "42.bmp");
            this.lBigIcons3.Images.SetKeyName(2, "41.bmp");
            this.lBigIcons3.Images.SetKeyName(3, "40.bmp");
            this.lBigIcons3.Images.SetKeyName(4, "39.bmp");
            this.lBigIcons3.Images.SetKeyName(5, "38.bmp");
            // 
            // iconSelectionPanel2
            // 
            this.iconSelectionPanel2.Image1Index = 0;
            this.iconSelectionPanel2.Image1Text = "Left";
            this.iconSelectionPanel2.Image2Index = 0;
            this.iconSelectionPanel2.Image2Text = "Right";
            this.iconSelectionPanel2.ImageList1 = this.ilSmallIcons;
            this.iconSelectionPanel2.ImageList2 = this.lSmallIcons2;
            this.iconSelectionPanel2.ImageList3 = this.lSmallIcons3;
            this.iconSelectionPanel2.Location = new System.Drawing.Point(0, 59);
            this.iconSelectionPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.iconSelectionPanel2.Name = "iconSelectionPanel2";
            this.iconSelectionPanel2.Size = new System.Drawing.Size(145, 51);
            this.iconSelectionPanel2.StartImageIndex2 = 128;
            this.iconSelectionPanel2.StartImageIndex3 = 249;
            this.iconSelectionPanel2.TabIndex = 1;
            this.iconSelectionPanel2.TitleMain = "Key Indicator Icons";
            // 
            // iconSelectionPanel1
            // 
            this.iconSelectionPanel1.Image1Index = 0;
            this.iconSelectionPanel1.Image1Text = "On";
            this.iconSelectionPanel1.Image2Index = 0;
            this.iconSelectionPanel1.Image2Text = "Off";
            this.iconSelectionPanel1.ImageList1 = this.ilBigIcons;
            this.iconSelectionPanel1.ImageList2 = this.lBigIcons2;
            this.iconSelectionPanel1.ImageList3 = this.lBigIcons3;
            this.iconSelectionPanel1.Location = new System.Drawing.Point(0, 0);
            this.iconSelectionPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.iconSelectionPanel1.Name = "iconSelectionPanel1";
            this.iconSelectionPanel1.Size = new System.Drawing.Size(145, 51);
            this.iconSelectionPanel1.StartImageIndex2 = 128;
            this.iconSelectionPanel1.StartImageIndex3 = 249;
            this.iconSelectionPanel1.TabIndex = 0;
            this.iconSelectionPanel1.TitleMain = "State Icon";
            // 
            // EDLTWidgetIconPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.iconSelectionPanel2);
            this.Controls.Add(this.iconSelectionPanel1);
            this.Name = "EDLTWidgetIconPanel";
            this.Size = new System.Drawing.Size(145, 110);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ImageList ilSmallIcons;
        private System.Windows.Forms.ImageList lSmallIcons2;
        private System.Windows.Forms.ImageList lSmallIcons3;
        private System.Windows.Forms.ImageList ilBigIcons;
        private System.Windows.Forms.ImageList lBigIcons2;
        private System.Windows.Forms.ImageList lBigIcons3;
        private IconSelectionPanel iconSelectionPanel1;
        private IconSelectionPanel iconSelectionPanel2;
    }
}
