/*
 * Stands in for the host's relay commands: an ICommand that runs an action, with or without a parameter. They
 * can always execute; CanExecuteChanged is a plain event that never fires (WPF's CommandManager is not used).
 */
using System;
using System.Windows.Input;

namespace PluginSupport.Commands
{
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action execute)
            : base(parameter => execute())
        {
        }
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public RelayCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
