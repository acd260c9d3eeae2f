// Stand-in for MvvmCross (not served by NuGet here): the awaitable command.
namespace MvvmCross.Commands;

/// <summary>
/// Unlike the MvvmCross MvxAsyncCommand, this stub accepts no cancellation-token delegate and has
/// no Cancel.
/// </summary>
public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
{
    private readonly Func<Task> _execute;
    private readonly Func<bool> _canExecute;

    public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
        : base(allowConcurrentExecutions)
    {
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    public Task ExecuteAsync(object parameter = null) => ExecuteAsync(parameter, false);

    protected override bool CanExecuteImpl(object parameter) => _canExecute == null || _canExecute();

    protected override Task ExecuteAsyncImpl(object parameter) => _execute() ?? Task.CompletedTask;
}
