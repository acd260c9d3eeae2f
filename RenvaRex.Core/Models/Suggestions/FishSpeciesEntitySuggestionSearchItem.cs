using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Suggestions;

/// <summary>
/// A mention suggestion for a fish species.
/// </summary>
public class FishSpeciesEntitySuggestionSearchItem : SuggestionModel
{
    public string Id { get; set; }

    public string Name { get; set; }

    public Media Photo { get; set; }

    public int FollowersCount { get; set; }
}
