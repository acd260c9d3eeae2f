using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Suggestions;

/// <summary>
/// A mention suggestion for a body of water.
/// </summary>
public class BodyOfWaterEntitySuggestionSearchItem : SuggestionModel
{
    public string Id { get; set; }

    public string Name { get; set; }

    public Media Photo { get; set; }

    public LocationInfo LocationInfo { get; set; }

    /// <summary>
    /// Distance from the user, in meters; null when unknown.
    /// </summary>
    public double? Distance { get; set; }
}
