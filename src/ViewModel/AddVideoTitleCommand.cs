/*
 * WPF command that lets the user pick one or more video files and passes their paths to the view
 * model's LoadVideoTitles. It is enabled only while ButtonsEnabled is true.
 */
using System;
using System.Windows.Input;
using Microsoft.Win32;

namespace ATEM_presentation.ViewModel
{
    public class AddVideoTitleCommand : ICommand
    {
        private SwitchingViewModel viewModel;

        public AddVideoTitleCommand(SwitchingViewModel viewModel)
        {
            this.viewModel = viewModel;
        }
        
        public bool CanExecute(object parameter)
        {
            return viewModel.ButtonsEnabled;
        }

        public event EventHandler CanExecuteChanged
        {
            // CanExecute is re-read whenever WPF's CommandManager suggests a requery; this command
            // never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Title = "Select video file..",
                DefaultExt = ".avi",
                Filter = "Video Files|*.avi;*.mpg;*.mkv;*.mov;*.mp4;",
                Multiselect = true
            };

            // ShowDialog returns bool?, so cancel (false) or null loads nothing.
            if (openFileDialog.ShowDialog() == true)
                viewModel.LoadVideoTitles(openFileDialog.FileNames);
        }
    }
}
