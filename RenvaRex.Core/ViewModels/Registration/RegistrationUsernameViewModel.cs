/*
 * Handles the username step. NextAsync trims the name, checks its format locally and then asks the
 * account service whether it is free. Only then does it store the name in the shared
 * RegistrationModel and open the password step. UsernameIsLoading blocks NextCommand for the whole
 * server round trip. Every rejection goes through SetInvalid, which also fires the shake
 * interaction.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Validation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Registration
{
	/// <summary>
	/// Sign-up step 2: the username. Next checks its format, then asks the server whether it is
	/// free; a rejected name shakes the field.
	/// </summary>
	public class RegistrationUsernameViewModel : BaseViewModel, IMvxViewModel<RegistrationModel>
	{
		private readonly IProfileValidator _profileValidator;
		private readonly IAccountService _accountService;

		private RegistrationModel _registration;
		private string _username;
		private ValidationState _usernameValidationState;
		private string _usernameValidationMessage;
		private bool _usernameIsLoading;

		public RegistrationUsernameViewModel(ICoreServices coreServices, IProfileValidator profileValidator, IAccountService accountService, IMvxHelper mvxHelper)
			: base(coreServices)
		{
			_profileValidator = profileValidator;
			_accountService = accountService;

			// The interaction is raised by SetInvalid, so it fires for format errors, taken names,
			// missing network and server errors alike.
			ShakeUsernameInteraction = mvxHelper.CreateInteraction();
			// Notifications for this can-execute check come from the UsernameIsLoading setter.
			NextCommand = new FAMvxAsyncCommand(NextAsync, () => !UsernameIsLoading);

			ShouldTrackScreenView = true;
			ViewNameForScreenTracking = "Registration - Username";
		}

		public string Username
		{
			get => _username;
			set => SetProperty(ref _username, value);
		}

		public ValidationState UsernameValidationState
		{
			get => _usernameValidationState;
			set => SetProperty(ref _usernameValidationState, value);
		}

		public string UsernameValidationMessage
		{
			get => _usernameValidationMessage;
			set => SetProperty(ref _usernameValidationMessage, value);
		}

		public bool UsernameIsLoading
		{
			get => _usernameIsLoading;
			set
			{
				SetProperty(ref _usernameIsLoading, value);
				RaisePropertyChanged(() => NextCommand);
			}
		}

		public ITMvxInteraction ShakeUsernameInteraction { get; }

		public IMvxAsyncCommand NextCommand { get; }

		public void Prepare(RegistrationModel parameter)
		{
			_registration = parameter ?? new RegistrationModel();
			// A name already in the field is kept; otherwise the one stored in the model is shown.
			Username ??= _registration.Username;
		}

		private async Task NextAsync()
		{
			var username = Username?.Trim();
			var result = _profileValidator.ValidateUsername(username);
			if (!result.IsValid)
			{
				SetInvalid(result.Message);
				return;
			}

			try
			{
				UsernameIsLoading = true;
				// Only the trimmed name that passed the format check is sent.
				if (!await _accountService.IsUsernameAvailableAsync(username, AliveToken))
				{
					SetInvalid("This username is already taken.");
					return;
				}

				UsernameValidationState = ValidationState.Valid;
				UsernameValidationMessage = null;
				// The model is updated only after the server confirmed the name is free.
				_registration.Username = username;
				// Navigation sits inside the try, so a failure there is logged and shown like any
				// other error.
				await NavigationService.Navigate<RegistrationPasswordViewModel, RegistrationModel>(_registration);
			}
			catch (NoNetworkConnectionException)
			{
				SetInvalid(Strings.Common_NoNetwork);
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
				// An ApiServiceException shows its own text; anything else shows the generic app
				// error.
				SetInvalid(ex is ApiServiceException ? ex.Message : Strings.Common_GeneralAppError);
			}
			finally
			{
				// Runs after every outcome, including the early return and a successful
				// navigation.
				UsernameIsLoading = false;
			}
		}

		private void SetInvalid(string message)
		{
			UsernameValidationState = ValidationState.Invalid;
			UsernameValidationMessage = message;
			ShakeUsernameInteraction.Raise();
		}
	}
}
