using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

/// <summary>
/// The row shown at the end of a gear list while the next page loads.
/// </summary>
public class TackleGearLoadingItemViewModel : IFAItem, ISearchResultItem, ITackleGearItemViewModel
{
}
