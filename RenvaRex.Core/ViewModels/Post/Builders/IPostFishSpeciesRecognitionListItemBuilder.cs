/*
 * Creates and updates fish species list items that carry a percentage and a selection flag. The
 * update takes the same values as the create, so an existing item can be refreshed in place.
 */
using RenvaRex.Core.Lists.Builders;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Post.Items;

namespace RenvaRex.Core.ViewModels.Post.Builders;

public interface IPostFishSpeciesRecognitionListItemBuilder : IGenericListItemBuilder
{
    FishSpeciesWithPercentageListItem CreateFishSpeciesWithPercentageListItem(string id, string name, Media photo, float percentage, bool isSelected);
    void UpdateFishSpeciesWithPercentageListItem(FishSpeciesWithPercentageListItem fishSpeciesWithPercentageListItem, string id, string name, Media photo, float percentage, bool isSelected);
}
