/*
 * A fish species entry of the discover lists, with a photo, a catch count and an optional follow
 * state.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class SpeciesDiscoveryItem : DiscoveryItem
{
    public Media Photo { get; set; }
    public int? CatchesCount { get; set; }
    public bool? IsFollowing { get; set; }
}
