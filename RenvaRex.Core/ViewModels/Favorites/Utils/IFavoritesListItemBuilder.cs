/*
 * Turns a FavoriteModel into a list row. BuildDataItem yields an FAListDataItem for a given entity
 * type, and BuildGearDataItem yields a GearSummaryItemViewModel with an optional tackle box
 * toggle. Both take the list mode, the caller's detail command and menu action, and
 * listItemHashFactorId.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Favorites.Utils;

public interface IFavoritesListItemBuilder
{
    FAListDataItem BuildDataItem(FavoriteModel favorite, EntityType entity, ListMode listMode, IMvxCommand<FAListDataItem> showDetailCommand, Action<IId> menuAction, int listItemHashFactorId);
    GearSummaryItemViewModel BuildGearDataItem(FavoriteModel favorite, ListMode listMode, bool showAddToMyTackleBoxToggle, IMvxCommand<ITackleGearItemViewModel> addRemoveToMyTackleBoxCommand, IMvxCommand<ITackleGearItemViewModel> showDetailCommand, Action<IId> menuAction, int listItemHashFactorId);
}
