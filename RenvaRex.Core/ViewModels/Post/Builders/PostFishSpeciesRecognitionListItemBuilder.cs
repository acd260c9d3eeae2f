/*
 * Builds and refreshes list rows showing a recognised fish species with its confidence. Create
 * makes an empty item and fills it through the Update method, so both paths set exactly the same
 * fields.
 */
using RenvaRex.Core.Lists.Builders;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Post.Items;

namespace RenvaRex.Core.ViewModels.Post.Builders;

public class PostFishSpeciesRecognitionListItemBuilder : GenericListItemBuilder, IPostFishSpeciesRecognitionListItemBuilder
{
    public FishSpeciesWithPercentageListItem CreateFishSpeciesWithPercentageListItem(string id, string name, Media photo, float percentage, bool isSelected)
    {
        var fishSpeciesWithPercentageListItem = new FishSpeciesWithPercentageListItem();

        UpdateFishSpeciesWithPercentageListItem(fishSpeciesWithPercentageListItem, id, name, photo, percentage, isSelected);

        return fishSpeciesWithPercentageListItem;
    }

    public void UpdateFishSpeciesWithPercentageListItem(FishSpeciesWithPercentageListItem fishSpeciesWithPercentageListItem, string id, string name, Media photo, float percentage, bool isSelected)
    {
        fishSpeciesWithPercentageListItem.Id = id;
        fishSpeciesWithPercentageListItem.Name = name;
        fishSpeciesWithPercentageListItem.Photo = photo;
        fishSpeciesWithPercentageListItem.Percentage = percentage;
        // The percentage is a fraction scaled to a whole percent. For example, 0.876 becomes 87.6,
        // rounds to 88 and gives "88%". Math.Round rounds midpoints to even, so 0.125 becomes
        // 12.5, rounds to 12 and gives "12%".
        fishSpeciesWithPercentageListItem.PercentageText = $"{(int)System.Math.Round(percentage * 100f, 0)}%";
        fishSpeciesWithPercentageListItem.IsSelected = isSelected;
        // Selection is enabled whatever isSelected is, so every row built here can be toggled.
        fishSpeciesWithPercentageListItem.IsSelectionEnabled = true;
    }
}
