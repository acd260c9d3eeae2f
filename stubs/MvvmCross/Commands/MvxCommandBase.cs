// Stand-in for MvvmCross (not served by NuGet here): the command base that raises CanExecuteChanged.
namespace MvvmCross.Commands;

public abstract class MvxCommandBase
{
    public event EventHandler CanExecuteChanged;

    /// <summary>
    /// Raised synchronously on the calling thread.
    /// </summary>
    public void RaiseCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
