/*
 * Prepare stores the phone number, and both commands send it to the account service with
 * AliveToken. Verify checks the trimmed code locally before calling the service; every failure
 * goes through SetInvalid into CodeValidationState and CodeValidationMessage, while success clears
 * them, sets the verified flag, publishes the message and closes the screen. Resend is wrapped in
 * ExecuteProtected instead of local catches, so its failures never touch the code field. IsLoading
 * is the shared busy flag that both commands' can-execute checks read.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.AccountVerification.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.AccountVerification
{
    /// <summary>
    /// Screen where the user types the verification code sent to them. While it is shown,
    /// incoming deep links are not handled. Verify confirms the code; a confirmed number marks the
    /// account verified, is reported with a confirmed VerificationMessage and closes the screen.
    /// Resend texts a new code.
    /// </summary>
    public class VerifyAccountCodeViewModel : BaseViewModel, IMvxViewModel<VerifyAccountCodeViewModel.Parameters>
    {
        private readonly IAccountService _accountService;

        private string _phoneNumber;
        private string _code;
        private ValidationState _codeValidationState;
        private string _codeValidationMessage;
        private bool _isLoading;

        public VerifyAccountCodeViewModel(ICoreServices coreServices, IAccountService accountService) : base(coreServices)
        {
            _accountService = accountService;

            // Both can-execute checks read IsLoading, so neither command can start while either
            // call is in flight.
            VerifyCommand = new FAMvxAsyncCommand(VerifyAsync, () => !IsLoading);
            ResendCommand = new FAMvxAsyncCommand(ResendAsync, () => !IsLoading);

            ViewName = "Enter the code";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Verify Account - Code";
        }

        /// <summary>
        /// The number the code was texted to.
        /// </summary>
        public string PhoneNumber => _phoneNumber;

        public string Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        public ValidationState CodeValidationState
        {
            get => _codeValidationState;
            set => SetProperty(ref _codeValidationState, value);
        }

        public string CodeValidationMessage
        {
            get => _codeValidationMessage;
            set => SetProperty(ref _codeValidationMessage, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                // The setter also raises change notices for both command properties so the
                // bindings re-read them when the busy flag flips.
                SetProperty(ref _isLoading, value);
                RaisePropertyChanged(() => VerifyCommand);
                RaisePropertyChanged(() => ResendCommand);
            }
        }

        public IMvxAsyncCommand VerifyCommand { get; }

        public IMvxAsyncCommand ResendCommand { get; }

        public void Prepare(Parameters parameter)
        {
            _phoneNumber = parameter?.PhoneNumber;
        }

        private async Task VerifyAsync()
        {
            // Trimmed so a code of only spaces counts as empty and the service gets no stray white
            // space, e.g. " 123456 " is sent as "123456".
            var code = Code?.Trim();
            if (string.IsNullOrEmpty(code))
            {
                SetInvalid("Please enter the code we sent you.");
                return;
            }

            try
            {
                IsLoading = true;
                // If this call throws, every success step below is skipped, so the account is
                // marked verified and the message published only after the service accepted the
                // code.
                await _accountService.ConfirmPhoneVerificationAsync(_phoneNumber, code, AliveToken);

                CodeValidationState = ValidationState.Valid;
                CodeValidationMessage = null;
                Preferences.IsAccountVerified = true;
                Messenger.Publish(new VerificationMessage(this, VerificationType.SMS, _phoneNumber, true));
                await NavigationService.Close(this);
            }
            catch (NoNetworkConnectionException)
            {
                // The specific exceptions are caught before the general one; a cancelled call is
                // caught next and leaves the field as it was.
                SetInvalid(Strings.Common_NoNetwork);
            }
            catch (OperationCanceledException)
            {
            }
            catch (ApiServiceException ex)
            {
                // An API error shows the service's own message under the field.
                SetInvalid(ex.Message);
            }
            catch (Exception ex)
            {
                // Only errors not caught above are logged, and the user sees the generic text.
                Log.Exception(ex);
                SetInvalid(Strings.Common_GeneralAppError);
            }
            finally
            {
                // Runs after Close as well, so the busy flag is reset in every case.
                IsLoading = false;
            }
        }

        private Task ResendAsync() =>
            ExecuteProtected(async () =>
            {
                IsLoading = true;
                // The notice is shown only when the send did not throw.
                await _accountService.SendPhoneVerificationAsync(_phoneNumber, AliveToken);
                UserInteraction.LowPriorityAlert($"We have sent a new code to {_phoneNumber}.");
            }, finallyAction: () =>
            {
                // The finally action just resets the flag and returns a completed task, since
                // there is nothing to await.
                IsLoading = false;
                return Task.CompletedTask;
            });

        /// <summary>
        /// Used by the empty-code check and every failure branch, so the state and the message
        /// always change together.
        /// </summary>
        private void SetInvalid(string message)
        {
            CodeValidationState = ValidationState.Invalid;
            CodeValidationMessage = message;
        }

        /// <summary>
        /// The navigation argument read by Prepare; a null parameter leaves the phone number null.
        /// </summary>
        public class Parameters
        {
            /// <summary>
            /// The number (E.164) the code was texted to.
            /// </summary>
            public string PhoneNumber { get; set; }
        }
    }
}
