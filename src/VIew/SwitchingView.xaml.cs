/*
 * Forwards drag-and-drop and selection changes on the video list to commands on the view model;
 * DataContext must be a SwitchingViewModel, or the cast throws.
 */
using System.Windows;
using System.Windows.Controls;
using ATEM_presentation.ViewModel;

namespace ATEM_presentation.VIew
{
    /// <summary>
    /// Interaction logic for SwitchingView.xaml
    /// </summary>
    public partial class SwitchingView : UserControl
    {
        public SwitchingView()
        {
            InitializeComponent();
        }

        private void VideoTitles_Drop(object sender, DragEventArgs e) => ((SwitchingViewModel)DataContext).m_VideoSourcesDropCommand.Execute(e);

        private void VideoTitles_SelectionChanged(object sender, SelectionChangedEventArgs e) => ((SwitchingViewModel)DataContext).m_VideoSourcesSelected.Execute(e);
    }
}
