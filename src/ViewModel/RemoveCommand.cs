/*
 * Command that drops every selected video title from the view model. It ignores its parameter and
 * is enabled only while ButtonsEnabled is true.
 */
using System;
using System.Linq;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    public class RemoveCommand : ICommand
    {
        private SwitchingViewModel viewModel;

        public RemoveCommand(SwitchingViewModel viewModel)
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

        public void Execute(object parameter)
        {
            // Replaces the collection instead of removing items in place, so the VideoTitles
            // setter runs with a new instance. With nothing selected, the same items are copied
            // into a new collection.
            viewModel.VideoTitles = 
                new System.Collections.ObjectModel.ObservableCollection<Controls.VideoModelControl>(
                    viewModel.VideoTitles.Where<Controls.VideoModelControl>(x => x.IsSelected == false));
        }
    }
}
