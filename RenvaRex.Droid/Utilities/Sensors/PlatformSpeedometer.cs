/*
 * Reports speed readings by subscribing a location callback to the fused location provider. Start
 * returns at once, and the asynchronous part requests high-accuracy updates delivered on the main
 * looper, then ties their removal to the token. The callback passes on the speed of each fix that
 * has one. Failures while requesting updates are logged, not thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Gms.Location;
using Android.OS;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Sensors;

namespace RenvaRex.Droid.Utilities.Sensors
{
    /// <summary>
    /// The device's speed from the fused location provider's fixes, about one a second, until the
    /// token is cancelled; a fix without a speed is skipped. The caller checks that location is on
    /// and granted.
    /// </summary>
    public class PlatformSpeedometer : ISpeedometer
    {
        private const long IntervalMilliseconds = 1000;

        private readonly ILog _log;

        public PlatformSpeedometer(ILog log)
        {
            _log = log;
        }

        /// <summary>
        /// Start does not wait: StartAsync is async void, so the caller cannot await it and its
        /// failures show up only in the log.
        /// </summary>
        public void Start(CancellationToken cancellationToken, Action<float> onSpeedChanged)
        {
            StartAsync(cancellationToken, onSpeedChanged);
        }

        private async void StartAsync(CancellationToken cancellationToken, Action<float> onSpeedChanged)
        {
            try
            {
                // Checked before subscribing, so a token that is already cancelled starts no
                // updates at all.
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                var client = LocationServices.GetFusedLocationProviderClient(Android.App.Application.Context);
                var callback = new SpeedCallback(onSpeedChanged);
                var request = new LocationRequest.Builder(LocationRequest.PriorityHighAccuracy, IntervalMilliseconds).Build();
                await client.RequestLocationUpdatesAsync(request, callback, Looper.MainLooper);
                // Register runs the removal at once if the token was cancelled during the await
                // above, so updates are still removed in that case.
                cancellationToken.Register(() => client.RemoveLocationUpdates(callback));
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }
        }

        private class SpeedCallback : LocationCallback
        {
            private readonly Action<float> _onSpeedChanged;

            public SpeedCallback(Action<float> onSpeedChanged)
            {
                _onSpeedChanged = onSpeedChanged;
            }

            public override void OnLocationResult(LocationResult result)
            {
                // A null result or null list is treated as empty; one result can carry several
                // fixes, and each one with a speed is reported in order.
                foreach (var location in result?.Locations ?? Array.Empty<Android.Locations.Location>())
                {
                    if (location.HasSpeed)
                    {
                        _onSpeedChanged(location.Speed);
                    }
                }
            }
        }
    }
}
