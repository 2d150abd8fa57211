/*
 * Title-page control with no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ATEM_presentation.VIew
{
    /// <summary>
    /// Interaction logic for SwitchingView_Title.xaml
    /// </summary>
    public partial class SwitchingView_Title : UserControl
    {
        public SwitchingView_Title()
        {
            InitializeComponent();
        }
    }

}
