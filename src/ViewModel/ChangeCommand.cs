/*
 * Lets a view button run SwitchingViewModel.Change, and enables it only while the view model's
 * ButtonsEnabled is true.
 */
using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Rebuilds the switcher layout with the current settings.
    /// </summary>
    public class ChangeCommand : ICommand
    {
        private SwitchingViewModel viewModel;

        public ChangeCommand(SwitchingViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public bool CanExecute(object parameter)
        {
            return viewModel.ButtonsEnabled;
        }

        /// <summary>
        /// WPF asks CanExecute again only when CommandManager raises RequerySuggested, such as
        /// after keyboard or mouse input, so a change to ButtonsEnabled shows on the button at the
        /// next requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Being async void, the caller does not wait for Change, and an exception from it is
        /// raised on the captured context instead of being returned.
        /// </summary>
        public async void Execute(object parameter)
        {
            await viewModel.Change();
        }
    }
}
