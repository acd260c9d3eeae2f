using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Suggestions;

/// <summary>
/// A mention suggestion for a group.
/// </summary>
public class GroupEntitySuggestionSearchItem : SuggestionModel
{
    public string Id { get; set; }

    public string Name { get; set; }

    public Media Photo { get; set; }

    public int MembersCount { get; set; }

    public GroupVisibilityTypeModel Visibility { get; set; }
}
