using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Connects to the switcher at the IP text passed as the command parameter.
    /// </summary>
    public class ConnectButtonCommand : ICommand
    {
        private HomeViewModel obj;

        public ConnectButtonCommand(HomeViewModel _obj)
        {
            this.obj = _obj;
        }

        public bool CanExecute(object parameter)
        {
            return obj.ConnectButtonEnabled;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            obj.Connect((string)parameter);
        }
    }
}
