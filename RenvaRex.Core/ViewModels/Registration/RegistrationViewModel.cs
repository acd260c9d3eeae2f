/*
 * Handles the name step. Each name is checked on its own through its validate command, and
 * NextAsync checks both again. If both pass, it creates the RegistrationModel that the following
 * steps fill in and pass along. The three policy commands open fixed addresses in the in-app
 * browser through OpenUrlAsync.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.ViewModels.InAppBrowser;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Registration
{
	/// <summary>
	/// Sign-up step 1: first and last name, each checked when its field loses focus and again on
	/// Next, which opens the username step. The footer links open the policies.
	/// </summary>
	public class RegistrationViewModel : BaseViewModel
	{
		/// <summary>
		/// Each of these is opened by its own command through OpenUrlAsync.
		/// </summary>
		private const string TermsOfServiceUrl = "https://www.renvarex.example/terms";
		private const string PrivacyPolicyUrl = "https://www.renvarex.example/privacy";
		private const string CopyrightPolicyUrl = "https://www.renvarex.example/copyright";

		private readonly IProfileValidator _profileValidator;

		private string _firstName;
		private string _lastName;
		private ValidationState _firstNameValidationState;
		private ValidationState _lastNameValidationState;
		private string _firstNameValidationMessage;
		private string _lastNameValidationMessage;

		public RegistrationViewModel(ICoreServices coreServices, IProfileValidator profileValidator)
			: base(coreServices)
		{
			_profileValidator = profileValidator;

			// The lambdas discard the bool that ValidateFirstName and ValidateLastName return; the
			// commands only update the bound state and message.
			ValidateFirstNameCommand = new FAMvxCommand(() => ValidateFirstName());
			ValidateLastNameCommand = new FAMvxCommand(() => ValidateLastName());
			// There is no can-execute condition. NextAsync refuses to move on until both names
			// pass.
			NextCommand = new FAMvxAsyncCommand(NextAsync);
			TermsOfServiceCommand = new FAMvxAsyncCommand(() => OpenUrlAsync(TermsOfServiceUrl));
			PrivacyPolicyCommand = new FAMvxAsyncCommand(() => OpenUrlAsync(PrivacyPolicyUrl));
			CopyrightPolicyCommand = new FAMvxAsyncCommand(() => OpenUrlAsync(CopyrightPolicyUrl));

			ShouldTrackScreenView = true;
			ViewNameForScreenTracking = "Registration - Name";
		}

		public string FirstName
		{
			get => _firstName;
			set => SetProperty(ref _firstName, value);
		}

		public string LastName
		{
			get => _lastName;
			set => SetProperty(ref _lastName, value);
		}

		public ValidationState FirstNameValidationState
		{
			get => _firstNameValidationState;
			set => SetProperty(ref _firstNameValidationState, value);
		}

		public ValidationState LastNameValidationState
		{
			get => _lastNameValidationState;
			set => SetProperty(ref _lastNameValidationState, value);
		}

		public string FirstNameValidationMessage
		{
			get => _firstNameValidationMessage;
			set => SetProperty(ref _firstNameValidationMessage, value);
		}

		public string LastNameValidationMessage
		{
			get => _lastNameValidationMessage;
			set => SetProperty(ref _lastNameValidationMessage, value);
		}

		public IMvxCommand ValidateFirstNameCommand { get; }
		public IMvxCommand ValidateLastNameCommand { get; }
		public IMvxAsyncCommand NextCommand { get; }
		public IMvxAsyncCommand TermsOfServiceCommand { get; }
		public IMvxAsyncCommand PrivacyPolicyCommand { get; }
		public IMvxAsyncCommand CopyrightPolicyCommand { get; }

		private bool ValidateFirstName()
		{
			var result = _profileValidator.ValidateFirstName(FirstName);
			FirstNameValidationState = result.IsValid ? ValidationState.Valid : ValidationState.Invalid;
			// The message is copied even when the name is valid, so whatever the validator returns
			// then replaces an earlier error.
			FirstNameValidationMessage = result.Message;
			return result.IsValid;
		}

		private bool ValidateLastName()
		{
			var result = _profileValidator.ValidateLastName(LastName);
			LastNameValidationState = result.IsValid ? ValidationState.Valid : ValidationState.Invalid;
			// The same pattern applies to the last name: state from IsValid, message copied as
			// returned.
			LastNameValidationMessage = result.Message;
			return result.IsValid;
		}

		private async Task NextAsync()
		{
			// Both fields are checked so both messages show at once.
			var firstNameValid = ValidateFirstName();
			// Both results are stored before the test, so both validators always run.
			var lastNameValid = ValidateLastName();
			if (!firstNameValid || !lastNameValid)
			{
				return;
			}

			// The model created here is the one every later step receives and extends. Only the
			// stored copies are trimmed; the validators saw the values as typed.
			await ExecuteProtected(() => NavigationService.Navigate<RegistrationUsernameViewModel, RegistrationModel>(new RegistrationModel
			{
				FirstName = FirstName.Trim(),
				LastName = LastName.Trim(),
			}));
		}

		/// <summary>
		/// All three policy commands open an address in the in-app browser through this method.
		/// </summary>
		private Task OpenUrlAsync(string url) =>
			NavigationService.Navigate<InAppBrowserViewModel, InAppBrowserViewModel.Parameters>(new InAppBrowserViewModel.Parameters { Url = url });
	}
}
