/*
 * Home page code-behind that checks the IP text as it is typed and runs simple media-player tests.
 * The IP box turns red for invalid input, and Connect is enabled only for a valid dotted IPv4
 * address. The other buttons keep at most one MediaPlayerViewModel in mpvm and close the old one
 * before opening another.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ATEM_presentation.VIew
{
    /// <summary>
    /// Interaction logic for HomeView.xaml
    /// </summary>
    public partial class HomeView : UserControl
    {
        ViewModel.MediaPlayerViewModel mpvm;
        public HomeView()
        {
            InitializeComponent();
        }



        public bool ValidateIPv4(string ipString)
        {
            if (String.IsNullOrWhiteSpace(ipString))
            {
                return false;
            }

            string[] splitValues = ipString.Split('.');
            if (splitValues.Length != 4)
            {
                return false;
            }

            byte tempForParsing;

            return splitValues.All(r => byte.TryParse(r, out tempForParsing));
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool ok = ValidateIPv4(IPtexbox.Text);
            // Empty text stays in the normal colour, so a cleared box isn't shown as an error, but
            // Connect still stays disabled.
            IPtexbox.Foreground = ok || IPtexbox.Text == "" ? (System.Windows.Media.SolidColorBrush)new BrushConverter().ConvertFrom("#455A64") : (System.Windows.Media.SolidColorBrush)new BrushConverter().ConvertFrom("#ff1744");
            // The button may not exist yet when the first TextChanged fires, hence the null check.
            if (ConnectButton != null)
                ConnectButton.IsEnabled = ok;
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // A player opened before is closed first, so its window isn't left without a reference.
            mpvm?.Close();
            mpvm = new ViewModel.MediaPlayerViewModel();
            mpvm.Open();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing if no player was created first.
            mpvm?.Close();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            mpvm?.Close();
            mpvm = new ViewModel.MediaPlayerViewModel();
            // Handler is passed as the end-of-video callback, so the player window closes itself
            // once this clip finishes.
            mpvm.Open(new Uri(@"C:\Users\Ixmelix\Videos\RenderDoc\RenderDoc 05.17.2017 - 11.11.57.01.mp4")).Play(Handler);
        }

        public void Handler(object s ,EventArgs a)
        {
            mpvm.Close();
        }
    }
}
