using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services.Locations;

/// <summary>
/// Waits for one fix accurate enough for the request's GPS settings. If the watch stops first
/// (timeout or cancellation), the best fix received is the result, or null when none came.
/// </summary>
public class SingleCoordinateRequest : CurrentCoordinatesRequest
{
    private readonly TaskCompletionSource<Coordinate> _result =
        new TaskCompletionSource<Coordinate>(TaskCreationOptions.RunContinuationsAsynchronously);
    private NativeLocationResponse _best;

    public SingleCoordinateRequest(INonCurrentCoordinatesService nonCurrentService, LocationRequest request, CancellationToken cancellationToken)
        : base(nonCurrentService, request.GPSSettings, cancellationToken)
    {
        cancellationToken.Register(() => OnStopped(false));
    }

    public Task<Coordinate> ResultAsync() => _result.Task;

    protected override bool HandleLocation(NativeLocationResponse response)
    {
        if (_best == null || response.AccuracyInMeters < _best.AccuracyInMeters)
            _best = response;

        if (!IsAccurateEnough(response))
            return false;

        _result.TrySetResult(response.Coordinates);
        return true;
    }

    protected override void HandleStopped(bool timedOut) => _result.TrySetResult(_best?.Coordinates);
}
