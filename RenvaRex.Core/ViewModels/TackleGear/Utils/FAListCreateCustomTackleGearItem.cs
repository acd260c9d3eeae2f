using MvvmCross.Commands;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

/// <summary>
/// The row at the end of a gear list that offers to create a custom product.
/// </summary>
public class FAListCreateCustomTackleGearItem : IFAItem, ITackleGearItemViewModel, ISearchResultItem
{
    public FAListCreateCustomTackleGearItem(IMvxAsyncCommand createCustomTackleGearCommand)
    {
        CreateCustomTackleGearCommand = createCustomTackleGearCommand;
    }

    public IMvxAsyncCommand CreateCustomTackleGearCommand { get; }
}
