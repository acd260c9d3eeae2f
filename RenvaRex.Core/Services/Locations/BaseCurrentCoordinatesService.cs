using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.Services.Locations;

/// <summary>
/// Keeps the requests that watch the device position and drives the platform's location updates
/// for them: it connects when the first request comes, asks for the highest accuracy any request
/// wants, hands every fix to each request, times a request out after its Settings.Timeout, and
/// disconnects once the last request has stopped. TLocation is the platform's location type.
/// </summary>
public abstract class BaseCurrentCoordinatesService<TLocation> : IDisposable
{
    private readonly object _lock = new object();
    private readonly List<CurrentCoordinatesRequest> _requests = new List<CurrentCoordinatesRequest>();
    private GPSRequestSettings _currentSettings;

    /// <summary>
    /// Asks the platform for updates with the accuracy and distance filter of the settings.
    /// </summary>
    protected abstract void UpdateAccuracy(GPSRequestSettings request);

    /// <summary>
    /// Null for a null location.
    /// </summary>
    protected abstract NativeLocationResponse ConvertLocationToResponse(TLocation location);

    /// <summary>
    /// Starts the platform's updates; returns true when they were already running.
    /// </summary>
    protected abstract bool Connect();

    protected abstract void Disconnect();

    /// <summary>
    /// Runs the action on a later pass of the platform's main loop.
    /// </summary>
    protected abstract void PostToNextLoop(Action action);

    public void WatchLocation(CurrentCoordinatesRequest request)
    {
        if (request == null || request.IsStopped)
            return;

        lock (_lock)
        {
            _requests.Add(request);
        }

        request.Stopped += OnRequestStopped;
        // The request may have stopped (cancelled) before the handler was attached.
        if (request.IsStopped)
        {
            OnRequestStopped(request);
            return;
        }

        if (request.Settings != null && request.Settings.Timeout != TimeSpan.MaxValue)
        {
            Task.Delay(request.Settings.Timeout).ContinueWith(_ => request.OnTimeout(), TaskScheduler.Default);
        }

        PostToNextLoop(() =>
        {
            if (Connect())
            {
                UpdateDesiredAccuracy();
            }
        });
    }

    /// <summary>
    /// Hands a fix from the platform to every request still watching.
    /// </summary>
    protected void CoordinatesChanged(TLocation location)
    {
        var response = ConvertLocationToResponse(location);
        if (response == null)
            return;

        CurrentCoordinatesRequest[] requests;
        lock (_lock)
        {
            requests = _requests.ToArray();
        }

        foreach (var request in requests)
        {
            try
            {
                // A finished request raises Stopped, which removes it.
                request.OnLocation(response);
            }
            catch (Exception e)
            {
                RenvaRexLogger.Instance.Exception(e);
            }
        }
    }

    /// <summary>
    /// Asks for the highest settings among the watching requests, when they differ from the ones
    /// asked for last.
    /// </summary>
    protected void UpdateDesiredAccuracy()
    {
        GPSRequestSettings settings;
        lock (_lock)
        {
            settings = _requests.Select(r => r.Settings).Where(s => s != null).Max();
            if (settings == null || settings.Equals(_currentSettings))
                return;

            _currentSettings = settings;
        }

        UpdateAccuracy(settings);
    }

    private void OnRequestStopped(CurrentCoordinatesRequest request)
    {
        request.Stopped -= OnRequestStopped;
        lock (_lock)
        {
            if (!_requests.Remove(request))
                return;
        }

        PostToNextLoop(() =>
        {
            bool isLast;
            lock (_lock)
            {
                // A request that came in meanwhile keeps the updates running.
                isLast = _requests.Count == 0;
                if (isLast)
                    _currentSettings = null;
            }

            if (isLast)
                Disconnect();
            else
                UpdateDesiredAccuracy();
        });
    }

    /// <summary>
    /// Drops every request and stops the platform's updates.
    /// </summary>
    public void Dispose()
    {
        CurrentCoordinatesRequest[] requests;
        lock (_lock)
        {
            requests = _requests.ToArray();
            _requests.Clear();
            _currentSettings = null;
        }

        foreach (var request in requests)
            request.Stopped -= OnRequestStopped;

        Disconnect();
    }
}
