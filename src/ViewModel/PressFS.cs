/*
 * Command that switches the view model to PresentFS mode, using a time taken from the command
 * parameter. It is enabled only while ButtonsEnabled is true.
 */
using System;
using System.Windows.Input;
using ATEM_presentation.Model;

namespace ATEM_presentation.ViewModel
{
    public class PressFS : ICommand
    {
        private SwitchingViewModel viewModel;

        public PressFS(SwitchingViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public bool CanExecute(object parameter)
        {
            return viewModel.ButtonsEnabled;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public async void Execute(object parameter)
        {
            // A non-numeric or null parameter leaves t at 0, so "abc" gives TimeModel(0); a
            // non-string parameter makes the cast throw.
            int.TryParse((string)parameter, out int t);
            await viewModel.Switch(SwitchingViewModel.Modes.PresentFS, new TimeModel(t));
        }

    }
}
