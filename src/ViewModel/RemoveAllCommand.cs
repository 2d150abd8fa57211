using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Empties the list of video titles.
    /// </summary>
    public class RemoveAllCommand : ICommand
    {
        private SwitchingViewModel obj;

        public RemoveAllCommand(SwitchingViewModel _obj)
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
            obj.VideoTitles.Clear();
        }
    }
}
