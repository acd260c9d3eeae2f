using System.Windows.Input;

namespace RenvaRex.Core.ViewModels.FAList;

/// <summary>
/// A row that is a single action (e.g. invite friends).
/// </summary>
public class FAListCommandItem : IFAItem
{
    public string Title { get; set; }

    public ICommand ActionCommand { get; set; }
}
