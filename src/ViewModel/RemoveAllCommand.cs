/*
 * Lets a button clear the view model's VideoTitles collection, and enables it only while
 * ButtonsEnabled is true.
 */
using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Empties the list of video titles.
    /// </summary>
    public class RemoveAllCommand : ICommand
    {
        private SwitchingViewModel viewModel;

        public RemoveAllCommand(SwitchingViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public bool CanExecute(object parameter)
        {
            return viewModel.ButtonsEnabled;
        }

        /// <summary>
        /// The button's enabled state follows ButtonsEnabled only when CommandManager raises
        /// RequerySuggested.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Clears the collection directly rather than through a view model method, so anything
        /// bound to VideoTitles sees the removal; the parameter is ignored.
        /// </summary>
        public void Execute(object parameter)
        {
            viewModel.VideoTitles.Clear();
        }
    }
}
