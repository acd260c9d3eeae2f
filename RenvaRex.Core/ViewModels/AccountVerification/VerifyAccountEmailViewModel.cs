/*
 * Validation runs first and stops before any request when the address fails. A passing address is
 * then checked by the mail checker, sent the link, announced on the messenger, confirmed to the
 * user in an alert, and the screen closes, in that order. Email, its validation state and its
 * message are the fields the view binds, and every failure path writes into the same state and
 * message through SetInvalid. IsLoading gates NextCommand for the whole request, so a second tap
 * cannot start another send while one is running.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Validation;
using RenvaRex.Core.ViewModels.AccountVerification.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.AccountVerification
{
    /// <summary>
    /// Verification by email: starts on the user's current address, which can be changed. Next
    /// checks the address (fixing common domain typos), sends the verification link, reports the
    /// (unconfirmed) address with a VerificationMessage and closes after telling the user.
    /// </summary>
    public class VerifyAccountEmailViewModel : BaseViewModel
    {
        private readonly IProfileValidator _profileValidator;
        private readonly IMailCheckerHelper _mailCheckerHelper;
        private readonly IAccountService _accountService;

        private string _email;
        private ValidationState _emailValidationState;
        private string _emailValidationMessage;
        private bool _isLoading;

        public VerifyAccountEmailViewModel(
            ICoreServices coreServices,
            IProfileValidator profileValidator,
            IMailCheckerHelper mailCheckerHelper,
            IAccountService accountService)
            : base(coreServices)
        {
            _profileValidator = profileValidator;
            _mailCheckerHelper = mailCheckerHelper;
            _accountService = accountService;

            // Starts from the stored address; Preferences.Email itself changes only when the
            // VerificationMessage published after a successful send reaches
            // VerifyAccountViewModel.
            _email = Preferences.Email;
            NextCommand = new FAMvxAsyncCommand(NextAsync, () => !IsLoading);

            ViewName = "What's your email?";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Verify Account - Email";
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

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetProperty(ref _isLoading, value);
                // Raising the command property makes bound views read NextCommand again, which
                // re-evaluates its !IsLoading can-execute check.
                RaisePropertyChanged(() => NextCommand);
            }
        }

        public IMvxAsyncCommand NextCommand { get; }

        private async Task NextAsync()
        {
            // The trimmed copy is what gets validated and sent; the bound Email keeps the user's
            // spacing unless the checker replaces it below, and a null Email stays null for the
            // validator.
            var email = Email?.Trim();
            var result = _profileValidator.ValidateEmail(email);
            EmailValidationState = result.IsValid ? ValidationState.Valid : ValidationState.Invalid;
            EmailValidationMessage = result.Message;
            if (!result.IsValid)
            {
                return;
            }

            try
            {
                IsLoading = true;
                var (checkedEmail, state) = await _mailCheckerHelper.CheckAsync(email);
                // Only a fixed typo replaces the address; both the local copy, used for sending
                // and for the alert text, and the bound property change, so the field shows what
                // was actually sent.
                if (state == EmailState.BadInputFixed)
                {
                    email = checkedEmail;
                    Email = checkedEmail;
                }

                await _accountService.SendEmailVerificationAsync(email, AliveToken);
                // Published before the alert and the close; the false flag marks the address as
                // sent but unconfirmed, which VerifyAccountViewModel stores as the user's email.
                Messenger.Publish(new VerificationMessage(this, VerificationType.Email, email, false));

                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Title = "Check your email",
                    Message = $"We have sent a verification link to {email}.",
                    Mode = BootAlertMode.Alert,
                });
                await NavigationService.Close(this);
            }
            catch (NoNetworkConnectionException)
            {
                SetInvalid(Strings.Common_NoNetwork);
            }
            catch (OperationCanceledException)
            {
            }
            catch (ApiServiceException ex)
            {
                // Server errors show their own message under the field; a cancelled request,
                // caught just above, changes nothing on screen.
                SetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                SetInvalid(Strings.Common_GeneralAppError);
            }
            finally
            {
                // Runs after success and after every catch, so Next is enabled again after any
                // failure; failed validation returns before IsLoading is ever set.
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
