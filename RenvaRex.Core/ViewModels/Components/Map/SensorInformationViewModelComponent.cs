/*
 * Exposes compass heading, speed and a smoothed travel course as bindable properties. StartCompass
 * and StopCompass attach and detach OnCompassChanged and run the compass sensor. TryStartFollowMe
 * starts the speedometer and location following together on one linked cancellation token.
 * StopFollowMe cancels that token and sets Speed to 0. Course is not taken directly from each fix
 * but moved part of the way toward it with a moving average.
 */
using System;
using System.Threading;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities.Compass;
using RenvaRex.Core.Utilities.Sensors;
using RenvaRex.Core.ViewModels.Maps.Data;
using Heading = RenvaRex.Core.ViewModels.Maps.Data.Heading;

namespace RenvaRex.Core.ViewModels.Components.Map
{
    public class SensorInformationViewModelComponent : BaseViewModelComponent, ISensorInformationViewModelComponent
    {
        /// <summary>
        /// Weight given to each new course reading in the moving average, so a new fix contributes
        /// 20% and the previous course 80%.
        /// </summary>
        private const float LOCATION_EMA_ALPHA = 0.2f;

        private const string TRACE_CATEGORY_LOCATION_SERVICES = "Location Services";

        private readonly ICompass _compass;

        private readonly ILocationService _locationService;

        private readonly ISpeedometer _speedometer;

        private Heading _heading;

        private float _speed;

        private float _course;

        private CancellationTokenSource _locationCancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Linked to _locationCancellationTokenSource, so cancelling either source cancels the
        /// token given to the current speedometer and location callbacks.
        /// </summary>
        private CancellationTokenSource _followMeInstanceTokenSource;

        public Heading Heading
        {
            get => _heading;

            set => SetProperty(ref _heading, value, nameof(Heading));
        }

        public float Speed
        {
            get => _speed;

            set => SetProperty(ref _speed, value, nameof(Speed));
        }

        public float Course
        {
            get => _course;

            set => SetProperty(ref _course, value, nameof(Course));
        }

        public SensorInformationViewModelComponent(ICoreServices coreServices, ICompass compass, ISpeedometer speedometer, ILocationService locationService) : base(coreServices)
        {
            _compass = compass;

            _speedometer = speedometer;

            _locationService = locationService;
        }

        public void StartCompass()
        {
            if (_compass == null)
            {
                return;
            }

            // Removing the handler first keeps repeated StartCompass calls from subscribing it
            // twice.
            _compass.CompassChanged -= OnCompassChanged;

            _compass.CompassChanged += OnCompassChanged;

            _compass.Start(SensorSpeed.Game);
        }

        public bool TryStartFollowMe()
        {
            // Returning here leaves the token sources untouched, so any follow-me instance that is
            // already running is not cancelled.
            if (!_locationService.IsEnabledAndGranted)
            {
                Trace(TRACE_CATEGORY_LOCATION_SERVICES, "Location poll conditions are not met");

                return false;
            }

            // A new source is needed because StopFollowMe may have cancelled the old one, and a
            // token linked to a cancelled source starts out cancelled.
            _locationCancellationTokenSource = new CancellationTokenSource();

            // Cancels the previous instance's token before it is replaced, so callbacks from an
            // earlier start don't keep running alongside the new ones.
            _followMeInstanceTokenSource?.Cancel();

            _followMeInstanceTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_locationCancellationTokenSource.Token);

            GPSRequestSettings gpsSettings = new GPSRequestSettings(LocationAccuracy.Driving)
            {
                DistanceFilter = 1,
            };

            LocationRequest locationRequest = new LocationRequest.Builder()
                                                       .UseCacheBeforeGPS(TimeSpan.FromMinutes(10))
                                                       .EnableGPS(gpsSettings)
                                                       .FallbackToLastKnown()
                                                       .Build();

            // The factor 3.6 converts metres per second to kilometres per hour, for example 10
            // becomes 36.
            _speedometer.Start(_followMeInstanceTokenSource.Token, speed => Speed = speed * 3.6f);
            
            _locationService.FollowMe(locationRequest, _followMeInstanceTokenSource.Token, locationResponse =>
            {
                try
                {
                    // indicates this location was extremely inaccurate and should be discarded
                    if (locationResponse.Coordinates == null)
                    {
                        Trace(TRACE_CATEGORY_LOCATION_SERVICES, "New location discarded");

                        return;
                    }

                    // Exponential moving average: each fix moves the course 20% toward the
                    // reported value. Example: previous 100, reported 200 gives 100 + 0.2*100
                    // = 120. The step is taken along the shorter arc, so a wrap from 350 to 10
                    // crosses north rather than passing through 180.
                    float delta = ((float)locationResponse.Course - Course) % 360f;

                    // C# % keeps the sign of the dividend, so delta lies in (-360, 360); these
                    // branches fold it into [-180, 180]. Example: previous 10 and reported 350
                    // gives 340, which becomes -20, and the new course is 10 - 4 = 6.
                    if (delta > 180f)
                    {
                        delta -= 360f;
                    }
                    else if (delta < -180f)
                    {
                        delta += 360f;
                    }

                    float course = (Course + LOCATION_EMA_ALPHA * delta) % 360f;

                    // A negative step near north can go below zero. Example: previous 2 and
                    // reported 340 gives delta -22 and 2 - 4.4 = -2.4, which becomes 357.6.
                    if (course < 0f)
                    {
                        course += 360f;
                    }

                    Course = course;
                }
                catch (Exception e)
                {
                    // The exception is logged and not rethrown, so it doesn't propagate out of the
                    // callback.
                    _coreServices.Log.Exception(e);
                }
            });

            Trace(TRACE_CATEGORY_LOCATION_SERVICES, "Location poll started");

            return true;
        }

        public void StopCompass()
        {
            if (_compass == null)
            {
                return;
            }
            
            _compass.CompassChanged -= OnCompassChanged;

            _compass.Stop();
        }

        public void StopFollowMe()
        {
            // Cancelling the root source also cancels the linked instance token that
            // TryStartFollowMe handed out. Course keeps its last value.
            _locationCancellationTokenSource?.Cancel();

            Speed = 0;
        }

        private void OnCompassChanged(object sender, CompassChangedEventArgs e)
        {
            Heading = new Heading(e.Heading, e.Accuracy); 
        }

        private void Trace(string category, string message)
        {
        }
    }
}
