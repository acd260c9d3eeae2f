using System.Windows.Input;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// The last row of a list: a message with one action, such as adding what the user did not find.
/// </summary>
public class FAListFooterItem : IFAItem
{
    public string Message { get; }
    public string ActionTitle { get; }
    public ICommand ActionCommand { get; }

    public FAListFooterItem(string message, string actionTitle, ICommand actionCommand)
    {
        Message = message;
        ActionTitle = actionTitle;
        ActionCommand = actionCommand;
    }
}
