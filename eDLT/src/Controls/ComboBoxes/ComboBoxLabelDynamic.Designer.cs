namespace eDLT.Controls.ComboBoxes
{
    partial class ComboBoxLabelDynamic
    {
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
            this.components = new System.ComponentModel.Container();
            this.btnEdit = new System.Windows.Forms.Button();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.comboImageTagDLT1 = new ComboImageTagDLT();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Image = global::eDLT.Properties.Resources.micro10x16_pen_Std;
            this.btnEdit.Location = new System.Drawing.Point(202, 1);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(0);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(23, 22);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.UseVisualStyleBackColor = true;
            // 
            // comboImageTagDLT1
            // 
            this.comboImageTagDLT1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboImageTagDLT1.BindingDataSource = null;
            this.comboImageTagDLT1.FormattingEnabled = true;
            this.comboImageTagDLT1.IndexMember = null;
            this.comboImageTagDLT1.Location = new System.Drawing.Point(1, 1);          
            this.comboImageTagDLT1.Name = "comboImageTagDLT1";
            this.comboImageTagDLT1.Size = new System.Drawing.Size(200, 21);
            this.comboImageTagDLT1.TabIndex = 3;
            this.comboImageTagDLT1.TextEditable = false;
            this.comboImageTagDLT1.TextMember = null;
            // 
            // ComboBoxLabelDynamic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboImageTagDLT1);
            this.Controls.Add(this.btnEdit);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ComboBoxLabelDynamic";
            this.Size = new System.Drawing.Size(227, 23);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.BindingSource bindingSource;
        private ComboImageTagDLT comboImageTagDLT1;
    }
}
