#pragma warning disable 1591

namespace eDLT.WidgetPanels {
    
    
    /// <summary>
    ///Represents the design view of the MRAZoneWidget
    ///</summary>
    public partial class MRAZoneWidget {
        
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblStatusType;
        private System.Windows.Forms.ComboBox cmbFunctionStatusType;
        /// <summary>
        /// Designer types this source with MRAZoneControlData only; the widget's live data object
        /// is assigned in SetUpDataSource, and every control binding below reads through it.
        /// </summary>
        private System.Windows.Forms.BindingSource mRAZoneControlDataBindingSource;
        
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblTitleMain;
        /// <summary>
        /// Bound to BigIconOffIndex, so it is the "Off" icon despite the 2 in its name.
        /// </summary>
        public Controls.SharpImageSelector sis2;
        /// <summary>
        /// Bound to BigIconOnIndex, the "On" icon.
        /// </summary>
        public Controls.SharpImageSelector sis1;
        private System.Windows.Forms.Label lblImage2Text;
        private System.Windows.Forms.Label lblImage1Text;
        /// <summary>
        /// Holds the Control Type (FunctionVariant); with the default binding mode it writes back
        /// on validation, not on each selection change.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbLeftMacroFunction;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label12;

        private System.Windows.Forms.BindingSource functionStatusTypesMRABindingSource1;
        private System.Windows.Forms.BindingSource mRAControlVariantsBindingSource1;
        /// <summary>
        /// Key Functions list; its ValueMember is "Value" rather than "ValueAsInt", so
        /// DualButtonMacrofunction must match that member's type.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.BindingSource rampRatesBindingSource;
        private System.Windows.Forms.BindingSource dualKeyMacroFunctionsMRABindingSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbRampRate;
        private System.Windows.Forms.Panel pnlRampRate;
        private System.Windows.Forms.Label lblRampRate;
        /// <summary>
        /// Status text: free text capped at 64 characters, with StaticTextSuggest entries offered
        /// as completions.
        /// </summary>
        private Controls.ComboBoxStaticText comboBoxStaticText1;
        /// <summary>
        /// Label text, same 64-character cap and suggestions.
        /// </summary>
        private Controls.ComboBoxStaticText comboBoxStaticText2;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource;
        private System.Windows.Forms.BindingSource staticTextSuggestBindingSource1;
        private System.Windows.Forms.Panel pnlIcon;
        private System.Windows.Forms.Panel panel3;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                // Disposes the binding sources created with this container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.mRAZoneControlDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblStatusType = new System.Windows.Forms.Label();
            this.cmbFunctionStatusType = new System.Windows.Forms.ComboBox();
            this.functionStatusTypesMRABindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.lblTitleMain = new System.Windows.Forms.Label();
            this.sis2 = new eDLT.Controls.SharpImageSelector();
            this.sis1 = new eDLT.Controls.SharpImageSelector();
            this.lblImage2Text = new System.Windows.Forms.Label();
            this.lblImage1Text = new System.Windows.Forms.Label();
            this.cmbLeftMacroFunction = new System.Windows.Forms.ComboBox();
            this.mRAControlVariantsBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.rampRatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.dualKeyMacroFunctionsMRABindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cmbRampRate = new System.Windows.Forms.ComboBox();
            this.pnlRampRate = new System.Windows.Forms.Panel();
            this.lblRampRate = new System.Windows.Forms.Label();
            this.comboBoxStaticText1 = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.comboBoxStaticText2 = new eDLT.Controls.ComboBoxStaticText();
            this.staticTextSuggestBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.pnlIcon = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAZoneControlDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionStatusTypesMRABindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAControlVariantsBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsMRABindingSource)).BeginInit();
            this.pnlRampRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource1)).BeginInit();
            this.pnlIcon.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // RedrawTimer
            // 
            this.RedrawTimer.Enabled = false;
            // 
            // lblDisplaySettings
            // 
            this.lblDisplaySettings.Location = new System.Drawing.Point(4, 160);
            this.lblDisplaySettings.TabIndex = 6;
            // 
            // lblFunctionalitySettings
            // 
            this.lblFunctionalitySettings.TabIndex = 0;
            // 
            // mRAZoneControlDataBindingSource
            // 
            this.mRAZoneControlDataBindingSource.DataSource = typeof(CBusLogicModel.EDLT.WidgetData.MRA.MRAZoneControlData);
            // 
            // lblStatusType
            // 
            this.lblStatusType.AutoSize = true;
            this.lblStatusType.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusType.Location = new System.Drawing.Point(8, 232);
            this.lblStatusType.Name = "lblStatusType";
            this.lblStatusType.Size = new System.Drawing.Size(65, 13);
            this.lblStatusType.TabIndex = 9;
            this.lblStatusType.Text = "Status Type";
            // 
            // cmbFunctionStatusType
            // 
            this.cmbFunctionStatusType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.mRAZoneControlDataBindingSource, "StatusDisplayType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cmbFunctionStatusType.DataSource = this.functionStatusTypesMRABindingSource1;
            this.cmbFunctionStatusType.DisplayMember = "FormattedDisplay";
            this.cmbFunctionStatusType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFunctionStatusType.FormattingEnabled = true;
            this.cmbFunctionStatusType.Location = new System.Drawing.Point(8, 252);
            this.cmbFunctionStatusType.Name = "cmbFunctionStatusType";
            this.cmbFunctionStatusType.Size = new System.Drawing.Size(139, 21);
            this.cmbFunctionStatusType.TabIndex = 10;
            this.cmbFunctionStatusType.ValueMember = "ValueAsInt";
            // 
            // functionStatusTypesMRABindingSource1
            // 
            this.functionStatusTypesMRABindingSource1.DataMember = "FunctionStatusTypesMRA";
            this.functionStatusTypesMRABindingSource1.DataSource = this.commonConstantsBindingSource;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(4, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(63, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Status Text";
            // 
            // lblTitleMain
            // 
            this.lblTitleMain.AutoSize = true;
            this.lblTitleMain.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitleMain.Location = new System.Drawing.Point(4, 4);
            this.lblTitleMain.Name = "lblTitleMain";
            this.lblTitleMain.Size = new System.Drawing.Size(57, 13);
            this.lblTitleMain.TabIndex = 0;
            this.lblTitleMain.Text = "State Icon";
            // 
            // sis2
            // 
            this.sis2.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.mRAZoneControlDataBindingSource, "BigIconOffIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sis2.images = null;
            this.sis2.images2 = null;
            this.sis2.images3 = null;
            this.sis2.Index = 0;
            this.sis2.Location = new System.Drawing.Point(32, 24);
            this.sis2.Name = "sis2";
            this.sis2.Size = new System.Drawing.Size(34, 33);
            this.sis2.startIndex = 1;
            this.sis2.startIndex2 = 128;
            this.sis2.startIndex3 = 249;
            this.sis2.TabIndex = 2;
            // 
            // sis1
            // 
            this.sis1.DataBindings.Add(new System.Windows.Forms.Binding("Index", this.mRAZoneControlDataBindingSource, "BigIconOnIndex", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sis1.images = null;
            this.sis1.images2 = null;
            this.sis1.images3 = null;
            this.sis1.Index = 0;
            this.sis1.Location = new System.Drawing.Point(100, 24);
            this.sis1.Name = "sis1";
            this.sis1.Size = new System.Drawing.Size(34, 33);
            this.sis1.startIndex = 1;
            this.sis1.startIndex2 = 128;
            this.sis1.startIndex3 = 249;
            this.sis1.TabIndex = 4;
            // 
            // lblImage2Text
            // 
            this.lblImage2Text.AutoSize = true;
            this.lblImage2Text.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImage2Text.Location = new System.Drawing.Point(4, 34);
            this.lblImage2Text.Name = "lblImage2Text";
            this.lblImage2Text.Size = new System.Drawing.Size(23, 13);
            this.lblImage2Text.TabIndex = 1;
            this.lblImage2Text.Text = "Off";
            // 
            // lblImage1Text
            // 
            this.lblImage1Text.AutoSize = true;
            this.lblImage1Text.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImage1Text.Location = new System.Drawing.Point(72, 34);
            this.lblImage1Text.Name = "lblImage1Text";
            this.lblImage1Text.Size = new System.Drawing.Size(21, 13);
            this.lblImage1Text.TabIndex = 3;
            this.lblImage1Text.Text = "On";
            // 
            // cmbLeftMacroFunction
            // 
            this.cmbLeftMacroFunction.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.mRAZoneControlDataBindingSource, "FunctionVariant", true));
            this.cmbLeftMacroFunction.DataSource = this.mRAControlVariantsBindingSource1;
            this.cmbLeftMacroFunction.DisplayMember = "FormattedDisplay";
            this.cmbLeftMacroFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLeftMacroFunction.FormattingEnabled = true;
            this.cmbLeftMacroFunction.Location = new System.Drawing.Point(8, 44);
            this.cmbLeftMacroFunction.Name = "cmbLeftMacroFunction";
            this.cmbLeftMacroFunction.Size = new System.Drawing.Size(249, 21);
            this.cmbLeftMacroFunction.TabIndex = 2;
            this.cmbLeftMacroFunction.ValueMember = "ValueAsInt";
            // 
            // mRAControlVariantsBindingSource1
            // 
            this.mRAControlVariantsBindingSource1.DataMember = "MRAControlVariants";
            this.mRAControlVariantsBindingSource1.DataSource = this.commonConstantsBindingSource;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Control Type";
            // 
            // rampRatesBindingSource
            // 
            this.rampRatesBindingSource.DataMember = "RampRates";
            this.rampRatesBindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(8, 180);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(57, 13);
            this.label12.TabIndex = 7;
            this.label12.Text = "Label Text";
            // 
            // comboBox1
            // 
            this.comboBox1.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.mRAZoneControlDataBindingSource, "DualButtonMacrofunction", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBox1.DataSource = this.dualKeyMacroFunctionsMRABindingSource;
            this.comboBox1.DisplayMember = "FormattedDisplay";
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(8, 96);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(249, 21);
            this.comboBox1.TabIndex = 4;
            this.comboBox1.ValueMember = "Value";
            // 
            // dualKeyMacroFunctionsMRABindingSource
            // 
            this.dualKeyMacroFunctionsMRABindingSource.DataMember = "DualKeyMacroFunctionsMRA";
            this.dualKeyMacroFunctionsMRABindingSource.DataSource = this.commonConstantsBindingSource;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Key Functions";
            // 
            // cmbRampRate
            // 
            this.cmbRampRate.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.mRAZoneControlDataBindingSource, "RampRate", true));
            this.cmbRampRate.DataSource = this.rampRatesBindingSource;
            this.cmbRampRate.DisplayMember = "FormattedDisplay";
            this.cmbRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRampRate.FormattingEnabled = true;
            this.cmbRampRate.Location = new System.Drawing.Point(4, 24);
            this.cmbRampRate.Name = "cmbRampRate";
            this.cmbRampRate.Size = new System.Drawing.Size(90, 21);
            this.cmbRampRate.TabIndex = 1;
            this.cmbRampRate.ValueMember = "ValueAsInt";
            // 
            // pnlRampRate
            // 
            this.pnlRampRate.Controls.Add(this.lblRampRate);
            this.pnlRampRate.Controls.Add(this.cmbRampRate);
            this.pnlRampRate.Location = new System.Drawing.Point(280, 72);
            this.pnlRampRate.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRampRate.Name = "pnlRampRate";
            this.pnlRampRate.Size = new System.Drawing.Size(100, 48);
            this.pnlRampRate.TabIndex = 5;
            // 
            // lblRampRate
            // 
            this.lblRampRate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRampRate.Location = new System.Drawing.Point(4, 4);
            this.lblRampRate.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new System.Drawing.Size(90, 13);
            this.lblRampRate.TabIndex = 0;
            this.lblRampRate.Text = "Ramp Rate";
            // 
            // comboBoxStaticText1
            // 
            this.comboBoxStaticText1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxStaticText1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStaticText1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mRAZoneControlDataBindingSource, "StatusValueText", true));
            this.comboBoxStaticText1.DataSource = this.staticTextSuggestBindingSource;
            this.comboBoxStaticText1.DisplayMember = "FormattedDisplay";
            this.comboBoxStaticText1.FormattingEnabled = true;
            this.comboBoxStaticText1.Location = new System.Drawing.Point(4, 36);
            this.comboBoxStaticText1.MaxLength = 64;
            this.comboBoxStaticText1.Name = "comboBoxStaticText1";
            this.comboBoxStaticText1.Size = new System.Drawing.Size(158, 21);
            this.comboBoxStaticText1.TabIndex = 1;
            this.comboBoxStaticText1.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource
            // 
            this.staticTextSuggestBindingSource.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource.DataSource = this.eDLTUnitBindingSource;
            // 
            // comboBoxStaticText2
            // 
            this.comboBoxStaticText2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboBoxStaticText2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStaticText2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mRAZoneControlDataBindingSource, "LabelValueText", true));
            this.comboBoxStaticText2.DataSource = this.staticTextSuggestBindingSource1;
            this.comboBoxStaticText2.DisplayMember = "FormattedDisplay";
            this.comboBoxStaticText2.FormattingEnabled = true;
            this.comboBoxStaticText2.Location = new System.Drawing.Point(8, 200);
            this.comboBoxStaticText2.MaxLength = 64;
            this.comboBoxStaticText2.Name = "comboBoxStaticText2";
            this.comboBoxStaticText2.Size = new System.Drawing.Size(139, 21);
            this.comboBoxStaticText2.TabIndex = 8;
            this.comboBoxStaticText2.ValueMember = "Name";
            // 
            // staticTextSuggestBindingSource1
            // 
            this.staticTextSuggestBindingSource1.DataMember = "StaticTextSuggest";
            this.staticTextSuggestBindingSource1.DataSource = this.eDLTUnitBindingSource;
            // 
            // pnlIcon
            // 
            this.pnlIcon.Controls.Add(this.lblTitleMain);
            this.pnlIcon.Controls.Add(this.lblImage1Text);
            this.pnlIcon.Controls.Add(this.lblImage2Text);
            this.pnlIcon.Controls.Add(this.sis1);
            this.pnlIcon.Controls.Add(this.sis2);
            this.pnlIcon.Location = new System.Drawing.Point(352, 176);
            this.pnlIcon.Name = "pnlIcon";
            this.pnlIcon.Size = new System.Drawing.Size(140, 68);
            this.pnlIcon.TabIndex = 12;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.comboBoxStaticText1);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Location = new System.Drawing.Point(161, 216);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(174, 64);
            this.panel3.TabIndex = 11;
            // 
            // MRAZoneWidget
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlRampRate);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnlIcon);
            this.Controls.Add(this.comboBoxStaticText2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cmbLeftMacroFunction);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblStatusType);
            this.Controls.Add(this.cmbFunctionStatusType);
            this.Name = "MRAZoneWidget";
            this.Controls.SetChildIndex(this.cmbFunctionStatusType, 0);
            this.Controls.SetChildIndex(this.lblStatusType, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.cmbLeftMacroFunction, 0);
            this.Controls.SetChildIndex(this.label12, 0);
            this.Controls.SetChildIndex(this.comboBox1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lblFunctionalitySettings, 0);
            this.Controls.SetChildIndex(this.lblDisplaySettings, 0);
            this.Controls.SetChildIndex(this.comboBoxStaticText2, 0);
            this.Controls.SetChildIndex(this.pnlIcon, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.pnlRampRate, 0);
            ((System.ComponentModel.ISupportInitialize)(this.RedrawTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commonConstantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eDLTUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAZoneControlDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.functionStatusTypesMRABindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mRAControlVariantsBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dualKeyMacroFunctionsMRABindingSource)).EndInit();
            this.pnlRampRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staticTextSuggestBindingSource1)).EndInit();
            this.pnlIcon.ResumeLayout(false);
            this.pnlIcon.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

#pragma warning restore 1591
