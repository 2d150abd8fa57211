using System.Windows;
using System.Windows.Controls;

namespace ATEM_presentation.VIew
{
    /// <summary>
    /// Interaction logic for SwitchingView.xaml
    /// </summary>
    public partial class SwitchingView : UserControl
    {
        /// <summary>
        /// Content-only page; its logic lives in a view model.
        /// </summary>
        public SwitchingView()
        {
            InitializeComponent();
        }
    }
}
