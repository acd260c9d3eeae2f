using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.Services.DataProvider.Requests;

/// <summary>
/// The values a catch filter can take, per field, with their catch counts. Only the fields asked
/// for with FilterOptionFlags are filled.
/// </summary>
public class FieldFilterOptions
{
    public List<FishSpeciesCatchStatsModel> FishSpecies { get; set; }

    public List<BodyOfWaterCatchStatsModel> BodiesOfWater { get; set; }

    public List<TackleGearCatchStatsModel> TackleGearProducts { get; set; }

    public List<TechniqueCatchStatsModel> FishingTechniques { get; set; }

    public List<WaypointCatchStatsModel> WaypointTypes { get; set; }
}
