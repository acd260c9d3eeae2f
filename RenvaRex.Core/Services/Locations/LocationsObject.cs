/*
 * Defines how a location query may be answered and what comes back. LocationRequest flags are set
 * through Builder, and the static presets combine them. LocationResponse is an immutable result.
 * GPSRequestSettings sets accuracy and timeout and can be ranked. RequestCallbackManager keeps a
 * list of active GPS requests guarded by a lock, and the GPS side uses it to choose the strongest
 * settings and to hand each fix to every request.
 */
using RenvaRex.Core.Utilities.DataStructures;
using RenvaRex.Core.Utilities.SessionManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RenvaRex.Core.Services.Locations
{
    public class LocationRequest
    {
        /// <summary>
        /// Set only through Builder. Stays TimeSpan.Zero unless UseCacheBeforeGPS is called.
        /// </summary>
        public TimeSpan CacheExpirationTime { get; private set; }
        /// <summary>
        /// Stays null for presets that never call EnableGPS, such as NoGPS and Region.
        /// </summary>
        public GPSRequestSettings GPSSettings { get; private set; }

        public bool UseCacheBeforeGPS { get; private set; }
        public bool RegionBeforeGPS { get; private set; }
        public bool CanUseGPS { get; private set; }
        public bool CanFallbackToLastKnown { get; private set; }
        public bool CanFallbackToRegion { get; private set; }

        protected LocationRequest(
			bool canUseGPS = false,
            bool useCacheBeforeGPS = false,
            bool canFallbackToRegion = false,
            bool canFallbackToLastKnown = false,
            bool regionBeforeGPS = false)
        {
            CanUseGPS = canUseGPS;
            CanFallbackToRegion = canFallbackToRegion;
            CanFallbackToLastKnown = canFallbackToLastKnown;
            UseCacheBeforeGPS = useCacheBeforeGPS;
            RegionBeforeGPS = regionBeforeGPS;
        }

        /// <summary>
        /// Every preset property builds a new request each time it is read, so a caller that
        /// changes it does not affect other callers. The order of builder calls does not matter,
        /// because each call sets its own flags. Any means low-accuracy GPS with a 20-second
        /// timeout, a 10-minute cache, and both fallbacks.
        /// </summary>
        public static LocationRequest Any
            => new Builder()
                    .EnableGPS(GPSRequestSettings.CurrentAny)
                    .UseCacheBeforeGPS(TimeSpan.FromMinutes(10))
                    .FallbackToLastKnown()
                    .FallbackToRegion()
                    .Build();

        public static LocationRequest Best
            => new Builder()
                    .EnableGPS(GPSRequestSettings.BestPossible)
                    .Build();

        /// <summary>
        /// GPS is never enabled here, so CanUseGPS stays false and only region, cache and
        /// last-known values can answer.
        /// </summary>
        public static LocationRequest NoGPS
            => new Builder()
                .UseRegionBeforeGPS()
                .UseCacheBeforeGPS(TimeSpan.FromMinutes(10))
                .FallbackToRegion()
                .FallbackToLastKnown()
                .Build();

        public static LocationRequest OnlyGPS
            => new Builder()
                .EnableGPS(GPSRequestSettings.Good)
                .Build();

        public static LocationRequest Region
            => new Builder()
                .UseRegionBeforeGPS()
                .FallbackToRegion()
                .FallbackToLastKnown()
                .Build();

        public static LocationRequest NoRegion
            => new Builder()
                .UseCacheBeforeGPS(TimeSpan.FromMinutes(10))
                .EnableGPS(GPSRequestSettings.CurrentAny)
                .FallbackToLastKnown()
                .Build();

        public static LocationRequest FastRecentOrRegion
            => new Builder()
                .UseCacheBeforeGPS(TimeSpan.FromMinutes(10))
                .EnableGPS(GPSRequestSettings.CurrentAny)
                .FallbackToRegion()
                .Build();

        public static LocationRequest GoodOrRegion
            => new Builder()
                .UseCacheBeforeGPS(TimeSpan.FromMinutes(10))
                .EnableGPS(GPSRequestSettings.Good)
                .FallbackToRegion()
                .Build();

        /// <summary>
        /// Has the same settings as OnlyGPS.
        /// </summary>
        public static LocationRequest WarmUp
            => new Builder()
                    .EnableGPS(GPSRequestSettings.Good)
                    .Build();

        public static LocationRequest Maps
            => new Builder()
                .UseCacheBeforeGPS(TimeSpan.FromMinutes(10))
                .UseRegionBeforeGPS()
                .EnableGPS(GPSRequestSettings.Good)
                .FallbackToLastKnown()
                .FallbackToRegion()
                .Build();

        public static LocationRequest MapsAny
            => new Builder()
                .UseCacheBeforeGPS(TimeSpan.FromMinutes(10))
                .UseRegionBeforeGPS()
                .EnableGPS(GPSRequestSettings.CurrentAny)
                .FallbackToLastKnown()
                .FallbackToRegion()
                .Build();

        /// <summary>
        /// Changes one LocationRequest instance in place. Build returns that same instance, so
        /// calling Build twice, or making further calls after Build, returns the same object with
        /// the changed values.
        /// </summary>
        public class Builder
        {
            public Builder EnableGPS(GPSRequestSettings settings)
            {
                _locationRequest.CanUseGPS = true;
                _locationRequest.GPSSettings = settings;
                return this;
            }

            public Builder UseCacheBeforeGPS(TimeSpan expiration)
            {
                _locationRequest.CacheExpirationTime = expiration;
                _locationRequest.UseCacheBeforeGPS = true;
                return this;
            }

            public Builder FallbackToRegion()
            {
                _locationRequest.CanFallbackToRegion = true;
                return this;
            }

            public Builder FallbackToLastKnown()
            {
                _locationRequest.CanFallbackToLastKnown = true;
                return this;
            }

            public Builder UseRegionBeforeGPS()
            {
                _locationRequest.RegionBeforeGPS = true;
                return this;
            }

            public LocationRequest Build()
            {
                return _locationRequest;
            }

            /// <summary>
            /// Reaches the protected constructor through the nested-class access rule, with every
            /// flag false.
            /// </summary>
            private LocationRequest _locationRequest = new LocationRequest();
        }
    }

    public class LocationResponse
    {
        public readonly ResponseType Type;
        public readonly Models.Coordinate Coordinates;
        public readonly bool IsRunning;
        public readonly double Speed;
        public readonly double SpeedAccuracy;
        public readonly double Course;
        public readonly double CourseAccuracy;

        /// <summary>
        /// Three response types count as failure: Failed, FailedGps and FailedAuthorization.
        /// </summary>
        public bool IsFailed => Type == ResponseType.Failed || Type == ResponseType.FailedGps || Type == ResponseType.FailedAuthorization;

        public LocationResponse(ResponseType type, Models.Coordinate coordinates, double speed,
            double speedAccuracy, double course, double courseAccuracy, bool isRunning = false)
        {
            Type = type;
            Coordinates = coordinates;
            IsRunning = isRunning;
            Speed = speed;
            SpeedAccuracy = speedAccuracy;
            Course = course;
            CourseAccuracy = courseAccuracy;
        }

        /// <summary>
        /// Copies every value except IsRunning, since the fields are readonly.
        /// </summary>
        public LocationResponse WithRunning(bool isRunning) => new LocationResponse(Type, Coordinates, Speed, SpeedAccuracy, Course, CourseAccuracy, isRunning);
        /// <summary>
        /// Each read creates a new failed response with null coordinates and zero motion values.
        /// </summary>
        internal static LocationResponse Failed => new LocationResponse(ResponseType.Failed, null, 0, 0, 0, 0);
	}

    /// <summary>
    /// Accuracy and DistanceFilter can be changed after creation. ApplyUpdates raises
    /// OnSettingsUpdated to let listeners react. The single-argument constructor sets the timeout
    /// to TimeSpan.MaxValue.
    /// </summary>
    public class GPSRequestSettings : IComparable<GPSRequestSettings>, IEquatable<GPSRequestSettings>
    {
        public TimeSpan Timeout { get; }

        public LocationAccuracy Accuracy { get; set; }
        public double DistanceFilter { get; set; }

        public event EventHandler<EventArgs> OnSettingsUpdated;

        public GPSRequestSettings(LocationAccuracy accuracy) : this(accuracy, TimeSpan.MaxValue) { }
        public GPSRequestSettings(LocationAccuracy accuracy, TimeSpan timeout)
        {
            Accuracy = accuracy;
            Timeout = timeout;
            DistanceFilter = 0;
        }

        /// <summary>
        /// Returns only 1 or 0. A null other gives 1. With equal accuracy, the smaller distance
        /// filter gives 1; for example, filters of 5 and 10 give 1 for the 5. Otherwise it gives 1
        /// when this accuracy's enum value is at least the other's.
        /// </summary>
        public int CompareTo(GPSRequestSettings other)
        {
            if (other == null)
                return 1;
            if (Accuracy == other.Accuracy)
                return DistanceFilter < other.DistanceFilter ? 1 : 0;

            return (int)Accuracy >= (int)other.Accuracy ? 1 : 0;
        }

        public override bool Equals(object obj)
        {
            var other = obj as GPSRequestSettings;
            if (other == null)
                return false;

            return Equals(other);
        }

        /// <summary>
        /// Equality and the hash look only at Accuracy and DistanceFilter. Timeout is ignored, so
        /// Good with a different timeout would still count as equal.
        /// </summary>
        public bool Equals(GPSRequestSettings other)
        {
            if (other == null)
                return false;

            return other.Accuracy == Accuracy && other.DistanceFilter == DistanceFilter;
        }

        public override int GetHashCode()
        {
            return Accuracy.GetHashCode() + DistanceFilter.GetHashCode();
        }

        public void ApplyUpdates()
        {
            OnSettingsUpdated?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Makes a separate copy, so changes to the copy do not reach shared settings.
        /// </summary>
        public GPSRequestSettings Clone() => new GPSRequestSettings(Accuracy, Timeout) { DistanceFilter = DistanceFilter };

        public static GPSRequestSettings CurrentAny => new GPSRequestSettings(LocationAccuracy.LowAccuracy, TimeSpan.FromSeconds(20));
		public static GPSRequestSettings Good => new GPSRequestSettings(LocationAccuracy.MediumAccuracy, TimeSpan.FromSeconds(30));
		public static GPSRequestSettings BestPossible => new GPSRequestSettings(LocationAccuracy.HighAccuracy, TimeSpan.FromSeconds(60));
    }

    /// <summary>
    /// Every access to the list takes _lock. Public reads return array copies, so callers can loop
    /// over them while requests are added or removed.
    /// </summary>
    public class RequestCallbackManager<TLocationType>
    {
        private object _lock = new object();
        private List<RequestCallback<TLocationType>> _requests = new List<RequestCallback<TLocationType>>();

        public RequestCallback<TLocationType>[] Requests
        {
            get
            {
                RequestCallback<TLocationType>[] result = null;
                lock (_lock)
                {
                    result = _requests.ToArray();
                }
                return result;
            }
        }

        /// <summary>
        /// Returns null when there are no requests. Otherwise Enumerable.Max ranks the settings
        /// through GPSRequestSettings.CompareTo.
        /// </summary>
        public GPSRequestSettings GetHighestSettings()
        {
            GPSRequestSettings highestSettings = null;
            lock (_lock)
            {
                highestSettings = _requests?.Count > 0 ?
                    _requests.Max(c => c.RequestSettings)
                    : null;
            }
            return highestSettings;
        }

        /// <summary>
        /// Callbacks run outside the lock, so a callback can add or remove requests without
        /// deadlocking. An exception in one callback is logged and the rest still run.
        /// </summary>
        public void InvokeCallbacks(TLocationType location)
        {
            var callbacks = GetCallbacks();

            //due to threading issues we make sure we have a fixed amount of callbacks
            foreach (var callback in callbacks)
            {
                try
                {
                    callback(location);
                }
                catch (Exception e)
                {
                    RenvaRexLogger.Instance.Exception(e);
                }
            }
        }

		/// <summary>
		/// The Stopped action runs outside the lock even when the callback was not registered.
		/// Dispose is called only when the request was actually removed, so removing it a second
		/// time does not dispose it again.
		/// </summary>
		public bool RemoveRequest(RequestCallback<TLocationType> callback)
		{
			Action stoppedAction = null;
			bool success = false;
			lock (_lock)
			{
				stoppedAction = callback.Stopped;

				if (_requests.Contains(callback))
				{
					_requests.Remove(callback);
					success = true;
				}
			}
			stoppedAction?.Invoke();
			if (success)
			{
				callback.Dispose();
			}
			return success;
		}

		public void AddRequest(RequestCallback<TLocationType> callback)
        {
			lock (_lock)
            {
                _requests.Add(callback);
            }
        }

        private Action<TLocationType>[] GetCallbacks()
        {
            Action<TLocationType>[] callbacks = null;
            lock (_lock)
            {
                callbacks = _requests.Select(c => c.Action).ToArray();
            }
            return callbacks;
        }
    }
}
