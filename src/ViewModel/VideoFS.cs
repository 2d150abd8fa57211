/*
 * Command that switches the view model to VideoFS mode, passing a TimeModel built from the string
 * command parameter. It is enabled only while ButtonsEnabled is true.
 */
using System;
using System.Windows.Input;
using ATEM_presentation.Model;

namespace ATEM_presentation.ViewModel
{
    public class VideoFS : ICommand
    {
        private SwitchingViewModel viewModel;

        public VideoFS(SwitchingViewModel viewModel)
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
        
        /// <summary>
        /// Execute is async void, so WPF does not wait for Switch, and an exception from it is
        /// raised on the UI synchronization context rather than returned.
        /// </summary>
        public async void Execute(object parameter)
        {
            int.TryParse((string)parameter, out int t);
            await viewModel.Switch(SwitchingViewModel.Modes.VideoFS, new TimeModel(t));
        }

    }
}
