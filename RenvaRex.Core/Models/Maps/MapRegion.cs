using RenvaRex.Core.Models;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// Visible map bounds: Lat1/Long1 is one corner, Lat2/Long2 the opposite one. Equal when all four
/// bounds are equal, so search arguments over the same region compare equal.
/// </summary>
public class MapRegion
{
    public double Lat1 { get; set; }
    public double Long1 { get; set; }
    public double Lat2 { get; set; }
    public double Long2 { get; set; }

    /// <summary>
    /// The middle of the region, halfway between the two corners.
    /// </summary>
    public Coordinate Center => new Coordinate((Lat1 + Lat2) / 2, (Long1 + Long2) / 2);

    public override bool Equals(object obj) =>
        obj is MapRegion other
        && Lat1 == other.Lat1
        && Long1 == other.Long1
        && Lat2 == other.Lat2
        && Long2 == other.Long2;

    public override int GetHashCode() => System.HashCode.Combine(Lat1, Long1, Lat2, Long2);
}
