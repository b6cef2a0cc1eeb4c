// Stand-in for the Xceed WPF toolkit (Xceed.Wpf.Toolkit): the xctk XAML namespace that SENVisualPlugin.xaml
// (and MellaVik's views) map onto this assembly.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsPrefix("http://schemas.xceed.com/wpf/xaml/toolkit", "xctk")]
