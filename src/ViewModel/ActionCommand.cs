using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Hands the command parameter, such as a view event's args, to an action; always executable.
    /// </summary>
    public class ActionCommand<T> : ICommand
    {
        private Action<T> m_action;

        public ActionCommand(Action<T> action)
        {
            this.m_action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            m_action((T)parameter);
        }
    }
}
