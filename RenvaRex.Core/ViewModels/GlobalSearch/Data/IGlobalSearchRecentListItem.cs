/*
 * A list row for a recent global search that keeps the RecentlyUsedSearch it came from and a
 * selection command, along with name, id, media and accessory traits.
 */
using System.Windows.Input;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Preferences;

namespace RenvaRex.Core.ViewModels.GlobalSearch.Data;

public interface IGlobalSearchRecentListItem : IListItem, INamedListItem, IId, ITypeMediaListItem, IAccesoryImageListItem, IAccessoryCommandListItem
{
    RecentlyUsedSearch<MapSearchModel> SourceItem { get; }
    ICommand ItemSelectedCommand { get; }
}
