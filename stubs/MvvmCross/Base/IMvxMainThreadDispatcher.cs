// Stand-in for MvvmCross (not served by NuGet here): the main-thread dispatcher contract.
namespace MvvmCross.Base;

public interface IMvxMainThreadDispatcher
{
    bool RequestMainThreadAction(Action action, bool maskExceptions = true);

    bool IsOnMainThread { get; }
}
