// Stand-in for MvvmCross (not served by NuGet here): the synchronous command.
namespace MvvmCross.Commands;

public class MvxCommand : MvxCommandBase, IMvxCommand
{
    private readonly Action _execute;
    private readonly Func<bool> _canExecute;

    public MvxCommand(Action execute, Func<bool> canExecute = null)
    {
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

    public bool CanExecute() => CanExecute(null);

    /// <summary>
    /// Runs only when CanExecute is true.
    /// </summary>
    public void Execute(object parameter)
    {
        if (CanExecute(parameter))
        {
            _execute();
        }
    }

    public void Execute() => Execute(null);
}
