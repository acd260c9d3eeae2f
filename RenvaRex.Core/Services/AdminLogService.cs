/*
 * Sends user reports of missing content to the angler API's missingreports routes. Each method
 * builds a URL from BASE_ADDRESS_ANGLERAPI, posts its model through the shared _restApiService and
 * drops the second element of the returned tuple. The body-of-water and point-of-interest reports
 * hand back the response string as it is. The species and tide reports turn it into a bool, which
 * is true when the string is neither null nor empty.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.InterfaceServices;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Services;

public class AdminLogService : BaseRestApiService, IAdminLogService
{
    public AdminLogService(INetworking networking, IRestApiService restService, IJsonService jsonService) 
        : base(networking, restService, jsonService) { }

    public async Task<string> AdminBodyOfWaterReport(AddMissingBodyOfWaterModel missingBOW, CancellationToken cancellationToken)
    {
        var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/missingreports/bodiesofwater";
        var (responseBodyOfWaterReported, _) = await _restApiService.Post<string, AddMissingBodyOfWaterModel>(url, missingBOW, null, true, cancellationToken).ConfigureAwait(false);

        return responseBodyOfWaterReported;
    }

    public async Task<bool> AdminFishSpeciesReport(AddMissingSpeciesModel missingSpecies, CancellationToken cancellationToken)
    {
        var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/missingreports/fishspecies";
        var (data, _) = await _restApiService.Post<string, AddMissingSpeciesModel>(url, missingSpecies, null, true, cancellationToken).ConfigureAwait(false);
        
        return !string.IsNullOrEmpty(data);
    }

    public async Task<bool> AdminTideReport(MissingReportTide report, CancellationToken cancellationToken)
    {
        var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/missingreports/tides";
        var (data, _) = await _restApiService.Post<string, MissingReportTide>(url, report, null, true, cancellationToken).ConfigureAwait(false);
        
        return !string.IsNullOrEmpty(data);
    }

    public async Task<string> AdminPoiReport(MissingReportPoI report, CancellationToken cancellationToken)
    {
        // The route depends on the category, not on the exact value. Any EntityType for which
        // IsAccessPoint() is true posts to the route of EntityType.AccessPoint, and likewise for
        // underwater structures. Any other type throws ArgumentException before a request is made.
        var urlType = report.EntityType.IsAccessPoint()
            ? EntityType.AccessPoint.ToPluralRouteString()
            : report.EntityType.IsUnderwaterStructure()
                ? EntityType.UnderwaterStructure.ToPluralRouteString()
                : throw new ArgumentException($"{report.EntityType} is not a valid type");
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/missingreports/{urlType}";
        var (data, _) = await _restApiService.Post<string, MissingReportPoI>(url, report, null, true, cancellationToken).ConfigureAwait(false);
        
        return data;
    }
}
