// Stand-in for MvvmCross (not served by NuGet here): a task wrapper that notifies when it ends.
using System.ComponentModel;

namespace MvvmCross.ViewModels;

/// <summary>
/// Watches a task: once it ends, PropertyChanged is raised for all properties and a failure goes
/// to onException (the watcher does not rethrow it; awaiting Task still throws it).
/// </summary>
public sealed class MvxNotifyTask : INotifyPropertyChanged
{
    private readonly Action<Exception> _onException;

    private MvxNotifyTask(Task task, Action<Exception> onException)
    {
        Task = task;
        _onException = onException;
        TaskCompleted = MonitorTaskAsync(task);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public Task Task { get; }

    public Task TaskCompleted { get; }

    public bool IsCompleted => Task.IsCompleted;

    public bool IsNotCompleted => !Task.IsCompleted;

    public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;

    public bool IsFaulted => Task.IsFaulted;

    public string ErrorMessage => Task.Exception?.InnerException?.Message;

    public static MvxNotifyTask Create(Func<Task> asyncAction, Action<Exception> onException = null)
    {
        Task task;
        try
        {
            task = asyncAction();
        }
        catch (Exception exception)
        {
            task = Task.FromException(exception);
        }

        return new MvxNotifyTask(task, onException);
    }

    private async Task MonitorTaskAsync(Task task)
    {
        try
        {
            await task.ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            _onException?.Invoke(exception);
        }
        finally
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
