/*
 * Carries an entity's id, name, type, optional photo and review summary into a details screen, and
 * provides a base view model holding that screen's bindable pages, the selected page index and an
 * inline message component. The constructor links a cancellation source to AliveToken, and
 * ViewDestroy cancels it when the view is finishing. Failures go through ShowInlineError: a
 * no-network exception goes straight to the message component, and any other exception shows a
 * titled message whose optional Retry action runs RefreshAsync, which calls Initialize again.
 * Subclasses can change the retry choice and the message text by overriding CanRetry and
 * GetErrorMessageFromException.
 */
namespace RenvaRex.Core.ViewModels
{
    using RenvaRex.Core.Exceptions;
    using RenvaRex.Core.Resources;
    using RenvaRex.Core.Utilities;
    using RenvaRex.Core.Utilities.Tabs;
    using RenvaRex.Core.ViewModels.Components;
    using RenvaRex.Core.ViewModels.FAList;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using MvvmCross.ViewModels;
    using RenvaRex.Core.Services;
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Reviews;
    using RenvaRex.Core.Models.Imaging;

    public class PagedEnityDetailsParameters
    {
        public string EntityId { get; set; }
        public string EntityName { get; set; }
        public Media Photo { get; set; }
        public EntityType EntityType { get; set; }

        public ReviewSummary ReviewSummary { get; set; }

        /// <summary>
        /// Leaves every property at its default, so callers set the values afterwards.
        /// </summary>
        public PagedEnityDetailsParameters() { }

        /// <summary>
        /// Photo and review summary default to null, so callers that only know the id, name and
        /// type can omit them.
        /// </summary>
        public PagedEnityDetailsParameters(
            string entityId,
            string entityName,
            EntityType entityType,
            Media photo = null,
            ReviewSummary reviewSummary = null)
        {
            this.EntityId = entityId;
            this.EntityName = entityName;
            this.EntityType = entityType;
            this.Photo = photo;
            this.ReviewSummary = reviewSummary;
        }
    }

    public class BaseDetailsViewModel : BaseViewModel, IPageViewModel
    {
        MvxObservableCollection<Page> _pages;
        protected int _pageIndex;

        /// <summary>
        /// Because it is linked, its token is cancelled when AliveToken is cancelled and also when
        /// ViewDestroy runs with viewFinishing true.
        /// </summary>
        protected CancellationTokenSource _cancellationTokenSource;

        public MvxObservableCollection<Page> Pages
        {
            get => _pages;
            set => SetProperty(ref _pages, value);
        }

        /// <summary>
        /// The explicit interface member returns the same collection, typed read-only.
        /// </summary>
        IReadOnlyList<Page> IPageViewModel.Pages => Pages;

        public int PageIndex
        {
            get => _pageIndex;
            set => SetProperty(ref _pageIndex, value);
        }

        #region MESSAGE PROPERTIES
        /// <summary>
        /// These read-through properties raise no change events of their own; ShowInlineError
        /// raises them after each message update.
        /// </summary>
        [Obsolete("Bind MessageViewModelComponent directly")]
        public string MessageTitle => MessageViewModelComponent.Message.Title;
        [Obsolete("Bind MessageViewModelComponent directly")]
        public string Message => MessageViewModelComponent.Message.Text;
        [Obsolete("Bind MessageViewModelComponent directly")]
        public string MessageActionTitle => MessageViewModelComponent.Message.MainActionText;
        [Obsolete("Bind MessageViewModelComponent directly")]
        public bool ShowMessage => MessageViewModelComponent.ShowMessage;
        [Obsolete("Bind MessageViewModelComponent directly")]
        public BootInlineMode MessageMode => MessageViewModelComponent.Message.Mode;
        [Obsolete("Bind MessageViewModelComponent directly")]
        public MvvmCross.Commands.IMvxAsyncCommand MessageActionCommand => MessageViewModelComponent.Message.MainActionCommand;
        public IMessageViewModelComponent MessageViewModelComponent { get; }
        #endregion

        public ITMvxInteraction MoveToTopInteraction { get; }
        public ITMvxInteraction<Page> ChangeTabInteraction { get; }

        public BaseDetailsViewModel(ICoreServices coreServices, IMessageViewModelComponent messageViewModelComponent, IMvxHelper mvxHelper)
            : base(coreServices)
        {
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            this.MessageViewModelComponent = messageViewModelComponent;
            // The component receives this view model before the interactions exist, so Initialize
            // should not rely on them.
            this.MessageViewModelComponent.Initialize(this);

            this.MoveToTopInteraction = mvxHelper.CreateInteraction();
            this.ChangeTabInteraction = mvxHelper.CreateInteraction<Page>();
        }

        protected override async Task RefreshAsync()
        {
            await Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // A destroy with viewFinishing false leaves the token uncancelled.
            if (viewFinishing)
            {
                _cancellationTokenSource?.Cancel();
            }
        }

        protected void ShowInlineError(Exception ex)
        {
            if (ex is NoNetworkConnectionException noNetworkException)
            {
                // The no-network case uses the component's own overload instead of the generic
                // title and body below.
                MessageViewModelComponent.Show(noNetworkException);
            }
            else
            {
                bool canRetry = CanRetry(ex);

                // With GetErrorMessageFromException returning null, the body falls back to the
                // general error string; with CanRetry false, both actionText and action are null.
                MessageViewModelComponent.Show(
                    title: "Oops!",
                    body: GetErrorMessageFromException(ex) ?? Strings.GeneralAppErrorMessage,
                    actionText: canRetry ? "Retry" : null,
                    action: canRetry ? () => RefreshAsync() : (Func<Task>)null,
                    imageSize: AMVImageSize.Normal,
                    imageStyle: ImageStyle.Square);
            }

            RaisePropertyChanged(nameof(ShowMessage));
            RaisePropertyChanged(nameof(MessageTitle));
            RaisePropertyChanged(nameof(Message));
            RaisePropertyChanged(nameof(MessageActionTitle));
            RaisePropertyChanged(nameof(MessageTitle));
            RaisePropertyChanged(nameof(MessageMode));
            RaisePropertyChanged(nameof(MessageActionCommand));
        }

        /// <summary>
        /// The default offers Retry for every exception other than the no-network case.
        /// </summary>
        protected virtual bool CanRetry(Exception ex) => true;

        protected virtual string GetErrorMessageFromException(Exception ex) => null;
    }
}
