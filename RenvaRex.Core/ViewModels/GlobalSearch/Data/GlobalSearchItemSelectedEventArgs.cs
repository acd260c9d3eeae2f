using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Data;

/// <summary>
/// Carries the entity the user picked from a global search list.
/// </summary>
public class GlobalSearchItemSelectedEventArgs : EventArgs
{
    public IReadonlyEntity Item { get; }

    public GlobalSearchItemSelectedEventArgs(IReadonlyEntity item)
    {
        Item = item;
    }
}
