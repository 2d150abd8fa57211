/*
 * Owns the main window and navigation: the constructor registers itself with ViewSwitcher, and
 * Show displays the window and loads the home page.
 */
using ATEM_presentation.VIew;
using System;
using System.Windows.Controls;

namespace ATEM_presentation.ViewModel
{
    public class ShellViewModel : ObservableObject
    {
        MainWindow m_view;
        public ShellViewModel()
        {
            ViewSwitcher.m_PageSwitcher = this;
            m_view = new MainWindow();
            m_view.DataContext = this;
        }
        public void Show()
        {
            m_view.Show();
            new HomeViewModel().NavigateTo();
        }

        public void Navigate(UserControl usc)
        {
            m_view.m_Content = usc;
        }
        /// <summary>
        /// The content is replaced before the ISwitchable check, so a page that fails the check is
        /// already shown when the exception is thrown.
        /// </summary>
        public void Navigate(UserControl nextPage, object state)
        {
            m_view.m_Content = nextPage;
            ISwitchable s = nextPage as ISwitchable;
            if (s != null)
                s.UtilizeState(state);
            else
                throw new ArgumentException("NextPage is not ISwitchable! " + nextPage.Name);
        }
    }
}
