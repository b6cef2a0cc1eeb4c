/*
 * WPF user control with no code-behind logic beyond loading its XAML layout.
 */
namespace MellaVik {
    
    
    /// <summary>
    /// LogicTabNew
    /// </summary>
    public partial class LogicTabNew : System.Windows.Controls.UserControl {
        
        public LogicTabNew() {
            // Named XAML elements are unset until this call returns.
            InitializeComponent();
        }
    }
}
