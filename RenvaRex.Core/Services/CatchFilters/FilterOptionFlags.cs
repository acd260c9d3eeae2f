namespace RenvaRex.Core.Services.CatchFilters;

/// <summary>
/// Which filter option lists to ask for; flags, so several lists can be asked for at once.
/// </summary>
[Flags]
public enum FilterOptionFlags
{
    None = 0,
    FishSpecies = 1,
    BodiesOfWater = 2,
    TackleGearProducts = 4,
    WaypointTypes = 8,
    FishingTechniques = 16
}
