/*
 * Search component for the profile following list that takes FollowingSearchArgs and looks up a
 * followable entity by id.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Anglers.Components;

public interface IFollowingEntitiesSearchViewModelComponent : ISearchViewModelComponent<AnglerProfileFollowingEntitiesViewModel, FollowingSearchArgs>
{
    IFollowableEntity GetModelById(string id);
}
