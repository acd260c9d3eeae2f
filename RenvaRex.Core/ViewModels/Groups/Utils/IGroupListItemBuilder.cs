using RenvaRex.Core.Models.Groups;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

/// <summary>
/// Builds and refreshes group cards.
/// </summary>
public interface IGroupListItemBuilder : IItemBuilder<GroupListItem, IReadonlyGroup>
{
}
