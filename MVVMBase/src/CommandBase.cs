/*
 * Turns an Action<object> into a WPF ICommand. Execute hands its parameter straight to the action,
 * and CanExecute always returns true.
 */
using System;
using System.Windows.Input;

namespace MVVMBase
{
    /// <summary>
    /// Command that runs the action it was made with; always executable.
    /// </summary>
    public class CommandBase : ICommand
    {
        private readonly Action<object> _execute;

        public CommandBase(Action<object> execute)
        {
            // A null action is accepted here, and Execute then throws NullReferenceException.
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Subscribers ride on CommandManager.RequerySuggested, so WPF requeries at its own
            // moments.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
