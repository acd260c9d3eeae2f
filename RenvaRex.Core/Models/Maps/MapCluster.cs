namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// A group of nearby map items drawn as one marker.
/// </summary>
public class MapCluster
{
}
