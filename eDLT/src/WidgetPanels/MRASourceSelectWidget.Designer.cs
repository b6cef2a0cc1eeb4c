namespace eDLT.WidgetPanels {
    partial class MRASourceSelectWidget {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.mRASourceSelectDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblLabelText = new System.Windows.Forms.Label();
            this.lblIcon = new System.Windows.Forms.Label();
            this.btnIcon = new eDLT.Controls.SharpImageSelector();
            this.lblStatusText = new System.Windows.Forms.Label();
            this.cmbKeyFunction = new System.Windows.Forms.ComboBox();
            this.mRASourceSelectVariantBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblKeyFunction = new System.Windows.Forms.Label();
            this.cbSource1 = new System.Windows.Forms.ComboBox();
            this.mRAAbsoluteSourceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblSource1 = new System.Windows.Forms.Label();
            this.cbSource2 = new System.Windows.Forms.ComboBox();
            this.mRAAbsoluteSourceBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.lblSource2 = new System.Windows.Forms.Label();
            this.cmbLabelText = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.cmbStatusText = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlIcon = new System.Windows.Forms.Panel();
            this.pnlSource1 = new System.Windows.Forms.Panel();
            this.pnlSource2 = new System.Windows.Forms.Panel();
            this.pnlStatusText = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRASourceSelectDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRASourceSelectVariantBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAAbsoluteSourceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAAbsoluteSourceBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).BeginInit();
            this.pnlIcon.SuspendLayout();
            this.pnlSource1.SuspendLayout();
            this.pnlSource2.SuspendLayout();
            this.pnlStatusText.SuspendLayout();
            this.SuspendLayout();
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new System.Drawing.Point(4, 144);
            this.lblDisplaySettings.TabIndex = 5;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.TabIndex = 0;
            // 
            // mRASourceSelectDataBindingSource
            // 
            this.mRASourceSelectDataBindingSource.DataSource = typeof(CBusLogicModel.EDLT.WidgetData.MRA.MRASourceSelectData);
            // 
            // lblLabelText
            // 
            this.lblLabelText.AutoSize = true;
            this.lblLabelText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabelText.Location = new System.Drawing.Point(8, 164);
            this.lblLabelText.Name = "lblLabelText";
            this.lblLabelText.Size = new System.Drawing.Size(57, 13);
            this.lblLabelText.TabIndex = 6;
            this.lblLabelText.Text = "Label Text";
            // 
            // lblIcon
            // 
            this.lblIcon.AutoSize = true;
            this.lblIcon.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIcon.Location = new System.Drawing.Point(4, 4);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(28, 13);
            this.lblIcon.TabIndex = 0;
            this.lblIcon.Text = "Icon";
            // 
            // btnIcon
            // 
            this.btnIcon.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.mRASourceSelectDataBindingSource, "BigIconOnIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btnIcon.images = null;
            this.btnIcon.images2 = null;
            this.btnIcon.images3 = null;
            this.btnIcon.Index = 0;
            this.btnIcon.Location = new System.Drawing.Point(4, 24);
            this.btnIcon.Name = "btnIcon";
            this.btnIcon.Size = new System.Drawing.Size(34, 33);
            this.btnIcon.startIndex = 1;
            this.btnIcon.startIndex2 = 128;
            this.btnIcon.startIndex3 = 249;
            this.btnIcon.TabIndex = 1;
            // 
            // lblStatusText
            // 
            this.lblStatusText.AutoSize = true;
            this.lblStatusText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusText.Location = new System.Drawing.Point(4, 4);
            this.lblStatusText.Name = "lblStatusText";
            this.lblStatusText.Size = new System.Drawing.Size(63, 13);
            this.lblStatusText.TabIndex = 8;
            this.lblStatusText.Text = "Status Text";
            // 
            // cmbKeyFunction
            // 
            this.cmbKeyFunction.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.mRASourceSelectDataBindingSource, "FunctionVariant", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbKeyFunction.DataSource = this.mRASourceSelectVariantBindingSource;
            this.cmbKeyFunction.DisplayMember = "FormattedDisplay";
            this.cmbKeyFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKeyFunction.FormattingEnabled = true;
            this.cmbKeyFunction.Location = new System.Drawing.Point(8, 44);
            this.cmbKeyFunction.Name = "cmbKeyFunction";
            this.cmbKeyFunction.Size = new System.Drawing.Size(221, 21);
            this.cmbKeyFunction.TabIndex = 2;
            this.cmbKeyFunction.ValueMember = "ValueAsInt";
            // 
            // mRASourceSelectVariantBindingSource
            // 
            this.mRASourceSelectVariantBindingSource.DataMember = "MRASourceSelectVariant";
            this.mRASourceSelectVariantBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // lblKeyFunction
            // 
            this.lblKeyFunction.AutoSize = true;
            this.lblKeyFunction.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKeyFunction.Location = new System.Drawing.Point(8, 24);
            this.lblKeyFunction.Name = "lblKeyFunction";
            this.lblKeyFunction.Size = new System.Drawing.Size(69, 13);
            this.lblKeyFunction.TabIndex = 1;
            this.lblKeyFunction.Text = "Key Function";
            // 
            // cbSource1
            // 
            this.cbSource1.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.mRASourceSelectDataBindingSource, "AbsoluteSource1", true));
            this.cbSource1.DataSource = this.mRAAbsoluteSourceBindingSource;
            this.cbSource1.DisplayMember = "FormattedDisplay";
            this.cbSource1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSource1.FormattingEnabled = true;
            this.cbSource1.Location = new System.Drawing.Point(4, 24);
            this.cbSource1.Name = "cbSource1";
            this.cbSource1.Size = new System.Drawing.Size(136, 21);
            this.cbSource1.TabIndex = 1;
            this.cbSource1.ValueMember = "ValueAsInt";
            // 
            // mRAAbsoluteSourceBindingSource
            // 
            this.mRAAbsoluteSourceBindingSource.DataMember = "MRAAbsoluteSource";
            this.mRAAbsoluteSourceBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // lblSource1
            // 
            this.lblSource1.AutoSize = true;
            this.lblSource1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSource1.Location = new System.Drawing.Point(4, 4);
            this.lblSource1.Name = "lblSource1";
            this.lblSource1.Size = new System.Drawing.Size(49, 13);
            this.lblSource1.TabIndex = 0;
            this.lblSource1.Text = "Source 1";
            // 
            // cbSource2
            // 
            this.cbSource2.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.mRASourceSelectDataBindingSource, "AbsoluteSource2", true));
            this.cbSource2.DataSource = this.mRAAbsoluteSourceBindingSource1;
            this.cbSource2.DisplayMember = "FormattedDisplay";
            this.cbSource2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSource2.FormattingEnabled = true;
            this.cbSource2.Location = new System.Drawing.Point(4, 24);
            this.cbSource2.Name = "cbSource2";
            this.cbSource2.Size = new System.Drawing.Size(136, 21);
            this.cbSource2.TabIndex = 1;
            this.cbSource2.ValueMember = "ValueAsInt";
            // 
            // mRAAbsoluteSourceBindingSource1
            // 
            this.mRAAbsoluteSourceBindingSource1.DataMember = "MRAAbsoluteSource";
            this.mRAAbsoluteSourceBindingSource1.DataSource = this.commonConstantsBindingSource;
            // 
            // lblSource2
            // 
            this.lblSource2.AutoSize = true;
            this.lblSource2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSource2.Location = new System.Drawing.Point(4, 4);
            this.lblSource2.Name = "lblSource2";
            this.lblSource2.Size = new System.Drawing.Size(49, 13);
            this.lblSource2.TabIndex = 0;
            this.lblSource2.Text = "Source 2";
            // 
            // cmbLabelText
            // 
            this.cmbLabelText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbLabelText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbLabelText.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mRASourceSelectDataBindingSource, "LabelValueText", true));
            this.cmbLabelText.DataSource = this.staticTextSuggestBindingSource1;
            this.cmbLabelText.DisplayMember = "FormattedDisplay";
            this.cmbLabelText.FormattingEnabled = true;
            this.cmbLabelText.Location = new System.Drawing.Point(8, 184);
            this.cmbLabelText.MaxLength = 64;
            this.cmbLabelText.Name = "cmbLabelText";
            this.cmbLabelText.Size = new System.Drawing.Size(158, 21);
            this.cmbLabelText.TabIndex = 7;
            this.cmbLabelText.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource1
            // 
            this.staticTextSuggestBindingSource1.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource1.DataSource = this.eDLTUnitBindingSource;
            // 
            // cmbStatusText
            // 
            this.cmbStatusText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbStatusText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbStatusText.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mRASourceSelectDataBindingSource, "StatusValueText", true));
            this.cmbStatusText.DataSource = this.staticTextSuggestBindingSource;
            this.cmbStatusText.DisplayMember = "FormattedDisplay";
            this.cmbStatusText.FormattingEnabled = true;
            this.cmbStatusText.Location = new System.Drawing.Point(4, 24);
            this.cmbStatusText.MaxLength = 64;
            this.cmbStatusText.Name = "cmbStatusText";
            this.cmbStatusText.Size = new System.Drawing.Size(158, 21);
            this.cmbStatusText.TabIndex = 9;
            this.cmbStatusText.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource
            // 
            this.staticTextSuggestBindingSource.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // pnlIcon
            // 
            this.pnlIcon.Controls.Add(this.btnIcon);
            this.pnlIcon.Controls.Add(this.lblIcon);
            this.pnlIcon.Location = new System.Drawing.Point(228, 160);
            this.pnlIcon.Name = "pnlIcon";
            this.pnlIcon.Size = new System.Drawing.Size(67, 70);
            this.pnlIcon.TabIndex = 10;
            // 
            // pnlSource1
            // 
            this.pnlSource1.Controls.Add(this.lblSource1);
            this.pnlSource1.Controls.Add(this.cbSource1);
            this.pnlSource1.Location = new System.Drawing.Point(8, 72);
            this.pnlSource1.Name = "pnlSource1";
            this.pnlSource1.Size = new System.Drawing.Size(145, 59);
            this.pnlSource1.TabIndex = 3;
            // 
            // pnlSource2
            // 
            this.pnlSource2.Controls.Add(this.lblSource2);
            this.pnlSource2.Controls.Add(this.cbSource2);
            this.pnlSource2.Location = new System.Drawing.Point(160, 72);
            this.pnlSource2.Name = "pnlSource2";
            this.pnlSource2.Size = new System.Drawing.Size(154, 59);
            this.pnlSource2.TabIndex = 4;
            // 
            // pnlStatusText
            // 
            this.pnlStatusText.Controls.Add(this.lblStatusText);
            this.pnlStatusText.Controls.Add(this.cmbStatusText);
            this.pnlStatusText.Location = new System.Drawing.Point(9, 212);
            this.pnlStatusText.Name = "pnlStatusText";
            this.pnlStatusText.Size = new System.Drawing.Size(200, 61);
            this.pnlStatusText.TabIndex = 71;
            // 
            // MRASourceSelectWidget
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlStatusText);
            this.Controls.Add(this.pnlSource2);
            this.Controls.Add(this.pnlSource1);
            this.Controls.Add(this.pnlIcon);
            this.Controls.Add(this.cmbLabelText);
            this.Controls.Add(this.cmbKeyFunction);
            this.Controls.Add(this.lblKeyFunction);
            this.Controls.Add(this.lblLabelText);
            this.Name = "MRASourceSelectWidget";
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblLabelText, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.lblKeyFunction, 0);
            this.Controls.SetChildIndex(this.cmbKeyFunction, 0);
            this.Controls.SetChildIndex(this.cmbLabelText, 0);
            this.Controls.SetChildIndex(this.pnlIcon, 0);
            this.Controls.SetChildIndex(this.pnlSource1, 0);
            this.Controls.SetChildIndex(this.pnlSource2, 0);
            this.Controls.SetChildIndex(this.pnlStatusText, 0);
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRASourceSelectDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRASourceSelectVariantBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAAbsoluteSourceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAAbsoluteSourceBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).EndInit();
            this.pnlIcon.ResumeLayout(false);
            this.pnlIcon.PerformLayout();
            this.pnlSource1.ResumeLayout(false);
            this.pnlSource1.PerformLayout();
            this.pnlSource2.ResumeLayout(false);
            this.pnlSource2.PerformLayout();
            this.pnlStatusText.ResumeLayout(false);
            this.pnlStatusText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource mRASourceSelectDataBindingSource;
        private System.Windows.Forms.Label lblLabelText;
        private System.Windows.Forms.Label lblIcon;
        public eDLT.Controls.SharpImageSelector btnIcon;
        private System.Windows.Forms.Label lblStatusText;
        public System.Windows.Forms.ComboBox cmbKeyFunction;
        private System.Windows.Forms.Label lblKeyFunction;
        public System.Windows.Forms.ComboBox cbSource1;
        private System.Windows.Forms.Label lblSource1;
        public System.Windows.Forms.ComboBox cbSource2;
        private System.Windows.Forms.Label lblSource2;
        private System.Windows.Forms.BindingSource mRASourceSelectVariantBindingSource;
        private System.Windows.Forms.BindingSource mRAAbsoluteSourceBindingSource;
        private System.Windows.Forms.BindingSource mRAAbsoluteSourceBindingSource1;
        private eDLT.Controls.ComboBoxStaticText cmbLabelText;
        private eDLT.Controls.ComboBoxStaticText cmbStatusText;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource1;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource;
        private System.Windows.Forms.Panel pnlIcon;
        private System.Windows.Forms.Panel pnlSource1;
        private System.Windows.Forms.Panel pnlSource2;
        private System.Windows.Forms.Panel pnlStatusText;
    }
}
