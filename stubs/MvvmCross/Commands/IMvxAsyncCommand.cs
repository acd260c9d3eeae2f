// Stand-in for MvvmCross (not served by NuGet here): the awaitable command contract.
namespace MvvmCross.Commands;

public interface IMvxAsyncCommand : IMvxCommand
{
    Task ExecuteAsync(object parameter = null);
}
