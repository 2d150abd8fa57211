/*
 * Command that runs the view model's Present switch with a time parsed from the string command
 * parameter. It is available only while ButtonsEnabled holds.
 */
using System;
using System.Windows.Input;
using ATEM_presentation.Model;

namespace ATEM_presentation.ViewModel
{
    public class PressMode : ICommand
    {
        private SwitchingViewModel viewModel;

        public PressMode(SwitchingViewModel viewModel)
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
            // TryParse sets t to 0 on failure, so a parameter of "500" yields TimeModel(500) and
            // null yields TimeModel(0).
            int.TryParse((string)parameter, out int t);
            await viewModel.Switch(SwitchingViewModel.Modes.Present, new TimeModel(t));
        }
    }
}
