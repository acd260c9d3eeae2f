namespace RenvaRex.Core.Models.Groups;

/// <summary>
/// One page of group search results.
/// </summary>
public class GroupSearchResult
{
    public IList<GroupSearchModel> Items { get; set; }
}
