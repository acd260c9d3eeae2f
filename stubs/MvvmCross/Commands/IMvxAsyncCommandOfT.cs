// Stand-in for MvvmCross (not served by NuGet here): the awaitable typed command contract.
namespace MvvmCross.Commands;

public interface IMvxAsyncCommand<T> : IMvxCommand<T>
{
    Task ExecuteAsync(T parameter);
}
