/*
 * Builds a join request row from a GroupMember with async decline and approve handlers and a menu
 * action.
 */
using RenvaRex.Core.Models.Groups;

namespace RenvaRex.Core.ViewModels.Groups.Utils;

public interface IGroupRequestListItemBuilder
{
    GroupRequestListItem Build(GroupMember joinRequest, Func<GroupRequestListItem, Task> decline, Func<GroupRequestListItem, Task> approve, Action<GroupRequestListItem> menu);
}
