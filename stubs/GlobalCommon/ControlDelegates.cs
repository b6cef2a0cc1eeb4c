// Stand-in for the maker's common library (GlobalCommon): the delegate the shared WPF controls (WPFCommonControls) use.
using System.Windows;

namespace GlobalCommon
{
    /// <summary>Handler of a control's "Refresh" button (WPFCommonControls Potentiometer.RefreshBtnClick).</summary>
    public delegate void RefreshBtnClickDelegate(object sender, RoutedEventArgs e);
}
