namespace eDLT.Controls.PPControls
{
  public partial class ComboBoxAddEdit
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button btnAdd;
    private System.Windows.Forms.Button btnEdit;
    private System.Windows.Forms.BindingSource bindingSource;
    public System.Windows.Forms.ComboBox comboBox;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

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
      this.comboBox = new System.Windows.Forms.ComboBox();
      this.btnAdd = new System.Windows.Forms.Button();
      this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      ((System.ComponentModel.ISupportInitialize)this.bindingSource).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnEdit
      // 
      this.btnEdit.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btnEdit.Image = eDLT.Properties.Resources.micro10x16_pen_Std;
      this.btnEdit.Location = new System.Drawing.Point(188, 0);
      this.btnEdit.Margin = new System.Windows.Forms.Padding(0);
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.Size = new System.Drawing.Size(22, 23);
      this.btnEdit.TabIndex = 2;
      this.btnEdit.UseVisualStyleBackColor = true;
      this.btnEdit.Click += new System.EventHandler(this.BtnEditClick);
      // 
      // comboBox
      // 
      this.comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox.FormattingEnabled = true;
      this.comboBox.Location = new System.Drawing.Point(0, 0);
      this.comboBox.Margin = new System.Windows.Forms.Padding(0);
      this.comboBox.Name = "comboBox";
      this.comboBox.Size = new System.Drawing.Size(165, 21);
      this.comboBox.TabIndex = 0;
      this.comboBox.SelectionChangeCommitted += new System.EventHandler(this.comboBox_SelectionChangeCommitted);
      // 
      // btnAdd
      // 
      this.btnAdd.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btnAdd.Image = eDLT.Properties.Resources.micro10x16_cross_Std;
      this.btnAdd.Location = new System.Drawing.Point(166, 0);
      this.btnAdd.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(22, 23);
      this.btnAdd.TabIndex = 1;
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler(this.BtnAddClick);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(this.comboBox, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.btnEdit, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.btnAdd, 1, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(210, 23);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // ComboBoxAddEdit
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "ComboBoxAddEdit";
      this.Size = new System.Drawing.Size(210, 23);
      this.Load += new System.EventHandler(this.ComboBoxAddEditLoad);
      ((System.ComponentModel.ISupportInitialize)this.bindingSource).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
