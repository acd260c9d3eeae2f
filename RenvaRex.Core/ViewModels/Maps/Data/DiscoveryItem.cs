using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Locations;

namespace RenvaRex.Core.ViewModels.Maps.Data;

/// <summary>
/// One entity returned by a discover list; each kind adds its own fields.
/// </summary>
public class DiscoveryItem : ILocationEntity
{
    public string Id { get; set; }
    public string Name { get; set; }
    public EntityType Type { get; set; }
    public bool IsFavorite { get; set; }
    public LocationInfo LocationInfo { get; set; }
    public float? Distance { get; set; }
}
