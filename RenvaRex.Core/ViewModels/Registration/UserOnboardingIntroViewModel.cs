/*
 * Drives the onboarding welcome screen. It picks the welcome text, subtitle and screen-tracking
 * name based on whether the user is new, and can show a one-off alert about account creation or
 * verification. Prepare copies the alert flags from its parameters and sets up tracking, which
 * ViewAppeared relies on. Next records that onboarding started, then hands off to the base
 * navigation.
 */
using RenvaRex.Core.ViewModels.Registration.Utilities;
using RenvaRex.Core.Services;
using System.Threading.Tasks;
using static RenvaRex.Core.ViewModels.Registration.UserOnboardingIntroViewModel;

namespace RenvaRex.Core.ViewModels.Registration
{
	public class UserOnboardingIntroViewModel
		: BaseUserOnboardingViewModel, 
			MvvmCross.ViewModels.IMvxViewModel<UserOnboardingIntroParameters>
	{
		private bool _showAccountVerified;
		private bool _showAccountCreated;

		protected override string BundleKey { get { return "UserOnboardingIntroViewModelBundleKey"; } }

		#region Defining Visibility Props	
		public bool IsNewUser => _isNewUser;
		#endregion
		#region Bindable Props

		/// <summary>
		/// FirstName is concatenated as-is, so a new user named Sam sees "Welcome Sam!" and a
		/// returning one "Welcome back Sam!".
		/// </summary>
		public string WelcomeText => IsNewUser
					? "Welcome " + Preferences.FirstName + "!"
					: "Welcome back " + Preferences.FirstName + "!";
		
		public string SubtitleText => IsNewUser
					? "Answer a few quick questions so we can connect you with the right fishing."
					: "To tailor your local feed, deliver accurate fishing intel, and unlock endless exploring.";
		
		#endregion

		#region Constructor
		public UserOnboardingIntroViewModel(
			ICoreServices coreServices,
			IUserOnboardingService userOnboardingService,
			IUserOnboardingEventTracker userOnboardingEventTracker
		) : base(
			coreServices,
			userOnboardingService,
			userOnboardingEventTracker
		)
		{
		}

		public void Prepare(UserOnboardingIntroParameters parameter)
		{
			// Runs before the tracking name is chosen, because that choice reads _isNewUser.
			base.Prepare(parameter);

			_showAccountVerified = parameter.ShowAccountVerified;
			_showAccountCreated = parameter.ShowAccountCreated;

			ViewNameForScreenTracking = _isNewUser
				? "Onboarding - Welcome"
				: "Onboarding - Welcome Back"
				;
			ShouldTrackScreenView = true;

			AddScreenTrackingExtraParameters();
		}
		#endregion
		#region Methods
		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// When both flags are set, only "Account created!" is shown because of the early
			// return.
			if (_showAccountCreated)
			{
				UserInteraction.LowPriorityAlert("Account created!", AlertLength.Long);
				return;
			}

			if (_showAccountVerified)
				UserInteraction.LowPriorityAlert("Account verified!", AlertLength.Long);
		}

		protected override Task Next()
		{
			return ExecuteProtected(() =>
			{
				// The started event is logged before base.Next runs, so it is recorded even if
				// navigation fails later.
				_userOnboardingEventTracker.TrackOnboardingStarted(_isNewUser);
				return base.Next();
			});
		}

		#endregion
		#region MvvmCross Functions
		#region NotifyCanExecuteChange Commands
		protected override bool CanNext()
		{
			return true; //Can Execute is true always!
		}
		#endregion
		#endregion

		public class UserOnboardingIntroParameters
			: Parameters
		{
			public bool ShowAccountVerified { get; set; }
			public bool ShowAccountCreated { get; set; }
		}
	}
}
