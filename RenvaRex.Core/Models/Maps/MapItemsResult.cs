namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Map pins of a region with the number of posts in it.
/// </summary>
public class MapItemsResult
{
    public IList<MapItem> Items { get; set; }

    public int PostsCount { get; set; }
}
