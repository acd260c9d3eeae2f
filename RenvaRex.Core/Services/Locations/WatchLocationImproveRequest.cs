namespace RenvaRex.Core.Services.Locations;

/// <summary>
/// Reports each fix that is more accurate than the ones before, with IsRunning true, until one is
/// accurate enough for the request's GPS settings; that one is reported with IsRunning false. If the
/// watch stops before, the best fix is reported again with IsRunning false.
/// </summary>
public class WatchLocationImproveRequest : CurrentCoordinatesRequest
{
    private readonly Action<LocationResponse> _callback;
    private NativeLocationResponse _best;

    public WatchLocationImproveRequest(INonCurrentCoordinatesService nonCurrentService, LocationRequest request,
        Action<LocationResponse> callback, CancellationToken cancellationToken)
        : base(nonCurrentService, request.GPSSettings, cancellationToken)
    {
        _callback = callback;
    }

    protected override bool HandleLocation(NativeLocationResponse response)
    {
        if (_best != null && response.AccuracyInMeters >= _best.AccuracyInMeters)
            return false;

        _best = response;
        var done = IsAccurateEnough(response);
        _callback?.Invoke(ToResponse(response, !done));
        return done;
    }

    protected override void HandleStopped(bool timedOut)
    {
        if (_best != null && !IsAccurateEnough(_best) && !CancellationToken.IsCancellationRequested)
            _callback?.Invoke(ToResponse(_best, false));
    }
}
