/*
 * Adapts delegates to WPF's ICommand so views can bind controls to presenter methods. The
 * constructors without a test leave the command always enabled.
 */
using System;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{

    /// <summary>
    /// A command that runs an action with the command parameter, while an optional test allows it.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Wraps a parameterless action in one that ignores the command parameter.
        /// </summary>
        public RelayCommand(Action execute)
            : this(o => execute(), null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                // Refused at construction so that Execute never calls a null delegate.
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are passed on to WPF's CommandManager, which asks CanExecute again whenever
            // it suggests a requery, so this class never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
