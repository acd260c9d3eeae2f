using System.Windows.Input;

namespace RenvaRex.Core.Utilities.Extensions;

public static class CommandExtensions
{
    /// <summary>
    /// Runs the command only when it is set and can execute with the parameter.
    /// </summary>
    public static void ExecuteIfPossible(this ICommand command, object parameter = null)
    {
        if (command?.CanExecute(parameter) == true)
            command.Execute(parameter);
    }

    /// <summary>
    /// Runs the typed command only when it is set and can execute with the parameter.
    /// </summary>
    public static void ExecuteIfPossible<T>(this IMvxCommand<T> command, T parameter)
    {
        if (command?.CanExecute(parameter) == true)
            command.Execute(parameter);
    }
}
