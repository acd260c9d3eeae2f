/*
 * Answers location queries by trying cached or otherwise non-current locations first. Only when
 * those fall short does it register a GPS watch request with the current-coordinates service. Each
 * public query has its own request type (single result, improving, follow-me), and these all share
 * the non-current service for fallbacks and caching. The constructor also hooks session creation
 * so GPS gets warmed up early.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.SessionManagement;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Services.Locations
{
	/// <summary>
	/// Raw fix from the platform. Accuracy is stored both on the Coordinate and in
	/// AccuracyInMeters.
	/// </summary>
	public class NativeLocationResponse
	{
		public readonly Coordinate Coordinates;
		public readonly double AccuracyInMeters;
		public readonly double Speed;
		public readonly double SpeedAccuracy;
		public readonly double Course;
		public readonly double CourseAccuracy;

		public NativeLocationResponse(double latitude, double longitude, double meters, double speed,
			double speedAccuracy, double course, double courseAccuracy, DateTime utcDateTime)
		{
			Coordinates = new Coordinate
			{
				Latitude = latitude,
				Longitude = longitude,
				AccuracyInMeters = meters,
				UtcDateTime = utcDateTime
			};
			AccuracyInMeters = meters;
			Speed = speed;
			SpeedAccuracy = speedAccuracy;
			Course = course;
			CourseAccuracy = courseAccuracy;
		}
	}

	public class LocationService : ILocationService
	{
		private readonly INativeLocationAuthorizationService _nativeAuthorizationService;
		private readonly ICurrentCoordinatesService _currentCoordinateService;
		private readonly INonCurrentCoordinatesService _nonCurrentService;
		private readonly ISessionTracker _sessionTracker;

		public bool IsEnabledAndGranted => _nativeAuthorizationService.IsEnabledAndGranted;

		public LocationService(INativeLocationAuthorizationService nativeAuthorizationService,
			ICurrentCoordinatesService currentCoordinateService,
			INonCurrentCoordinatesService nonCurrentCoordinatesService, ISessionTracker sessionTracker)
		{
			_nativeAuthorizationService = nativeAuthorizationService;
			_currentCoordinateService = currentCoordinateService;
			_nonCurrentService = nonCurrentCoordinatesService;
			_sessionTracker = sessionTracker;
			// Hooks the warm-up into session creation for the whole life of this service.
			_sessionTracker.AddSessionCreatedHandler(WarmUpOnNewSession, 6);
		}

		#region Public methods

		/// <summary>
		/// usually used for warming up GPS on new sessions
		/// </summary>
		private void WarmUpOnNewSession(Session session)
		{
			if (!_nativeAuthorizationService.IsEnabledAndGranted)
				return;

			// The watch runs in the background and nothing waits for it, so session creation is
			// not held up.
			Task.Run(() => { _currentCoordinateService.WatchLocation(new WarmUpRequest(_nonCurrentService)); })
				.FireAndForget();
		}

		public Coordinate GetLastKnownLocation(TimeSpan? timeout)
		{
			return _nonCurrentService.GetLastKnownLocation(timeout);
		}

		/// <summary>
		/// Returns a non-current location straight away if one meets the request. Otherwise it
		/// waits for a single GPS fix. If no fix comes, it returns whatever fallback the request
		/// permits. GPS results carry ResponseType.Current, with speed and course set to zero.
		/// </summary>
		public async Task<LocationResponse> GetLocationAsync(LocationRequest request, CancellationToken cancellationToken = default)
		{
			var fallback = _nonCurrentService.GetNonCurrentLocation(request, false);
			if (fallback != null)
				return fallback;

			var tcs = new SingleCoordinateRequest(_nonCurrentService, request, cancellationToken);
			_currentCoordinateService.WatchLocation(tcs);

			var tcsResult = await tcs.ResultAsync();
			return tcsResult != null ? 
				new LocationResponse(ResponseType.Current, tcsResult, 0, 0, 0, 0) : 
				_nonCurrentService.GetFallbackLocation(request);
		}

		/// <summary>
		/// May call the callback twice: first with a non-current location, then with GPS updates
		/// from the watch request. Returns after the first callback if the cached location is good
		/// enough and did not come from the region.
		/// </summary>
		public void GetImprovingLocation(LocationRequest request, CancellationToken cancellationToken,
			Action<LocationResponse> callback)
		{
			//first get anything we can
			var fallback = _nonCurrentService.GetNonCurrentLocation(request, true);
			if (fallback != null)
			{
				//if locaton from cache...if it's good enough, and it's not region..then we stop, no point in going GPS
				bool stop = _nonCurrentService.IsLastRequestEnough(request.GPSSettings) && fallback.Type != ResponseType.Region;

				// IsRunning on the first callback is true only when the cached result is not enough
				// and GPS is accessible.
				bool didntNeedGps = !stop && CanAccessGPS(request);

				callback?.Invoke(fallback.WithRunning(didntNeedGps));

				if (stop)
					return;
			}

			//no perms
			if (!CanAccessGPS(request))
				return;

			_currentCoordinateService.WatchLocation(new WatchLocationImproveRequest(_nonCurrentService, request, callback, cancellationToken));
		}

		/// <summary>
		/// Sends any non-current location at once, then starts a GPS watch. The local function is
		/// handed to FollowMeRequest as its timeout handler, and each time it runs it registers a
		/// new watch. The loop ends when the token is cancelled or GPS can no longer be used.
		/// </summary>
		public void FollowMe(LocationRequest request, CancellationToken cancellationToken, Action<LocationResponse> callback)
		{
			var fallback = _nonCurrentService.GetNonCurrentLocation(request, true);
			if (fallback != null)
			{
				callback?.Invoke(fallback.WithRunning(CanAccessGPS(request)));
			}

			void GpsTimeout()
			{
				if (cancellationToken.IsCancellationRequested || !CanAccessGPS(request))
					return;
				_currentCoordinateService.WatchLocation(new FollowMeRequest(_nonCurrentService, request, callback, GpsTimeout, cancellationToken));
			}

			GpsTimeout();
		}

		public double CalculateDistance(Coordinate from, Coordinate to)
		{
			return _currentCoordinateService.CalculateDistance(from, to);
		}

		#endregion

		/// <summary>
		/// GPS needs both the request's permission and platform authorization.
		/// </summary>
		private bool CanAccessGPS(LocationRequest request) => request.CanUseGPS && _nativeAuthorizationService.IsEnabledAndGranted;
	}
}
