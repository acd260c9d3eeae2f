// Stand-in for MvvmCross (not served by NuGet here): the awaitable main-thread dispatcher contract.
namespace MvvmCross.Base;

public interface IMvxMainThreadAsyncDispatcher : IMvxMainThreadDispatcher
{
    Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);

    Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
}
