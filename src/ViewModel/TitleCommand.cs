/*
 * Lets a button call SwitchingViewModel.Title, and enables it only while TitleButtonsEnabled is
 * true.
 */
using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Puts the selected still on air as a title over the fullscreen video.
    /// </summary>
    public class TitleCommand : ICommand
    {
        private SwitchingViewModel viewModel;

        public TitleCommand(SwitchingViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// This reads the same flag as the play and loop commands, so the title button turns on and
        /// off with them.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return viewModel.TitleButtonsEnabled;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// The command parameter is ignored; the still is chosen by whatever the view model has
        /// selected.
        /// </summary>
        public void Execute(object parameter)
        {
            viewModel.Title();
        }
    }
}
