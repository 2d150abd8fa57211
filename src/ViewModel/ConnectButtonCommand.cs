/*
 * Lets the connect button pass its bound IP text to HomeViewModel.Connect, and enables it only
 * while ConnectButtonEnabled is true.
 */
using System;
using System.Windows.Input;

namespace ATEM_presentation.ViewModel
{
    /// <summary>
    /// Connects to the switcher at the IP text passed as the command parameter.
    /// </summary>
    public class ConnectButtonCommand : ICommand
    {
        private HomeViewModel viewModel;

        public ConnectButtonCommand(HomeViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public bool CanExecute(object parameter)
        {
            return viewModel.ConnectButtonEnabled;
        }

        /// <summary>
        /// The button's enabled state follows ConnectButtonEnabled only when CommandManager raises
        /// RequerySuggested, such as after user input.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// The parameter must be a string or null: null reaches Connect as null, and any other type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public void Execute(object parameter)
        {
            viewModel.Connect((string)parameter);
        }
    }
}
