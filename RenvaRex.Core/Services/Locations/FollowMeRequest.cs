namespace RenvaRex.Core.Services.Locations;

/// <summary>
/// Reports every fix, with speed and course, until cancelled. When the watch stops because no fix
/// came within the GPS timeout, onGpsTimeout is called so the caller can start a new watch.
/// </summary>
public class FollowMeRequest : CurrentCoordinatesRequest
{
    private readonly Action<LocationResponse> _callback;
    private readonly Action _onGpsTimeout;

    public FollowMeRequest(INonCurrentCoordinatesService nonCurrentService, LocationRequest request,
        Action<LocationResponse> callback, Action onGpsTimeout, CancellationToken cancellationToken)
        : base(nonCurrentService, request.GPSSettings, cancellationToken)
    {
        _callback = callback;
        _onGpsTimeout = onGpsTimeout;
    }

    protected override bool HandleLocation(NativeLocationResponse response)
    {
        _callback?.Invoke(ToResponse(response, true));
        return false;
    }

    protected override void HandleStopped(bool timedOut)
    {
        if (timedOut && !CancellationToken.IsCancellationRequested)
            _onGpsTimeout?.Invoke();
    }
}
