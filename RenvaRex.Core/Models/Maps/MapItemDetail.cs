namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Detail of a map item, loaded for the visible region or for one entity.
/// </summary>
public class MapItemDetail
{
}
