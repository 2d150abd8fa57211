using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Stops the video title that is playing.
    /// </summary>
    public class StopVideoTitleCommand : ICommand
    {
        private SwitchingViewModel obj;

        public StopVideoTitleCommand(SwitchingViewModel _obj)
        {
            this.obj = _obj;
        }

        public bool CanExecute(object parameter)
        {
            return obj.IsPlayingVideoTitle;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            obj.StopVideoTitle();
        }
    }
}
