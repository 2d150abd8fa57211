/*
 * Lets a button start looped playback through SwitchingViewModel.PlayVideoTitle, and enables it
 * only while TitleButtonsEnabled is true.
 */
using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Plays the selected video title in a loop on the second screen.
    /// </summary>
    public class LoopVideoTitleCommand : ICommand
    {
        private SwitchingViewModel viewModel;

        public LoopVideoTitleCommand(SwitchingViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Play, loop and title commands all read TitleButtonsEnabled, so the three buttons turn on
        /// and off together.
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
        /// Passing true is all that sets this command apart from PlayVideoTitleCommand, which calls
        /// with no argument; the parameter is ignored.
        /// </summary>
        public void Execute(object parameter)
        {
            viewModel.PlayVideoTitle(true);
        }
    }
}
