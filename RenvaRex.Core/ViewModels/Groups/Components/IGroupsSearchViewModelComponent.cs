/*
 * A group search component for GroupsViewModel that also exposes its search results as a list.
 */
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Groups.Components;

public interface IGroupsSearchViewModelComponent : ISearchViewModelComponent<GroupsViewModel, GroupSearchArgs>
{
    IList<GroupSearchModel> SearchResult { get; }
}
