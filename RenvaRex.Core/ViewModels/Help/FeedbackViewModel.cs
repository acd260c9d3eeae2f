/*
 * Collects a feedback message of the kind chosen at navigation, checks that it has text, and sends
 * it with the app version and a device description taken from the device info plugin. SendCommand
 * runs SendAsync and is disabled while IsLoading is true. On success the banner feedback service
 * is told, a thank-you alert shows and the screen closes. Other failures keep the screen open and
 * show their reason in ValidationMessage, while a cancelled send shows nothing.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models.Help;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Help
{
    /// <summary>
    /// Screen where the user sends feedback of the given kind. Send needs some text; the sent
    /// feedback carries the app version and device, the feedback banner stops asking, and the
    /// screen closes after a thank-you.
    /// </summary>
    public class FeedbackViewModel : BaseViewModel, IMvxViewModel<FeedbackViewModel.Parameters>
    {
        private readonly IFeedbackService _feedbackService;
        private readonly IDeviceInfoPlugin _deviceInfo;

        private string _message;
        private string _validationMessage;
        private bool _isLoading;

        public FeedbackViewModel(ICoreServices coreServices, IFeedbackService feedbackService, IDeviceInfoPlugin deviceInfo) : base(coreServices)
        {
            _feedbackService = feedbackService;
            _deviceInfo = deviceInfo;

            // The CanExecute check reads IsLoading, which is why the IsLoading setter raises a
            // change for SendCommand so the view asks again.
            SendCommand = new FAMvxAsyncCommand(SendAsync, () => !IsLoading);

            ViewName = "Feedback";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Feedback";
        }

        public FeedbackType FeedbackType { get; private set; }

        /// <summary>
        /// The kind of feedback as shown to the user.
        /// </summary>
        public string FeedbackTypeText => FeedbackType.GetEnumDisplayLocalized();

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public string ValidationMessage
        {
            get => _validationMessage;
            set => SetProperty(ref _validationMessage, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetProperty(ref _isLoading, value);
                RaisePropertyChanged(() => SendCommand);
            }
        }

        public IMvxAsyncCommand SendCommand { get; }

        public void Prepare(Parameters parameter)
        {
            // When no parameters are passed, the kind falls back to GeneralFeedback.
            FeedbackType = parameter?.FeedbackType ?? FeedbackType.GeneralFeedback;
        }

        private async Task SendAsync()
        {
            // Whitespace-only text counts as empty; the check runs before IsLoading is set, so the
            // button never enters the loading state for it.
            if (string.IsNullOrWhiteSpace(Message))
            {
                ValidationMessage = "Please tell us what you think.";
                return;
            }

            try
            {
                IsLoading = true;
                // Clears any earlier validation or error text before the request starts.
                ValidationMessage = null;
                await _feedbackService.SendFeedbackAsync(new Feedback
                {
                    FeedbackType = FeedbackType,
                    Message = Message.Trim(),
                    AppVersion = _deviceInfo.AppVersion,
                    Device = $"{_deviceInfo.Manufacturer} {_deviceInfo.Model} ({_deviceInfo.OperatingSystem} {_deviceInfo.OperatingSystemVersion})",
                }, AliveToken);

                // Reached only when the send completed without throwing, so the feedback banner
                // stops asking only after a real send.
                CoreServices.BannerFeedbackService.UserProvidedFeedbackTroughAppForm();
                UserInteraction.LowPriorityAlert("Thanks for your feedback!");
                await NavigationService.Close(this);
            }
            catch (NoNetworkConnectionException)
            {
                // Being offline shows the standard no-network text, and the typed message stays in
                // place for a retry.
                ValidationMessage = Strings.Common_NoNetwork;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                ValidationMessage = Strings.Common_GeneralAppError;
            }
            finally
            {
                // Runs on every path, including cancellation, so Send is always enabled again.
                IsLoading = false;
            }
        }

        public class Parameters
        {
            public FeedbackType FeedbackType { get; set; }
        }
    }
}
