using RenvaRex.Core.ViewModels.GlobalSearch.Data;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

/// <summary>
/// The tap actions given to the search rows a builder creates. A null action means the row offers
/// no such command.
/// </summary>
public class SearchActionsBag
{
    public SearchActionsBag(Func<GlobalSearchListItemViewModel, Task> selectedAction, Func<GlobalSearchListItemViewModel, Task> showDetailsAction)
    {
        SelectedAction = selectedAction;
        ShowDetailsAction = showDetailsAction;
    }

    public Func<GlobalSearchListItemViewModel, Task> SelectedAction { get; }

    public Func<GlobalSearchListItemViewModel, Task> ShowDetailsAction { get; }
}
