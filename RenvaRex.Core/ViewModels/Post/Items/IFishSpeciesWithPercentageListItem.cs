/*
 * Extends a fish species list item with a settable numeric percentage and its display text.
 */
using RenvaRex.Core.Lists.Items.FishSpecies;

namespace RenvaRex.Core.ViewModels.Post.Items
{
    public interface IFishSpeciesWithPercentageListItem : IFishSpeciesListItem
    {
        float Percentage { get; set; }

        string PercentageText { get; set; }
    }
}
