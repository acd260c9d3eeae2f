namespace RenvaRex.Core.ViewModels.Maps.Data;

/// <summary>
/// How many entities of each kind the discover endpoint found in a map region.
/// </summary>
public class DiscoverItemCount
{
    public int Posts { get; set; }
    public int BodiesOfWater { get; set; }
    public int FishSpecies { get; set; }
    public int Anglers { get; set; }
    public int Buoys { get; set; }
    public int Gauges { get; set; }
    public int AccessPoints { get; set; }
    public int UnderwaterStructures { get; set; }
}
