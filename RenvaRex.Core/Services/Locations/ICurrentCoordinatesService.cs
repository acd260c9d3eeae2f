/*
 * Starts watching location from a request and measures distance between coordinates; because it is
 * IDisposable, its holder must dispose it.
 */
using System;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services.Locations;

public interface ICurrentCoordinatesService : IDisposable
{
    void WatchLocation(CurrentCoordinatesRequest request);

    double CalculateDistance(Coordinate from, Coordinate to);
}
