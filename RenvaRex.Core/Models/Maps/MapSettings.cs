namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Settings a map view is built with, produced by IMapSettingsBuilder.
/// </summary>
public class MapSettings
{
}
