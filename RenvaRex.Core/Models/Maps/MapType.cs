namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Base map drawn under the pins and layers. Standard is 0, the default.
/// </summary>
public enum MapType
{
    Standard,
    Hybrid,
    Satellite,
    Satellite3D,
    GEBCO,
    USGSNationalMap,
}
