/*
 * Drives a screen's inline message panel for empty states and errors. Each Show overload builds an
 * ActionMessageModel and routes it through the model overload, which sets Message and ShowMessage
 * together; the Message setter refreshes IsError and IsMessage, and ShowMessage refreshes
 * IsMessageHidden. Initialize supplies the owner whose ReloadCommand becomes the retry action for
 * errors.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Components
{
    /// <summary>
    /// The inline message panel of a screen (empty states and errors). Show fills Message and makes
    /// the panel visible; an error offers a retry that runs the owner's ReloadCommand.
    /// </summary>
    public class MessageViewModelComponent : BaseViewModelComponent, IMessageViewModelComponent
    {
        /// <summary>
        /// Optional; until Initialize sets it, error messages carry no retry action.
        /// </summary>
        private IReloadEnabled _parent;
        private bool _showMessage;
        private ActionMessageModel _message = new ActionMessageModel();

        public MessageViewModelComponent(ICoreServices coreServices) : base(coreServices)
        {
        }

        public bool ShowMessage
        {
            get => _showMessage;
            set
            {
                // SetProperty reports whether the value changed, so IsMessageHidden is raised only
                // on a real change.
                if (SetProperty(ref _showMessage, value))
                {
                    RaisePropertyChanged(nameof(IsMessageHidden));
                }
            }
        }

        public bool IsMessageHidden => !ShowMessage;

        public ActionMessageModel Message
        {
            get => _message;
            set
            {
                SetProperty(ref _message, value);
                // Raised even when the same model is set again.
                RaisePropertyChanged(nameof(IsError));
                RaisePropertyChanged(nameof(IsMessage));
            }
        }

        /// <summary>
        /// Both the Error and NoInternet modes count as errors; a null Message is neither an error
        /// nor a message.
        /// </summary>
        public bool IsError => Message != null && Message.Mode != BootInlineMode.Message;

        public bool IsMessage => Message != null && Message.Mode == BootInlineMode.Message;

        public void Initialize(IReloadEnabled parent)
        {
            _parent = parent;
        }

        public void Show(ActionMessageModel actionMessageModel)
        {
            Message = actionMessageModel;
            // Passing null clears Message and hides the panel.
            ShowMessage = actionMessageModel != null;
        }

        /// <summary>
        /// A missing network shows the no-internet message; any other error the given text or the
        /// general server error. Both offer a retry when the owner can reload.
        /// </summary>
        public void Show(Exception ex, string errorMessage = null)
        {
            // A missing network is not logged; a null exception is not logged either but still
            // shows the general server error in Error mode.
            var noNetwork = ex is NoNetworkConnectionException;
            if (!noNetwork && ex != null)
            {
                _coreServices?.Log?.Exception(ex);
            }

            // The given errorMessage is used only when the network is present; the retry text and
            // command both come from the owner's ReloadCommand, so they appear together or not at
            // all.
            Show(new ActionMessageModel
            {
                Title = "Oops!",
                Text = noNetwork ? Strings.NoNetworkMessage : errorMessage ?? Strings.GeneralServerErrorMessage,
                Mode = noNetwork ? BootInlineMode.NoInternet : BootInlineMode.Error,
                ImageSize = AMVImageSize.Normal,
                ImageStyle = ImageStyle.Square,
                MainActionText = _parent?.ReloadCommand != null ? Strings.Retry : null,
                MainActionCommand = _parent?.ReloadCommand,
            });
        }

        public void Show(
            string title,
            string body,
            string image = null,
            string actionText = null,
            Func<Task> action = null,
            AMVImageSize imageSize = AMVImageSize.Normal,
            ImageStyle imageStyle = ImageStyle.Square,
            string secondaryActionText = null,
            Func<Task> secondaryAction = null)
        {
            // Action texts are dropped when their action is null, and each action is wrapped in
            // its own async command, so a button never shows without something to run.
            Show(new ActionMessageModel
            {
                Title = title,
                Text = body,
                ImageName = image,
                ImageSize = imageSize,
                ImageStyle = imageStyle,
                Mode = BootInlineMode.Message,
                MainActionText = action != null ? actionText : null,
                MainActionCommand = action != null ? new FAMvxAsyncCommand(action) : null,
                SecondaryActionText = secondaryAction != null ? secondaryActionText : null,
                SecondaryActionCommand = secondaryAction != null ? new FAMvxAsyncCommand(secondaryAction) : null,
            });
        }
    }
}
