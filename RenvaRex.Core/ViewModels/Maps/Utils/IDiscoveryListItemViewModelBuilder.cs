/*
 * Builds a DiscoveryListItemViewModel from a DiscoveryItem, taking async favorite, follow and
 * detail actions that each receive the built view model.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IDiscoveryListItemViewModelBuilder
{
    DiscoveryListItemViewModel Build(DiscoveryItem item,
        Func<DiscoveryListItemViewModel, Task> favoriteAction,
        Func<DiscoveryListItemViewModel, Task> followAction,
        Func<DiscoveryListItemViewModel, Task> showDetailAction);
}
