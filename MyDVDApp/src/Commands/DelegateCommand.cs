/*
 * ICommand over delegates for the view models: Execute runs the action, CanExecute asks the
 * optional predicate (no predicate means always enabled), and CanExecuteChanged follows WPF's
 * CommandManager, so bound controls re-query when the input state changes.
 */
using System;
using System.Windows.Input;

namespace Cyrofen.MyDVDApp.Commands
{
    public class DelegateCommand : ICommand
    {
        private readonly Action _Execute;
        private readonly Func<bool> _CanExecute;

        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _Execute = execute;
            _CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _CanExecute == null || _CanExecute();
        }

        public void Execute(object parameter)
        {
            _Execute();
        }
    }

    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _Execute;

        public DelegateCommand(Action<T> execute)
        {
            _Execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _Execute((T)parameter);
        }
    }
}
