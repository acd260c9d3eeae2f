/*
 * Offers location access in three styles: a synchronous last known Coordinate with an optional
 * timeout, a single awaited LocationResponse, and two void methods, for improving readings and for
 * following, that deliver through a callback and take a token. It also measures the distance
 * between coordinates and reports whether location is enabled and granted.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services.Locations;
public interface ILocationService
{
    Coordinate GetLastKnownLocation(TimeSpan? timeout);

    Task<LocationResponse> GetLocationAsync(LocationRequest request, CancellationToken cancellationToken = default);

    void GetImprovingLocation(LocationRequest request, CancellationToken cancellationToken, Action<LocationResponse> callback);

    void FollowMe(LocationRequest request, CancellationToken cancellationToken, Action<LocationResponse> callback);

    double CalculateDistance(Coordinate from, Coordinate to);

    bool IsEnabledAndGranted { get; }
}
