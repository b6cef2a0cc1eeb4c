namespace eDLT.WidgetPanels {
    partial class MRASourceControlWidget {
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
            this.cmbKeyFunction = new System.Windows.Forms.ComboBox();
            this.mRASourceControlDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mRASourceControlVariantBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblKeyFunction = new System.Windows.Forms.Label();
            this.lblIcon = new System.Windows.Forms.Label();
            this.btnIcon = new eDLT.Controls.SharpImageSelector();
            this.lblText = new System.Windows.Forms.Label();
            this.cmbLabelText = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pnlIcon = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRASourceControlDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRASourceControlVariantBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).BeginInit();
            this.pnlIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new System.Drawing.Point(4, 144);
            this.lblDisplaySettings.TabIndex = 3;
            this.lblDisplaySettings.Visible = false;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.TabIndex = 0;
            // 
            // cmbKeyFunction
            // 
            this.cmbKeyFunction.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.mRASourceControlDataBindingSource, "FunctionVariant", true));
            this.cmbKeyFunction.DataSource = this.mRASourceControlVariantBindingSource;
            this.cmbKeyFunction.DisplayMember = "FormattedDisplay";
            this.cmbKeyFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKeyFunction.FormattingEnabled = true;
            this.cmbKeyFunction.Location = new System.Drawing.Point(8, 44);
            this.cmbKeyFunction.Name = "cmbKeyFunction";
            this.cmbKeyFunction.Size = new System.Drawing.Size(228, 21);
            this.cmbKeyFunction.TabIndex = 2;
            this.cmbKeyFunction.ValueMember = "ValueAsInt";
            // 
            // mRASourceControlDataBindingSource
            // 
            this.mRASourceControlDataBindingSource.DataSource = typeof(CBusLogicModel.EDLT.WidgetData.MRA.MRASourceControlData);
            // 
            // mRASourceControlVariantBindingSource
            // 
            this.mRASourceControlVariantBindingSource.DataMember = "MRASourceControlVariant";
            this.mRASourceControlVariantBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // lblKeyFunction
            // 
            this.lblKeyFunction.AutoSize = true;
            this.lblKeyFunction.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKeyFunction.Location = new System.Drawing.Point(8, 24);
            this.lblKeyFunction.Name = "lblKeyFunction";
            this.lblKeyFunction.Size = new System.Drawing.Size(74, 13);
            this.lblKeyFunction.TabIndex = 1;
            this.lblKeyFunction.Text = "Key Functions";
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
            this.btnIcon.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.mRASourceControlDataBindingSource, "BigIconOnIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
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
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblText.Location = new System.Drawing.Point(8, 164);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(57, 13);
            this.lblText.TabIndex = 4;
            this.lblText.Text = "Label Text";
            // 
            // cmbLabelText
            // 
            this.cmbLabelText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbLabelText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbLabelText.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mRASourceControlDataBindingSource, "LabelValueText", true));
            this.cmbLabelText.DataSource = this.staticTextSuggestBindingSource;
            this.cmbLabelText.DisplayMember = "FormattedDisplay";
            this.cmbLabelText.FormattingEnabled = true;
            this.cmbLabelText.Location = new System.Drawing.Point(8, 184);
            this.cmbLabelText.MaxLength = 64;
            this.cmbLabelText.Name = "cmbLabelText";
            this.cmbLabelText.Size = new System.Drawing.Size(170, 21);
            this.cmbLabelText.TabIndex = 5;
            this.cmbLabelText.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource
            // 
            this.staticTextSuggestBindingSource.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // pnlIcon
            // 
            this.pnlIcon.Controls.Add(this.lblIcon);
            this.pnlIcon.Controls.Add(this.btnIcon);
            this.pnlIcon.Location = new System.Drawing.Point(228, 160);
            this.pnlIcon.Name = "pnlIcon";
            this.pnlIcon.Size = new System.Drawing.Size(71, 74);
            this.pnlIcon.TabIndex = 6;
            // 
            // MRASourceControlWidget
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlIcon);
            this.Controls.Add(this.cmbLabelText);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.lblKeyFunction);
            this.Controls.Add(this.cmbKeyFunction);
            this.Name = "MRASourceControlWidget";
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.cmbKeyFunction, 0);
            this.Controls.SetChildIndex(this.lblKeyFunction, 0);
            this.Controls.SetChildIndex(this.lblText, 0);
            this.Controls.SetChildIndex(this.cmbLabelText, 0);
            this.Controls.SetChildIndex(this.pnlIcon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRASourceControlDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRASourceControlVariantBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).EndInit();
            this.pnlIcon.ResumeLayout(false);
            this.pnlIcon.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ComboBox cmbKeyFunction;
        private System.Windows.Forms.Label lblKeyFunction;
        private System.Windows.Forms.Label lblIcon;
        public eDLT.Controls.SharpImageSelector btnIcon;
        private System.Windows.Forms.BindingSource mRASourceControlDataBindingSource;
        private System.Windows.Forms.BindingSource mRASourceControlVariantBindingSource;
        private System.Windows.Forms.Label lblText;
        private Controls.ComboBoxStaticText cmbLabelText;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource;
        private System.Windows.Forms.Panel pnlIcon;
    }
}
