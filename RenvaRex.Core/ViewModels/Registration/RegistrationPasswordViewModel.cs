/*
 * Handles the password step. Assigning Password runs Validate, which copies the validator's three
 * rule flags and the overall state into bindable properties. NextAsync runs Validate once more,
 * then stores the password in the shared RegistrationModel and passes that same model on to the
 * email step.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Validation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Registration
{
	/// <summary>
	/// Sign-up step 3: the password. The three rules (length, a number, a letter) are re-checked
	/// on every change so the view can tick them off; Next needs all three.
	/// </summary>
	public class RegistrationPasswordViewModel : BaseViewModel, IMvxViewModel<RegistrationModel>
	{
		private readonly IProfileValidator _profileValidator;

		private RegistrationModel _registration;
		private string _password;
		private ValidationState _passwordValidationState;
		private bool _isLongEnough;
		private bool _includesNumber;
		private bool _includesAlphabetic;

		public RegistrationPasswordViewModel(ICoreServices coreServices, IProfileValidator profileValidator)
			: base(coreServices)
		{
			_profileValidator = profileValidator;
			// There is no can-execute condition: the command can always run, and NextAsync does
			// the checking.
			NextCommand = new FAMvxAsyncCommand(NextAsync);

			ShouldTrackScreenView = true;
			ViewNameForScreenTracking = "Registration - Password";
		}

		public string Password
		{
			get => _password;
			set
			{
				SetProperty(ref _password, value);
				// Validate runs on every assignment, even when SetProperty saw no change. Its
				// result is ignored here.
				Validate();
			}
		}

		public ValidationState PasswordValidationState
		{
			get => _passwordValidationState;
			set => SetProperty(ref _passwordValidationState, value);
		}

		public bool IsLongEnough
		{
			get => _isLongEnough;
			set => SetProperty(ref _isLongEnough, value);
		}

		public bool IncludesNumber
		{
			get => _includesNumber;
			set => SetProperty(ref _includesNumber, value);
		}

		public bool IncludesAlphabetic
		{
			get => _includesAlphabetic;
			set => SetProperty(ref _includesAlphabetic, value);
		}

		public IMvxAsyncCommand NextCommand { get; }

		public void Prepare(RegistrationModel parameter)
		{
			// A null parameter starts an empty model.
			_registration = parameter ?? new RegistrationModel();
		}

		private bool Validate()
		{
			var result = _profileValidator.ValidatePassword(Password);
			IsLongEnough = result.IsLongEnough;
			IncludesNumber = result.IncludesNumber;
			IncludesAlphabetic = result.IncludesAlphabetic;
			PasswordValidationState = result.IsValid ? ValidationState.Valid : ValidationState.Invalid;
			return result.IsValid;
		}

		private async Task NextAsync()
		{
			// Running the rules again covers a Next pressed before any typing, when Password may
			// still be null.
			if (!Validate())
			{
				return;
			}

			_registration.Password = Password;
			// The same model instance goes forward, now carrying the password next to the earlier
			// fields.
			await ExecuteProtected(() => NavigationService.Navigate<RegistrationEmailViewModel, RegistrationModel>(_registration));
		}
	}
}
