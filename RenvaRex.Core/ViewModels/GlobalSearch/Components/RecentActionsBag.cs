using RenvaRex.Core.ViewModels.GlobalSearch.Data;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Components;

/// <summary>
/// Actions of the recently used rows: removing a row from the recent list and selecting it.
/// </summary>
public class RecentActionsBag
{
    public RecentActionsBag(Func<IGlobalSearchRecentListItem, Task> removeAction, Func<IGlobalSearchRecentListItem, Task> selectedAction)
    {
        RemoveAction = removeAction;
        SelectedAction = selectedAction;
    }

    public Func<IGlobalSearchRecentListItem, Task> RemoveAction { get; }

    public Func<IGlobalSearchRecentListItem, Task> SelectedAction { get; }
}
