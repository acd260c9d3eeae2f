using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Report of a point of interest missing from the map: an access point or underwater structure.
/// </summary>
public class MissingReportPoI
{
    public EntityType EntityType { get; set; }
}
