using System.Collections.Generic;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// One entry of a Google Maps style JSON: the feature and element it targets and its stylers,
/// each a set of key/value rules such as color: #aabbcc.
/// </summary>
public class MapStyleFeature
{
    public string FeatureType { get; set; }
    public string ElementType { get; set; }
    public IList<Dictionary<string, string>> Stylers { get; set; }
}
