using System.Collections.Generic;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// One page of map search results with the tags the results can be narrowed by.
/// </summary>
public class MapSearchResult
{
    public IList<MapSearchModel> Items { get; set; }
    public IList<string> Tags { get; set; }
}
