namespace RenvaRex.Core.Services.Locations;

/// <summary>
/// A request handed to the current coordinates service to watch the device position. The service
/// passes every fix to OnLocation and calls OnTimeout when no good enough fix came within
/// Settings.Timeout; the request says when it is done and raises Stopped once, after which the
/// service drops it. Each fix is also stored as the last known location.
/// </summary>
public abstract class CurrentCoordinatesRequest
{
    private readonly INonCurrentCoordinatesService _nonCurrentService;
    private int _stopped;

    protected CurrentCoordinatesRequest(INonCurrentCoordinatesService nonCurrentService, GPSRequestSettings settings, CancellationToken cancellationToken)
    {
        _nonCurrentService = nonCurrentService;
        Settings = settings;
        CancellationToken = cancellationToken;
    }

    public GPSRequestSettings Settings { get; }

    public CancellationToken CancellationToken { get; }

    public bool IsStopped => Volatile.Read(ref _stopped) != 0;

    /// <summary>
    /// Raised once when the request has ended: done, timed out or cancelled.
    /// </summary>
    public event Action<CurrentCoordinatesRequest> Stopped;

    /// <summary>
    /// Hands a fix to the request. Returns true when the request is finished and should get no more
    /// fixes.
    /// </summary>
    public bool OnLocation(NativeLocationResponse response)
    {
        if (IsStopped)
            return true;

        if (CancellationToken.IsCancellationRequested)
        {
            OnStopped(false);
            return true;
        }

        _nonCurrentService?.SetLastKnown(response, Settings);

        if (!HandleLocation(response))
            return false;

        OnStopped(false);
        return true;
    }

    /// <summary>
    /// Ends the request because no good enough fix came in time.
    /// </summary>
    public void OnTimeout() => OnStopped(true);

    /// <summary>
    /// Handles one fix; returns true when the request is done.
    /// </summary>
    protected abstract bool HandleLocation(NativeLocationResponse response);

    /// <summary>
    /// Called once when the request ends; timedOut is true when no good enough fix came in time.
    /// </summary>
    protected virtual void HandleStopped(bool timedOut)
    {
    }

    protected void OnStopped(bool timedOut)
    {
        if (Interlocked.Exchange(ref _stopped, 1) != 0)
            return;

        HandleStopped(timedOut);
        Stopped?.Invoke(this);
    }

    /// <summary>
    /// True when the fix is within the accuracy radius the requested accuracy level asks for:
    /// 500 m low, 100 m medium, 20 m high, 50 m driving.
    /// </summary>
    protected bool IsAccurateEnough(NativeLocationResponse response)
        => response != null && response.AccuracyInMeters <= RequiredAccuracyInMeters(Settings?.Accuracy ?? LocationAccuracy.LowAccuracy);

    protected LocationResponse ToResponse(NativeLocationResponse response, bool isRunning)
        => new LocationResponse(ResponseType.Current, response.Coordinates, response.Speed, response.SpeedAccuracy,
            response.Course, response.CourseAccuracy, isRunning);

    private static double RequiredAccuracyInMeters(LocationAccuracy accuracy) => accuracy switch
    {
        LocationAccuracy.HighAccuracy => 20,
        LocationAccuracy.Driving => 50,
        LocationAccuracy.MediumAccuracy => 100,
        _ => 500,
    };
}
