/*
 * Main window whose content area shows whichever page control is assigned to m_Content, plus a
 * button that opens the About dialog modally.
 */
using ATEM_presentation.VIew;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace ATEM_presentation
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public UserControl m_Content
        {
            get { return this._mContent; }
            // Assigning here is the only way a page reaches the screen, because the setter copies
            // it into the named content control.
            set
            {
                this._mContent = value;
                contentControlInstance.Content = this._mContent;
            }
        }
        private UserControl _mContent;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            new About().ShowDialog();
        }
    }
}
