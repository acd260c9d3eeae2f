using System;
using System.Globalization;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services.Locations;

/// <summary>
/// Locations that need no new GPS fix: the last fix (kept in memory with the GPS settings that
/// produced it, and in preferences so that it outlives the app), and the centre of the user's
/// fishing region.
/// </summary>
public class NonCurrentCoordinatesService : INonCurrentCoordinatesService
{
    private const string LAST_KNOWN_KEY = "LastKnownLocation";

    private readonly IPreferences _preferences;
    private readonly object _lock = new();
    private NativeLocationResponse _lastKnown;
    private GPSRequestSettings _lastSettings;

    public NonCurrentCoordinatesService(IPreferences preferences)
    {
        _preferences = preferences;
    }

    /// <summary>
    /// The last fix, when it is not older than timeout (any age without one); null otherwise.
    /// </summary>
    public Coordinate GetLastKnownLocation(TimeSpan? timeout)
    {
        var coordinate = LastKnownCoordinate();
        if (coordinate == null)
        {
            return null;
        }

        if (timeout.HasValue && timeout.Value != TimeSpan.MaxValue && (coordinate.UtcDateTime == null || DateTime.UtcNow - coordinate.UtcDateTime.Value > timeout.Value))
        {
            return null;
        }

        return coordinate;
    }

    public void SetLastKnown(NativeLocationResponse response, GPSRequestSettings gpsRequest)
    {
        if (response?.Coordinates == null)
        {
            return;
        }

        lock (_lock)
        {
            _lastKnown = response;
            _lastSettings = gpsRequest?.Clone();
        }

        var c = response.Coordinates;
        _preferences.SetString(LAST_KNOWN_KEY, string.Join(";",
            c.Latitude.ToString(CultureInfo.InvariantCulture),
            c.Longitude.ToString(CultureInfo.InvariantCulture),
            response.AccuracyInMeters.ToString(CultureInfo.InvariantCulture),
            (c.UtcDateTime ?? DateTime.UtcNow).Ticks.ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// The cached fix when the request takes the cache and it is recent (and, unless
    /// ignoreAccuracy, was made with settings at least as good as the request's); else the region
    /// when the request takes it first; else, for a request that may not use GPS, its fallback.
    /// Null means a GPS fix is needed.
    /// </summary>
    public LocationResponse GetNonCurrentLocation(LocationRequest request, bool ignoreAccuracy = false)
    {
        if (request.UseCacheBeforeGPS)
        {
            var cached = GetLastKnownLocation(request.CacheExpirationTime);
            if (cached != null && (ignoreAccuracy || IsLastRequestEnough(request.GPSSettings)))
            {
                return LastKnownResponse(cached);
            }
        }

        if (request.RegionBeforeGPS)
        {
            var region = RegionCoordinate();
            if (region != null)
            {
                return new LocationResponse(ResponseType.Region, region, 0, 0, 0, 0);
            }
        }

        return request.CanUseGPS ? null : GetFallbackLocation(request);
    }

    /// <summary>
    /// The last fix of any age, then the region, as far as the request allows; Failed without
    /// either.
    /// </summary>
    public LocationResponse GetFallbackLocation(LocationRequest request)
    {
        if (request.CanFallbackToLastKnown)
        {
            var lastKnown = LastKnownCoordinate();
            if (lastKnown != null)
            {
                return LastKnownResponse(lastKnown);
            }
        }

        if (request.CanFallbackToRegion)
        {
            var region = RegionCoordinate();
            if (region != null)
            {
                return new LocationResponse(ResponseType.Region, region, 0, 0, 0, 0);
            }
        }

        return LocationResponse.Failed;
    }

    /// <summary>
    /// True when the last fix came from settings equal to or better than gpsSettings (any fix
    /// will do for a request without settings).
    /// </summary>
    public bool IsLastRequestEnough(GPSRequestSettings gpsSettings)
    {
        lock (_lock)
        {
            if (_lastKnown == null || _lastSettings == null)
            {
                return false;
            }

            return gpsSettings == null || _lastSettings.Equals(gpsSettings) || _lastSettings.CompareTo(gpsSettings) > 0;
        }
    }

    private LocationResponse LastKnownResponse(Coordinate coordinate)
    {
        lock (_lock)
        {
            return _lastKnown != null && ReferenceEquals(_lastKnown.Coordinates, coordinate)
                ? new LocationResponse(ResponseType.LastKnown, coordinate, _lastKnown.Speed, _lastKnown.SpeedAccuracy, _lastKnown.Course, _lastKnown.CourseAccuracy)
                : new LocationResponse(ResponseType.LastKnown, coordinate, 0, 0, 0, 0);
        }
    }

    /// <summary>
    /// The fix in memory, else the one kept in preferences.
    /// </summary>
    private Coordinate LastKnownCoordinate()
    {
        lock (_lock)
        {
            if (_lastKnown != null)
            {
                return _lastKnown.Coordinates;
            }
        }

        var stored = _preferences.GetString(LAST_KNOWN_KEY, null)?.Split(';');
        if (stored == null || stored.Length != 4
            || !double.TryParse(stored[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
            || !double.TryParse(stored[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude)
            || !double.TryParse(stored[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var accuracy)
            || !long.TryParse(stored[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out var ticks))
        {
            return null;
        }

        return new Coordinate(latitude, longitude) { AccuracyInMeters = accuracy, UtcDateTime = new DateTime(ticks, DateTimeKind.Utc) };
    }

    private Coordinate RegionCoordinate()
    {
        var region = _preferences.IsRegionSet ? _preferences.FishingRegion : null;
        return region == null ? null : new Coordinate(region.Latitude, region.Longitude);
    }
}
