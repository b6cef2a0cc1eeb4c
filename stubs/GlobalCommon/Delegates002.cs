// Stand-in for the maker's common library (GlobalCommon): the delegate the shared WPF controls (002) use.
using System.Windows;

namespace GlobalCommon
{
    /// <summary>Handler of a control's "Refresh" button (002 Potentiometer.RefreshBtnClick).</summary>
    public delegate void RefreshBtnClickDelegate(object sender, RoutedEventArgs e);
}
