using System;
using System.Windows.Input;
using Microsoft.Win32;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Opens a file picker and hands every chosen path to the view model in one call.
    /// </summary>
    public class AddVideoTitleCommand : ICommand
    {
        private SwitchingViewModel obj;

        public AddVideoTitleCommand(SwitchingViewModel _obj)
        {
            this.obj = _obj;
        }
        
        public bool CanExecute(object parameter)
        {
            return obj.ButtonsEnabled;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // Multiselect allows several files per pick; the filter limits the listing to the
            // named video extensions.
            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Title = "Select video file..",
                DefaultExt = ".avi",
                Filter = "Video Files|*.avi;*.mpg;*.mkv;*.mov;*.mp4;",
                Multiselect = true
            };

            // ShowDialog returns a nullable bool, so cancel and close (false or null) both skip
            // loading.
            if (openFileDialog.ShowDialog() == true)
                obj.LoadVideoTitles(openFileDialog.FileNames);
        }
    }
}
