using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Home;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Registration
{
	/// <summary>
	/// Loading screen shown at the end of onboarding; its view runs the animation and calls
	/// LoopCompletedCommand when the loop is done.
	/// </summary>
	public class UserOnboardingProcessingViewModel
		: BaseViewModel,
			IMvxViewModel<UserOnboardingProcessingViewModel.Parameters>
	{
		#region Class Props
		private IBrandableCore _brandableCore;
		public bool IsDefaultBrand => _brandableCore.IsDefaultBrand;

		private Parameters _parameters;
		private bool _isNewUser;
		private RegisterType? _registrationType;
		#endregion

		#region Cmds
		public IMvxAsyncCommand LoopCompletedCommand { get; set; }
		#endregion

		#region Constructor
		public UserOnboardingProcessingViewModel(
			ICoreServices coreServices,
			IBrandableCore brandableCore
		) : base(coreServices)
		{
			_brandableCore = brandableCore;

			LoopCompletedCommand = new FAMvxAsyncCommand(LoopCompleted);

			ViewNameForScreenTracking = "Onboarding - Loading";
			ShouldTrackScreenView = true;
		}
		#endregion

		#region	MvxViewModel Clss
		/// <summary>
		/// Called before the view appears, so the tracking parameters are set before the screen
		/// view is tracked.
		/// </summary>
		public void Prepare(Parameters parameters)
		{
			_parameters = parameters;

			_isNewUser = parameters.IsNewUser;
			_registrationType = parameters.RegistrationType;

			AddScreenTrackingExtraParameters();
		}
		#endregion

		#region Cmd Clss
		private Task LoopCompleted()
		{
			return ExecuteProtected(async () =>
			{
				// New users and returning users are counted under separate membership placements.
				var uiPlacement = _isNewUser
					? MembershipDiscoveryPlacements.VIPFindOutMoreRegistrationComplete
					: MembershipDiscoveryPlacements.VIPFindOutMoreOnboardingComplete
					;

				//Only display the membership upgrade overview if we are not currently a member AND the membership discovery placements are advertisable
				if (!MembershipService.IsEnabled(MembershipType.VIP) && MembershipService.IsAdvertisable(uiPlacement))
				{
					// This is awaited, so the delay and the close only run after the upgrade
					// overview navigation returns.
					await MembershipService.NavigateToUpgradeOverviewAsync(
						placing: uiPlacement
					);
				}

				//We pause briefly to let the animation we started before we navigate away from this view
				await TaskRunner.Delay(1000);

				//Once the animation has looped the appropriate amount of times we close the original navigation group
				await CloseView();
			});
		}

		protected void AddScreenTrackingExtraParameters()
		{
			// With no registration type, no extra tracking parameters are added, and any existing
			// ones stay as they are.
			if (_registrationType.HasValue)
			{
				ScreenTrackingExtraParameters = new Dictionary<string, string>
				{
					{ "login_provider", _registrationType.ToString() }
				};
			}
		}

		/// <summary>
		/// New users go on to the home screen; returning users close the navigation group they came
		/// in on.
		/// </summary>
		private async Task CloseView()
		{
			if (_isNewUser)
				// for a new user just goto the home screen
				await NavigationService.Navigate<HomeViewModel>();
			else
				await NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());
		}
		#endregion

		#region Classes
		public class Parameters
		{
			public bool IsNewUser { get; set; }
			public RegisterType? RegistrationType { get; set; }
		}
		#endregion
	}
}
