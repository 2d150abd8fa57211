/*
 * Lets a button start single playback through SwitchingViewModel.PlayVideoTitle, and enables it
 * only while TitleButtonsEnabled is true.
 */
using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Plays the selected video title once on the second screen.
    /// </summary>
    public class PlayVideoTitleCommand : ICommand
    {
        private SwitchingViewModel viewModel;

        public PlayVideoTitleCommand(SwitchingViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public bool CanExecute(object parameter)
        {
            return viewModel.TitleButtonsEnabled;
        }

        /// <summary>
        /// A change to TitleButtonsEnabled reaches the button only when CommandManager raises
        /// RequerySuggested.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// No argument is passed here, while LoopVideoTitleCommand passes true; the command
        /// parameter is ignored.
        /// </summary>
        public void Execute(object parameter)
        {
            viewModel.PlayVideoTitle();
        }
    }
}
