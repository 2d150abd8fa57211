using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Puts the selected still on air as a title over the fullscreen video.
    /// </summary>
    public class TitleCommand : ICommand
    {
        private SwitchingViewModel obj;

        public TitleCommand(SwitchingViewModel _obj)
        {
            this.obj = _obj;
        }

        public bool CanExecute(object parameter)
        {
            return obj.TitleButtonsEnabled;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            obj.Title();
        }
    }
}
