// Stand-in for MvvmCross (not served by NuGet here): the command contract.
using System.Windows.Input;

namespace MvvmCross.Commands;

public interface IMvxCommand : ICommand
{
    void RaiseCanExecuteChanged();

    void Execute();

    bool CanExecute();
}
