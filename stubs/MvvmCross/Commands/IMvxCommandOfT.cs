// Stand-in for MvvmCross (not served by NuGet here): the typed command contract.
namespace MvvmCross.Commands;

public interface IMvxCommand<T> : IMvxCommand
{
    void Execute(T parameter);

    bool CanExecute(T parameter);
}
