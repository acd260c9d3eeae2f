// Stand-in for MvvmCross (not served by NuGet here): the synchronous typed command.
namespace MvvmCross.Commands;

public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
{
    private readonly Action<T> _execute;
    private readonly Func<T, bool> _canExecute;

    public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
    {
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    public bool CanExecute(object parameter) => CanExecute(parameter == null ? default : (T)parameter);

    public bool CanExecute() => CanExecute(null);

    public bool CanExecute(T parameter) => _canExecute == null || _canExecute(parameter);

    public void Execute(object parameter) => Execute(parameter == null ? default : (T)parameter);

    public void Execute() => Execute(null);

    /// <summary>
    /// Runs only when CanExecute is true.
    /// </summary>
    public void Execute(T parameter)
    {
        if (CanExecute(parameter))
        {
            _execute(parameter);
        }
    }
}
