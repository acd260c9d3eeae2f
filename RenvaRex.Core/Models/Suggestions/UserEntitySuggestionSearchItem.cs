using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Suggestions;

/// <summary>
/// A mention suggestion for an angler.
/// </summary>
public class UserEntitySuggestionSearchItem : SuggestionModel
{
    public string Id { get; set; }

    public string Name { get; set; }

    public Media Photo { get; set; }

    /// <summary>
    /// The angler's @handle, without the @.
    /// </summary>
    public string Handle { get; set; }
}
