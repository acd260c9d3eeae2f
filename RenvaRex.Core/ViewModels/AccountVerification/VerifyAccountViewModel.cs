/*
 * The displayed address is not kept locally: Email reads Preferences each time, and
 * OnVerificationMessage writes there and raises Email when the email step reports a new address.
 * Changing the email or switching to the phone opens the two step screens. Their
 * VerificationMessages come back through the subscription made in the constructor, which lasts
 * until ViewDestroy finishes the view model. IsLoading gates only the resend, so the other
 * commands stay available while a link is being sent.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.AccountVerification.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.AccountVerification
{
    /// <summary>
    /// Asks an unverified user to verify the account: resend the link to the current email,
    /// use another email, or verify by text message. A confirmed email or phone (VerificationMessage)
    /// marks the account verified and closes the screen.
    /// </summary>
    public class VerifyAccountViewModel : BaseViewModel, IMvxViewModel<VerifyAccountViewModel.Parameters>
    {
        private readonly IAccountService _accountService;
        private readonly MvxSubscriptionToken _verificationToken;

        private bool _isLoading;

        public VerifyAccountViewModel(ICoreServices coreServices, IAccountService accountService)
            : base(coreServices)
        {
            _accountService = accountService;

            ResendEmailCommand = new FAMvxAsyncCommand(ResendEmailAsync, () => !IsLoading);
            ChangeEmailCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<VerifyAccountEmailViewModel>());
            // The phone step gets an empty Parameters, so its Prepare receives a null number.
            VerifyByPhoneCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<VerifyAccountPhoneViewModel, VerifyAccountPhoneViewModel.Parameters>(
                new VerifyAccountPhoneViewModel.Parameters()));

            _verificationToken = Messenger.SubscribeOnMainThread<VerificationMessage>(OnVerificationMessage);

            ViewName = "Verify your account";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Verify Account";
        }

        public string Email => Preferences.Email;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetProperty(ref _isLoading, value);
                RaisePropertyChanged(() => ResendEmailCommand);
            }
        }

        public IMvxAsyncCommand ResendEmailCommand { get; }
        public IMvxAsyncCommand ChangeEmailCommand { get; }
        public IMvxAsyncCommand VerifyByPhoneCommand { get; }

        /// <summary>
        /// Empty, but required by IMvxViewModel&lt;Parameters&gt; so the screen can be opened with
        /// parameters.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
        }

        /// <summary>
        /// ExecuteProtected's finallyAction clears IsLoading after both success and failure, which
        /// re-enables ResendEmailCommand; the alert reads Email again, so it names the address the
        /// link went to.
        /// </summary>
        private Task ResendEmailAsync() =>
            ExecuteProtected(async () =>
            {
                IsLoading = true;
                await _accountService.SendEmailVerificationAsync(Email, AliveToken);
                UserInteraction.LowPriorityAlert($"We have sent a verification link to {Email}.");
            }, finallyAction: () =>
            {
                IsLoading = false;
                return Task.CompletedTask;
            });

        private void OnVerificationMessage(VerificationMessage message)
        {
            // Only an unconfirmed email message updates the stored address; an unconfirmed SMS
            // message matches neither branch and is ignored.
            if (message.Type == VerificationType.Email && !message.IsConfirmed)
            {
                Preferences.Email = message.Value;
                RaisePropertyChanged(() => Email);
            }

            // A confirmed message of either type verifies the account, so confirming by phone
            // closes this screen as well as the phone step.
            if (message.IsConfirmed)
            {
                Preferences.IsAccountVerified = true;
                NavigationService.Close(this);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            if (viewFinishing)
            {
                _verificationToken?.Dispose();
            }
        }

        /// <summary>
        /// Nothing to pass yet; deep links open the screen with an empty instance.
        /// </summary>
        public class Parameters
        {
        }
    }
}
