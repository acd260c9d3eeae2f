/*
 * Creates a multi-catch list item from a Catch post, with Catch aliased to the post model, and
 * updates it in place later. The update methods take the item and the post separately. They also
 * take flags for water or species detection in progress and for no species found.
 */
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.ViewModels.Post.Items;
using Catch = RenvaRex.Core.Models.Post.Catch;

namespace RenvaRex.Core.ViewModels.Post.Builders;

public interface IMultiCatchListItemBuilder
{
    MultiCatchListItem Create(Catch post, MultiCatchListItemActions MultiCatchListItemActions);
    void UpdateLocation(MultiCatchListItem multiCatchListItem, Catch post, bool isDetectingWater);
    void UpdateSpecies(MultiCatchListItem multiCatchListItem, Catch post, bool isDetectingFishSpecies, bool hasDetectedNoFishSpecies);
    void UpdateDate(MultiCatchListItem multiCatchListItem, Catch post);
    void UpdateExtraDetails(MultiCatchListItem multiCatchListItem, Catch post);
}
