/*
 * Lets a button call SwitchingViewModel.StopVideoTitle, and enables it only while
 * IsPlayingVideoTitle is true.
 */
using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Stops the video title that is playing.
    /// </summary>
    public class StopVideoTitleCommand : ICommand
    {
        private SwitchingViewModel viewModel;

        public StopVideoTitleCommand(SwitchingViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// When playback ends, the button turns off only at the next requery, because the state is
        /// read only when CommandManager raises RequerySuggested.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return viewModel.IsPlayingVideoTitle;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // The command parameter is ignored.
            viewModel.StopVideoTitle();
        }
    }
}
