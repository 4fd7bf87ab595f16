/*
 * ICommand that forwards Execute and CanExecute to delegates given at construction, for MVVM
 * bindings. A missing canExecute means the command is always enabled. CanExecuteChanged is routed
 * to CommandManager.RequerySuggested, so WPF re-queries the state on its own triggers.
 */
using System;
using System.Windows.Input;
using System.Diagnostics;

namespace renveDor.DataHandling
{
  public class RelayCommand : ICommand
  {
    // MVVM Command class
    #region FIELDS

    private readonly Action<object> _execute;
    private readonly Predicate<object> _canExecute;

    #endregion // FIELDS

    #region CONSTRUCTORS 

    public RelayCommand(Action<object> execute)
      : this(execute, null)
    {
    }

    public RelayCommand(Action<object> execute, Predicate<object> canExecute)
    {
      if (execute == null)
      {
        throw new ArgumentNullException("execute");
      }

      _execute = execute;
      _canExecute = canExecute;
    }

    #endregion // CONSTRUCTORS 

    #region ICommand Members 

    [DebuggerStepThrough]
    public bool CanExecute(object parameter)
    {
      return _canExecute == null || _canExecute(parameter);
    }

    public event EventHandler CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    /// <summary>
    /// Does not check CanExecute itself.
    /// </summary>
    public void Execute(object parameter)
    {
      _execute(parameter);
    }

    #endregion
  }
}
