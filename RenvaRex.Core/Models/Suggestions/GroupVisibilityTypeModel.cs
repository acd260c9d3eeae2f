namespace RenvaRex.Core.Models.Suggestions;

/// <summary>
/// Visibility of a suggested group; Undefined when the search result does not say. The member
/// name is what the subtitle shows.
/// </summary>
public enum GroupVisibilityTypeModel
{
    Undefined = 0,
    Public = 1,
    Private = 2
}
