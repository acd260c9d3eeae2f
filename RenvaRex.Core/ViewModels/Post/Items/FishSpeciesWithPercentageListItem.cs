/*
 * Adds a confidence fraction and its percent text to a selectable species row, without change
 * notifications.
 */
using RenvaRex.Core.Lists.Items.FishSpecies;

namespace RenvaRex.Core.ViewModels.Post.Items;

public class FishSpeciesWithPercentageListItem : SelectableFishSpeciesListItem, IFishSpeciesWithPercentageListItem
{
    public float Percentage { get; set; }

    public string PercentageText { get; set; }
}
