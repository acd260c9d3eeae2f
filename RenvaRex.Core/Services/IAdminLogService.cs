/*
 * Declares one asynchronous report call per kind of missing item, each sending its own model type
 * and returning either a string or a bool.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Services;

/// <summary>
/// Reports of waters, species, tides and points of interest missing from the app.
/// </summary>
public interface IAdminLogService
{
    Task<string> AdminBodyOfWaterReport(AddMissingBodyOfWaterModel missingBOW, CancellationToken cancellationToken = default);

    Task<bool> AdminFishSpeciesReport(AddMissingSpeciesModel missingSpecies, CancellationToken cancellationToken = default);

    /// <summary>
    /// Unlike the water and species reports, the tide and point-of-interest reports require a
    /// cancellation token.
    /// </summary>
    Task<bool> AdminTideReport(MissingReportTide report, CancellationToken cancellationToken);

    Task<string> AdminPoiReport(MissingReportPoI report, CancellationToken cancellationToken);
}
