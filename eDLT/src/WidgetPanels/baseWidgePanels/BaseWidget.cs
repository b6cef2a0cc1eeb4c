using System.ComponentModel;
using System.Windows.Forms;
using CBusLogicModel.Units.EDLT;
using CBusLogicModel.Utilities;

namespace eDLT.WidgetPanels.baseWidgePanels
{
    /// <summary>
    /// The base of every widget panel: holds the unit and the widget shown, the common constant lists and the
    /// binding sources, redraw timer and section labels the panels' designers use.
    /// </summary>
    public class BaseWidget : UserControl
    {
        private IContainer components;

        protected EDLTUnit _unit;

        protected EDLTWidget _edltWidget;

        protected CommonConstants commonConstants = new CommonConstants();

        public System.Timers.Timer RedrawTimer;

        public BindingSource commonConstantsBindingSource;

        public BindingSource eDLTUnitBindingSource;

        public Label lblDisplaySettings;

        public Label lblFunctionalitySettings;

        public BaseWidget()
        {
            InitializeComponent();
        }

        public BaseWidget(EDLTUnit unit)
            : this()
        {
            // Bound before the panels' designers add binding sources on it (Mono's currency managers do not
            // survive a later switch from the design-time type to the unit).
            _unit = unit;
            eDLTUnitBindingSource.DataSource = (object)unit ?? typeof(EDLTUnit);
        }

        /// <summary>The widget the panel edits; set it before <see cref="SetUpDataSource"/>.</summary>
        [Browsable(false)]
        public EDLTWidget EDLTWidget
        {
            get { return _edltWidget; }
            set { _edltWidget = value; }
        }

        public int WidgetType { get; set; }

        /// <summary>Binds the panel to the unit; the panels bind their widget data after calling this.</summary>
        public virtual void SetUpDataSource()
        {
            if (eDLTUnitBindingSource.DataSource != _unit)
                eDLTUnitBindingSource.DataSource = _unit;
        }

        /// <summary>
        /// Every binding of this code is made with formattingEnabled true; Mono's Binding constructors drop that
        /// flag (only FormattingEnabled's setter stores it), so a value a control refuses throws out of the binding
        /// instead of being reported through BindingComplete as on .NET. Restores the flag on all bindings under
        /// <paramref name="root"/>; failures are logged.
        /// </summary>
        internal static void EnableFormatting(Control root)
        {
            foreach (Binding binding in root.DataBindings)
            {
                if (!binding.FormattingEnabled)
                {
                    binding.FormattingEnabled = true;
                    binding.BindingComplete += (s, e) =>
                    {
                        if (e.Exception != null)
                            SharpLogger.Log.Error("Binding " + root.Name + "." + e.Binding.PropertyName + " <- " + e.Binding.BindingMemberInfo.BindingMember + ": " + e.Exception);
                    };
                }
            }
            foreach (Control child in root.Controls)
                EnableFormatting(child);
        }

        /// <summary>
        /// Runs <paramref name="bind"/> with the OnPropertyChanged bindings under <paramref name="root"/> held back. When a
        /// binding source takes a new DataSource, Mono resets the lists that hang off it while its own position is still -1;
        /// a combo whose selection moves then pulls its value through that position and throws (.NET skips a binding whose
        /// source has no current item).
        /// </summary>
        internal static void BindQuietly(Control root, System.Action bind)
        {
            var held = new System.Collections.Generic.List<Binding>();
            Hold(root, held);
            try
            {
                bind();
            }
            finally
            {
                foreach (Binding binding in held)
                {
                    binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
                    if (binding.IsBinding)
                        binding.ReadValue(); // a list replaced while held leaves its control on the first entry
                }
            }
        }

        private static void Hold(Control root, System.Collections.Generic.List<Binding> held)
        {
            foreach (Binding binding in root.DataBindings)
            {
                if (binding.DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged)
                {
                    binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                    held.Add(binding);
                }
            }
            foreach (Control child in root.Controls)
                Hold(child, held);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            RedrawTimer = new System.Timers.Timer();
            commonConstantsBindingSource = new BindingSource(components);
            eDLTUnitBindingSource = new BindingSource(components);
            lblDisplaySettings = new Label();
            lblFunctionalitySettings = new Label();
            ((ISupportInitialize)RedrawTimer).BeginInit();
            ((ISupportInitialize)commonConstantsBindingSource).BeginInit();
            ((ISupportInitialize)eDLTUnitBindingSource).BeginInit();
            SuspendLayout();
            RedrawTimer.Enabled = false;
            RedrawTimer.SynchronizingObject = this;
            commonConstantsBindingSource.DataSource = commonConstants;
            eDLTUnitBindingSource.DataSource = typeof(EDLTUnit);
            lblDisplaySettings.AutoSize = true;
            lblDisplaySettings.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            lblDisplaySettings.Location = new System.Drawing.Point(4, 164);
            lblDisplaySettings.Name = "lblDisplaySettings";
            lblDisplaySettings.Text = "Display Settings";
            lblFunctionalitySettings.AutoSize = true;
            lblFunctionalitySettings.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            lblFunctionalitySettings.Location = new System.Drawing.Point(4, 4);
            lblFunctionalitySettings.Name = "lblFunctionalitySettings";
            lblFunctionalitySettings.Text = "Functionality Settings";
            Controls.Add(lblDisplaySettings);
            Controls.Add(lblFunctionalitySettings);
            Name = "BaseWidget";
            Size = new System.Drawing.Size(520, 420);
            ((ISupportInitialize)RedrawTimer).EndInit();
            ((ISupportInitialize)commonConstantsBindingSource).EndInit();
            ((ISupportInitialize)eDLTUnitBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
