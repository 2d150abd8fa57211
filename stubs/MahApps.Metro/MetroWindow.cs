// Stand-in for MahApps.Metro, which NuGet does not serve here: only the window type that
// MainWindow uses, and the XAML namespace that MainWindow.xaml maps it from.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// A plain WPF window in place of the styled metro window.
    /// </summary>
    public class MetroWindow : Window
    {
    }
}
