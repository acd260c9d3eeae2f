// Stand-in for MvvmCross (not served by NuGet here): the awaitable typed command.
namespace MvvmCross.Commands;

/// <summary>
/// Unlike the MvvmCross MvxAsyncCommand&lt;T&gt;, this stub accepts no cancellation-token delegate
/// and has no Cancel.
/// </summary>
public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
{
    private readonly Func<T, Task> _execute;
    private readonly Func<T, bool> _canExecute;

    public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
        : base(allowConcurrentExecutions)
    {
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    public Task ExecuteAsync(T parameter) => ExecuteAsync(parameter, false);

    public void Execute(T parameter) => Execute((object)parameter);

    public bool CanExecute(T parameter) => CanExecute((object)parameter);

    protected override bool CanExecuteImpl(object parameter) => _canExecute == null || _canExecute(Cast(parameter));

    protected override Task ExecuteAsyncImpl(object parameter) => _execute(Cast(parameter)) ?? Task.CompletedTask;

    private static T Cast(object parameter) => parameter == null ? default : (T)parameter;
}
