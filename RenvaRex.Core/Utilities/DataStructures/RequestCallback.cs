using RenvaRex.Core.Services.Locations;

namespace RenvaRex.Core.Utilities.DataStructures
{
    /// <summary>
    /// A location watcher's registration: the accuracy it needs, what to call with each location,
    /// and what to call once it is removed. Dispose releases the delegates, so a removed callback
    /// keeps nothing alive.
    /// </summary>
    public class RequestCallback<TLocationType> : IDisposable
    {
        public RequestCallback(GPSRequestSettings requestSettings, Action<TLocationType> action, Action stopped = null)
        {
            RequestSettings = requestSettings;
            Action = action;
            Stopped = stopped;
        }

        public GPSRequestSettings RequestSettings { get; }

        public Action<TLocationType> Action { get; private set; }

        public Action Stopped { get; set; }

        public void Dispose()
        {
            Action = null;
            Stopped = null;
        }
    }
}
