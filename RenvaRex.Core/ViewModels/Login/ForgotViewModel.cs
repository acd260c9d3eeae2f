/*
 * Sends a password reset request for an email address. SendAsync validates the trimmed email,
 * shows the result on the email field, and only then calls ForgotPasswordAsync. After success it
 * shows an alert and closes the screen. Network, server and unexpected errors all appear as an
 * invalid state on the email field, and IsLoading blocks a second send while a request runs.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Validation;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Login
{
    /// <summary>
    /// Forgotten password: the user types the account's email and Send asks the server to mail a
    /// reset link. On success an alert says so and the screen closes.
    /// </summary>
    public class ForgotViewModel : BaseViewModel
    {
        private readonly IProfileValidator _profileValidator;
        private readonly IAccountService _accountService;

        private string _email;
        private ValidationState _emailValidationState;
        private string _emailValidationMessage;
        private bool _emailIsLoading;
        private bool _isLoading;

        public ForgotViewModel(ICoreServices coreServices, IProfileValidator profileValidator, IAccountService accountService)
            : base(coreServices)
        {
            _profileValidator = profileValidator;
            _accountService = accountService;

            // The command can't run while a request is in flight.
            SendCommand = new FAMvxAsyncCommand(SendAsync, () => !IsLoading);

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Forgot Password";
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
            set => SetProperty(ref _emailIsLoading, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetProperty(ref _isLoading, value);
                // Raising a change on SendCommand makes bindings re-read the command and its
                // can-execute state whenever loading changes.
                RaisePropertyChanged(() => SendCommand);
            }
        }

        public IMvxAsyncCommand SendCommand { get; }

        private async Task SendAsync()
        {
            // The same trimmed email is validated, sent and shown in the alert.
            var email = Email?.Trim();
            var result = _profileValidator.ValidateEmail(email);
            // The state is set on every send, so an earlier Invalid state is replaced as soon as
            // the input passes.
            EmailValidationState = result.IsValid ? ValidationState.Valid : ValidationState.Invalid;
            EmailValidationMessage = result.Message;
            if (!result.IsValid)
            {
                return;
            }

            try
            {
                // IsLoading is set inside the try so that the finally block resets it on every
                // outcome.
                IsLoading = true;
                await _accountService.ForgotPasswordAsync(email, AliveToken);

                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Title = "Check your email",
                    Message = $"We have sent a link to reset your password to {email}.",
                    Mode = BootAlertMode.Alert,
                });
                // The screen closes once the alert's task completes, and only after a successful
                // request.
                await NavigationService.Close(this);
            }
            catch (NoNetworkConnectionException)
            {
                // The specific catches come before the general one. Here a missing connection
                // shows the no-network text on the email field.
                SetInvalid(Strings.Common_NoNetwork);
            }
            catch (OperationCanceledException)
            {
            }
            catch (ApiServiceException ex)
            {
                // For API errors, the server's message is shown as the field error.
                SetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                // Unexpected failures are logged and shown as a general error.
                Log.Exception(ex);
                SetInvalid(Strings.Common_GeneralAppError);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void SetInvalid(string message)
        {
            EmailValidationState = ValidationState.Invalid;
            EmailValidationMessage = message;
        }
    }
}
