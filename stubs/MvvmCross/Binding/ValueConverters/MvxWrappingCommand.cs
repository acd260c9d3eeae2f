// Stand-in for MvvmCross (not served by NuGet here): a command that runs another with a fixed parameter.
using System.Windows.Input;

namespace MvvmCross.Binding.ValueConverters;

internal class MvxWrappingCommand : ICommand
{
    private readonly ICommand _wrapped;
    private readonly object _commandParameterOverride;

    public MvxWrappingCommand(ICommand wrapped, object commandParameterOverride)
    {
        _wrapped = wrapped;
        _commandParameterOverride = commandParameterOverride;
    }

    public event EventHandler CanExecuteChanged
    {
        add => _wrapped.CanExecuteChanged += value;
        remove => _wrapped.CanExecuteChanged -= value;
    }

    public bool CanExecute(object parameter) => _wrapped.CanExecute(_commandParameterOverride);

    public void Execute(object parameter) => _wrapped.Execute(_commandParameterOverride);
}
