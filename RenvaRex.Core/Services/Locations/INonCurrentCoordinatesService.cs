/*
 * Serves locations without a fresh fix: a last known coordinate, a stored NativeLocationResponse
 * with its GPS settings, and non-current or fallback responses. It can also check whether the last
 * request satisfies given GPS settings.
 */
using System;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services.Locations;

public interface INonCurrentCoordinatesService
{
    Coordinate GetLastKnownLocation(TimeSpan? timeout);

    void SetLastKnown(NativeLocationResponse response, GPSRequestSettings gpsRequest);

    LocationResponse GetNonCurrentLocation(LocationRequest request, bool ignoreAccuracy = false);

    LocationResponse GetFallbackLocation(LocationRequest request);

    bool IsLastRequestEnough(GPSRequestSettings gpsSettings);
}
