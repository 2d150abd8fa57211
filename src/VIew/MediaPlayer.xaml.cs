using System.Windows;

namespace ATEM_presentation.VIew
{
    /// <summary>
    /// Borderless window that plays a video title; mePlayer is driven by MediaPlayerViewModel.
    /// </summary>
    public partial class MediaPlayer : Window
    {
        public MediaPlayer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the window on the screen that holds the area, and fills that screen.
        /// </summary>
        public void Show(Rect area)
        {
            Left = area.Left;
            Top = area.Top;
            Width = area.Width;
            Height = area.Height;
            Show();
            WindowState = WindowState.Maximized;
        }
    }
}
