using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

/// <summary>
/// Section header in tackle gear and gear search lists.
/// </summary>
public class TackleGearHeaderItemViewModel : IFAItem, ISearchResultItem, ITackleGearItemViewModel
{
    public TackleGearHeaderItemViewModel(string title)
    {
        Title = title;
    }

    public string Title { get; }
}
