/*
 * Decides whether to open the location-permission screen, and records each prompt in preferences
 * so later prompts can be rate-limited.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.ViewModels.FishingRegion;
using MvvmCross.Navigation;

namespace RenvaRex.Core.Services.Locations
{
	public class LocationAuthorizationService : ILocationAuthorizationService
	{
		private const int EXPIRATION_THRESHOLD_MONTHS = 1;

		private readonly IPreferences _preferences;
		private readonly IMvxNavigationService _navigationServices;
		private readonly INativeLocationAuthorizationService _nativeLocationService;


		/// <summary>
		/// True when no request has ever been recorded, because null counts as DateTime.MinValue,
		/// or when the last request was more than a month ago. For example, a request made two
		/// months ago falls before Now minus one month, so this returns true.
		/// </summary>
		private bool EnoughTimeSinceLastAuthorizationRequest
			=> (_preferences.LastRequestForLocationAuthorization ?? DateTime.MinValue) < DateTime.Now.AddMonths(-EXPIRATION_THRESHOLD_MONTHS);

		public LocationAuthorizationService(IPreferences preferences,
			INativeLocationAuthorizationService nativeLocationService,
			IMvxNavigationService navigationServices)
		{
			_preferences = preferences;
			_nativeLocationService = nativeLocationService;
			_navigationServices = navigationServices;
		}

		/// <summary>
		/// Does nothing if the device has no location services. In the default mode it prompts only
		/// when the status has just changed to Authorized, or when the app is not authorized and
		/// the one-month gap has passed. Everytime prompts unless location is already enabled and
		/// granted. Any other value goes straight to the prompt.
		/// </summary>
		public async Task AuthorizeIfNeededAsync(RequestAuthorization when = RequestAuthorization.NotRequested)
		{
			if (!_nativeLocationService.IsServicesAvailable)
				return;

			switch (when)
			{
				case RequestAuthorization.NotRequested:
					var shouldShow = false;

					var status = _nativeLocationService.Status;
					if (status == AuthorizationStatus.Authorized && _preferences.LastLocationServicesStatus != AuthorizationStatus.Authorized)
					{
						shouldShow = true;
					}

					// The current status is saved on every default-mode call, so a move to
					// Authorized triggers the prompt only once.
					_preferences.LastLocationServicesStatus = status;

					if (!_nativeLocationService.IsAuthorized && EnoughTimeSinceLastAuthorizationRequest)
					{
						shouldShow = true;
					}

					if (!shouldShow)
						return;

					break;
				case RequestAuthorization.Everytime:
					if (_nativeLocationService.IsEnabledAndGranted)
						return;
					break;
			}

			// Both flags are set before navigating, so the timestamp counts even if the screen is
			// dismissed.
			_preferences.HasShownAnyGlobalCommunicationInThisSession = true;
			_preferences.LastRequestForLocationAuthorization = DateTime.Now;

			await _navigationServices.Navigate<SetRegionLocationPermissionViewModel, BooleanResult>();
		}
	}
}
