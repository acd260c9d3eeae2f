/*
 * The final sign-up screen receives the RegistrationModel built by the earlier steps through
 * Prepare. Its NextCommand runs NextAsync once per tap, which validates the address locally, then
 * calls the mail checker, the availability check, account creation and the password-grant token
 * request, in that order. Two busy flags split the work: EmailIsLoading covers the checks on the
 * address and IsLoading covers account creation and sign-in. NextCommand cannot run while either
 * flag is set. Every failure ends up in EmailValidationState and EmailValidationMessage through
 * SetInvalid.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Auth;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.ViewModels.AccountVerification.Utils;
using RenvaRex.Core.ViewModels.Home;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Registration
{
	/// <summary>
	/// Sign-up step 4, the last: the email. Next checks the format (fixing common domain typos)
	/// and that the address is free, creates the account, signs in with the new username and
	/// password, offers to save them to the password manager and opens Home.
	/// </summary>
	public class RegistrationEmailViewModel : BaseViewModel, IMvxViewModel<RegistrationModel>
	{
		private const string PasswordGrantType = "password";

		private readonly IProfileValidator _profileValidator;
		private readonly IMailCheckerHelper _mailCheckerHelper;
		private readonly IAccountService _accountService;
		private readonly ITokenService _tokenService;
		private readonly ILoginResponsePreferencesHelper _loginResponsePreferencesHelper;
		private readonly IPasswordManager _passwordManager;

		private RegistrationModel _registration;
		private string _email;
		private ValidationState _emailValidationState;
		private string _emailValidationMessage;
		private bool _emailIsLoading;
		private bool _isLoading;

		public RegistrationEmailViewModel(
			ICoreServices coreServices,
			IProfileValidator profileValidator,
			IMailCheckerHelper mailCheckerHelper,
			IAccountService accountService,
			ITokenService tokenService,
			ILoginResponsePreferencesHelper loginResponsePreferencesHelper,
			IPasswordManager passwordManager)
			: base(coreServices)
		{
			_profileValidator = profileValidator;
			_mailCheckerHelper = mailCheckerHelper;
			_accountService = accountService;
			_tokenService = tokenService;
			_loginResponsePreferencesHelper = loginResponsePreferencesHelper;
			_passwordManager = passwordManager;

			// The can-execute check reads both busy flags. Their setters raise a change for
			// NextCommand so that bound views look at it again.
			NextCommand = new FAMvxAsyncCommand(NextAsync, () => !IsLoading && !EmailIsLoading);

			ShouldTrackScreenView = true;
			ViewNameForScreenTracking = "Registration - Email";
		}

		public string Email
		{
			get => _email;
			set => SetProperty(ref _email, value);
		}

		public ValidationState EmailValidationState
		{
			get => _emailValidationState;
			set => SetProperty(ref _emailValidationState, value);
		}

		public string EmailValidationMessage
		{
			get => _emailValidationMessage;
			set => SetProperty(ref _emailValidationMessage, value);
		}

		public bool EmailIsLoading
		{
			get => _emailIsLoading;
			set
			{
				SetProperty(ref _emailIsLoading, value);
				RaisePropertyChanged(() => NextCommand);
			}
		}

		public bool IsLoading
		{
			get => _isLoading;
			set
			{
				SetProperty(ref _isLoading, value);
				RaisePropertyChanged(() => NextCommand);
			}
		}

		public IMvxAsyncCommand NextCommand { get; }

		public void Prepare(RegistrationModel parameter)
		{
			// A null parameter starts an empty model. With ??=, an address already in the field is
			// kept, and the model's email is used only when the field is still null.
			_registration = parameter ?? new RegistrationModel();
			Email ??= _registration.Email;
		}

		private async Task NextAsync()
		{
			// Leading and trailing spaces are dropped before every check, and the trimmed value is
			// the one registered. A null field stays null for the validator.
			var email = Email?.Trim();
			var result = _profileValidator.ValidateEmail(email);
			if (!result.IsValid)
			{
				SetInvalid(result.Message);
				return;
			}

			try
			{
				EmailIsLoading = true;
				// With BadInputFixed the checker hands back a corrected address. It replaces both
				// the local value and the field, so the availability check and registration use
				// the corrected form and the user sees it.
				var (checkedEmail, state) = await _mailCheckerHelper.CheckAsync(email);
				if (state == EmailState.BadInputFixed)
				{
					email = checkedEmail;
					Email = checkedEmail;
				}

				if (!await _accountService.IsEmailAvailableAsync(email, AliveToken))
				{
					SetInvalid("An account with this email already exists.");
					return;
				}

				// EmailIsLoading is cleared before IsLoading is set, with no await in between, so
				// NextCommand stays disabled from the checks through sign-in.
				EmailValidationState = ValidationState.Valid;
				EmailValidationMessage = null;
				EmailIsLoading = false;

				IsLoading = true;
				_registration.Email = email;
				await _accountService.RegisterAsync(_registration, AliveToken);
				// This is set only after RegisterAsync returned without throwing.
				Preferences.RegistrationDate = DateTime.UtcNow;

				await SignInAsync();
			}
			catch (NoNetworkConnectionException)
			{
				// The no-network case is caught before the general handler. Cancellation is
				// swallowed and shows no message.
				SetInvalid(Strings.Common_NoNetwork);
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
				// An ApiServiceException shows its own message; anything else shows the generic
				// app error.
				SetInvalid(ex is ApiServiceException ? ex.Message : Strings.Common_GeneralAppError);
			}
			finally
			{
				// This also runs after the early return for a taken address, so both flags are
				// cleared on every path.
				EmailIsLoading = false;
				IsLoading = false;
			}
		}

		/// <summary>
		/// Signs in the same way the login screen does; a refused sign-in shows the server's text.
		/// </summary>
		private async Task SignInAsync()
		{
			// Uses the username and password stored by the earlier steps.
			var response = await _tokenService.TokenRequest(PasswordGrantType, _registration.Username, _registration.Password, AliveToken);
			// An absent or empty body leaves loginResponse null.
			var json = response.Content != null ? await response.Content.ReadAsStringAsync() : null;
			var loginResponse = string.IsNullOrEmpty(json) ? null : CoreServices.JsonService.DeserializeObject<LoginResponse>(json);

			// A success status without an access token counts as a refusal too. The message falls
			// back from ErrorDescription to Error to the general server text.
			if (!response.IsSuccessStatusCode || string.IsNullOrEmpty(loginResponse?.AccessToken))
			{
				SetInvalid(loginResponse?.ErrorDescription ?? loginResponse?.Error ?? Strings.GeneralServerErrorMessage);
				return;
			}

			await _loginResponsePreferencesHelper.SaveLoginResponseToPreferences(loginResponse);
			// The save is not awaited, so navigation to Home does not wait for the password
			// manager.
			_passwordManager.SaveCredentials(RegisterType.RenvaRex, _registration.Username, _registration.Password).FireAndForget();
			await NavigationService.Navigate<HomeViewModel>();
		}

		private void SetInvalid(string message)
		{
			EmailValidationState = ValidationState.Invalid;
			EmailValidationMessage = message;
		}
	}
}
