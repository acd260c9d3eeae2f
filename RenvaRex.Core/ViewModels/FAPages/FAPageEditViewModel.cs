/*
 * Drives the edit screen for an existing page: the page passed in is cloned and every edit is made
 * on that clone, while the original is kept to compare social handles against when saving. Prepare
 * binds the clone to the address, links and photo components. Initialize then fetches the server
 * copy, adopts it and binds the components again. Done uploads changed images, sends the update
 * and returns the edited page as the picker result. Delete and messenger updates about membership
 * can also end the screen, and child screens for categories, hours and admins receive the working
 * page.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using MvvmCross.Navigation;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using System.ComponentModel.DataAnnotations;
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.Components;
using System;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.CustomMvx.ViewModels;
using MvvmCross.Commands;
using RenvaRex.Core.ViewModels.Comments.Utils;

namespace RenvaRex.Core.ViewModels.FAPages
{
    public class FAPageEditViewModel : BaseViewModelPicker<FAPageEditViewModel.Parameters, FAPageEditViewModel.Result>, IEmbeddedMapViewModel
    {
        private const string BundleKey = "FAPageCreateDetailsViewModelBundleKey";

        private readonly IEmbeddedMapViewModelComponent _embeddedMapViewModelComponent;
        private readonly IFAPagesService _faPagesService;
        private readonly IRetryableService _retryable;
        private readonly IFAPagesHelper _faPagesHelper;
        private readonly ITextFormatter _textFormatter;

        private FAPage _faPage;
        private IReadonlyFAPage _faOriginalPage;
        private Point _defaultLocation;
        private CancellationTokenSource _cancellationTokenSource;
        private bool _worldwide;
        private readonly MvvmCross.Plugin.Messenger.MvxSubscriptionToken _pageMessageToken;
        private bool _closeOnDisplay;

        /// <summary>
        /// Stores a new Point built from the incoming coordinates rather than the caller's
        /// instance, so later changes to the caller's object don't reach the page; null clears the
        /// location.
        /// </summary>
        public Point Location
        {
            get => _faPage.Location;
            set
            {
                if (value != null)
                {
                    _faPage.Location = new Point()
                    {
                        Latitude = value.Latitude,
                        Longitude = value.Longitude,
                    };
                }
                else
                {
                    _faPage.Location = null;
                }
                RaisePropertyChanged();
            }
        }

        public Point DefaultLocation
        {
            get => _defaultLocation;
            set => SetProperty(ref _defaultLocation, value);
        }

        /// <summary>
        /// Besides its own change, raises the labels that depend on the name and DoneCommand, so
        /// anything bound to the command can re-read whether Done is allowed.
        /// </summary>
        public string Name
        {
            get => _faPage.Name;
            set
            {
                _faPage.Name = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(NameAndDescriptionRequiredLabel));
                RaisePropertyChanged(nameof(NameRequiredLabel));
                RaisePropertyChanged(nameof(DoneCommand));
            }
        }

        /// <summary>
        /// Mirrors Name: a description change can change both requirement labels and whether Done
        /// is allowed.
        /// </summary>
        public Models.Text.RichText RichDescription
        {
            get => _faPage.RichDescription;
            set
            {
                _faPage.RichDescription = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(NameAndDescriptionRequiredLabel));
                RaisePropertyChanged(nameof(DescriptionRequiredLabel));
                RaisePropertyChanged(nameof(DoneCommand));
            }
        }

        /// <summary>
        /// Title-cases the page's first tag; with no tags the formatter gets null.
        /// </summary>
        public string PageType => _textFormatter.ToTitleCase(_faPage.Tags?.FirstOrDefault());

        /// <summary>
        /// Shows the name requirement first and falls back to the description one only when the
        /// helper returns null for the name, so one label covers both fields.
        /// </summary>
        public string NameAndDescriptionRequiredLabel => _faPagesHelper.GetNameRequiredLabel(_faPage?.Name)
            ?? _faPagesHelper.GetDescriptionRequiredLabel(_faPage?.RichDescription?.Text);

        public string NameRequiredLabel => _faPagesHelper.GetNameRequiredLabel(_faPage?.Name);

        public string DescriptionRequiredLabel => _faPagesHelper.GetDescriptionRequiredLabel(_faPage?.RichDescription?.Text);

        public string ContactName
        {
            get => _faPage.ContactName;
            set
            {
                _faPage.ContactName = value;
                RaisePropertyChanged();
            }
        }

        public string MobileNumber
        {
            get => _faPage.MobileNumber;
            set
            {
                _faPage.MobileNumber = value;
                RaisePropertyChanged();
            }
        }

        public string WorkPhoneNumber
        {
            get => _faPage.WorkPhoneNumber;
            set
            {
                _faPage.WorkPhoneNumber = value;
                RaisePropertyChanged();
            }
        }

        public string FaxNumber
        {
            get => _faPage.FaxNumber;
            set
            {
                _faPage.FaxNumber = value;
                RaisePropertyChanged();
            }
        }

        public string Email
        {
            get => _faPage.Email;
            set
            {
                _faPage.Email = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Depends on the working page's membership, so it is raised again when a message replaces
        /// the page.
        /// </summary>
        public bool ShowDelete => _faPagesHelper.CanDelete(_faPage.Membership);

        public IAddressEditViewModelComponent AddressEditViewModelComponent { get; }
        public ILinksViewModelComponent LinksViewModelComponent { get; }
        public ICoverPhotoEditViewModelComponent CoverPhotoEditViewModelComponent { get; }
        public IProfilePhotoEditViewModelComponent ProfilePhotoEditViewModelComponent { get; }
        public ISuggestionsViewModelComponent SuggestionsViewModelComponent { get; }


        public IMvxAsyncCommand DoneCommand { get; }
        public IMvxAsyncCommand DeleteCommand { get; }
        public IMvxAsyncCommand ChangeLocationCommand { get; }
        public IMvxAsyncCommand ChangeBusinessHoursCommand { get; }
        public IMvxAsyncCommand ChangeServiceCategoriesCommand { get; }
        public IMvxAsyncCommand ChangeAdminsCommand { get; }


        /// <summary>
        /// Components and services arrive through injection; the commands and the messenger
        /// subscription are set up here, before Prepare supplies a page.
        /// </summary>
        public FAPageEditViewModel(
            ICoreServices coreServices,
            ITextFormatter textFormatter,
            IEmbeddedMapViewModelComponent embeddedMapViewModelComponent,
            IAddressEditViewModelComponent addresseditViewModelComponent,
            ILinksViewModelComponent linksViewModelComponent,
            ICoverPhotoEditViewModelComponent coverPhotoEditViewModelComponent,
            IProfilePhotoEditViewModelComponent profilePhotoEditViewModelComponent,
            IFAPagesService faPagesService,
            IRetryableService retryable,
            IFAPagesHelper faPagesHelper,
            ISuggestionsViewModelComponent suggestionsViewModelComponent
            ) : base(coreServices)
        {
            // Linked to AliveToken, so fetches and deletes made with this source are cancelled
            // when the view model's lifetime token is.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            _embeddedMapViewModelComponent = embeddedMapViewModelComponent;
            AddressEditViewModelComponent = addresseditViewModelComponent;
            LinksViewModelComponent = linksViewModelComponent;
            CoverPhotoEditViewModelComponent = coverPhotoEditViewModelComponent;
            ProfilePhotoEditViewModelComponent = profilePhotoEditViewModelComponent;
            SuggestionsViewModelComponent = suggestionsViewModelComponent;
            _faPagesService = faPagesService;
            _retryable = retryable;
            _faPagesHelper = faPagesHelper;
            _textFormatter = textFormatter;
            // Lets validity changes in the links component refresh DoneCommand.
            LinksViewModelComponent.PropertyChanged += LinksViewModelComponent_PropertyChanged;

            // Only Done has a can-execute check; the other commands run whenever invoked.
            DoneCommand = new FAMvxAsyncCommand(DoneAsync, CanExecuteDone);
            DeleteCommand = new FAMvxAsyncCommand(DeleteAsync, null);
            ChangeBusinessHoursCommand = new FAMvxAsyncCommand(ChangeBusinessHoursAsync);
            ChangeServiceCategoriesCommand = new FAMvxAsyncCommand(ChangeServiceCategoriesAsync);
            ChangeAdminsCommand = new FAMvxAsyncCommand(ChangeAdminsAsync);
            ChangeLocationCommand = new MvxAsyncCommand(ChangeLocationAsync);
            // Keeping the token in a field keeps the subscription alive, since the MvvmCross
            // messenger holds subscriptions weakly by default.
            _pageMessageToken = Messenger.SubscribeOnMainThread<FAPageMessage>(OnFAPageMessage);
            ViewName = "Edit Page";
        }

        /// <summary>
        /// Returned to the caller through SetPickerResult: the page to use afterwards and whether
        /// it was edited or deleted.
        /// </summary>
        public class Result
        {
            public Status Status { get; set; }
            public FAPage FAPage { get; set; }
        }

        /// <summary>
        /// Prepare reads FAPage, which must be non-null because it is cloned straight away.
        /// </summary>
        public class Parameters
        {
            public string FAPageId { get; set; }
            public IReadonlyFAPage FAPage { get; set; }
        }

        public enum Status
        {
            None,
            Edited,
            Deleted
        }

        /// <summary>
        /// Edits go to a clone so the caller's page is left untouched if the user backs out; the
        /// original is kept for the social-handle comparison in DoneAsync.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            base.Prepare(parameter);
            _faPage = parameter.FAPage.Clone();
            _faOriginalPage = parameter.FAPage;
            // Set before Initialize so the address component starts with the area hidden.
            AddressEditViewModelComponent.ShowArea = false;
            AddressEditViewModelComponent.Initialize(_faPage);
            LinksViewModelComponent.Initialize(_faPage, null);
            CoverPhotoEditViewModelComponent.Initialize(_faPage, EntityType.Page, Services.MediaUploader.BlobContainers.FAPageCover);
            ProfilePhotoEditViewModelComponent.Initialize(_faPage, EntityType.Page, Services.MediaUploader.BlobContainers.FAPage);
        }

        /// <summary>
        /// Replaces the prepared clone with the server's page. When both share a version, photos
        /// set on the clone win and the server's are used only where the clone has none; for
        /// example, with both at version 3 and a cover on the clone, that cover is kept. With
        /// different versions the server page is taken whole.
        /// </summary>
        public override async Task Initialize()
        {
            var page = await _faPagesService.GetFAPage(this._faPage.Id, _cancellationTokenSource.Token);

            if (_faPage?.Version == page.Version)
            {
                page.ProfilePhoto = _faPage.ProfilePhoto ?? page.ProfilePhoto;
                page.CoverPhoto = _faPage.CoverPhoto ?? page.CoverPhoto;
            }

            this._faPage = page;

            // The map component receives this view model as its IEmbeddedMapViewModel and runs
            // before DefaultLocation is read for the suggestions below.
            await _embeddedMapViewModelComponent.InitializeAsync(this, Strings.RenvaRexPage_PageLocation);

            await SuggestionsViewModelComponent.Initialize(DefaultLocation?.ToCoordinate(), AliveToken);
            // Each component was bound to the clone in Prepare, so it is given the fetched page
            // that has just replaced _faPage.
            AddressEditViewModelComponent.Initialize(_faPage);
            LinksViewModelComponent.Initialize(_faPage, null);
            CoverPhotoEditViewModelComponent.Initialize(_faPage, EntityType.Page, Services.MediaUploader.BlobContainers.FAPageCover);
            ProfilePhotoEditViewModelComponent.Initialize(_faPage, EntityType.Page, Services.MediaUploader.BlobContainers.FAPage);
            UpdateSuggestions();
        }

        /// <summary>
        /// Seeds the suggestions list with the signed-in user, built from stored preferences; the
        /// description joins first and last name with one space.
        /// </summary>
        private void UpdateSuggestions()
        {
            var loggedInUser = new FAEntity()
            {
                Id = Preferences.UserId,
                Description = Preferences.FirstName + " " + Preferences.LastName,
                AccountLevel = MembershipService.Levels,
                Photo = Preferences.ProfileMedia,
                Type = EntityType.User,
            };
            SuggestionsViewModelComponent
                .InitialSuggestionsBuilder()
                .AddFromIdentiy(loggedInUser)
                .Build();
        }

        /// <summary>
        /// A close requested by a membership message while the view was hidden takes effect here,
        /// ending the screen with a null result. PageType is raised on every appearance.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            if (_closeOnDisplay)
            {
                NavigationService.Close<Result>(this, null);
            }
            RaisePropertyChanged(nameof(PageType));
        }

        /// <summary>
        /// Ignores messages about other pages. Losing membership only sets a flag, so the close
        /// happens on the next ViewAppeared.
        /// </summary>
        private void OnFAPageMessage(FAPageMessage message)
        {
            if (message.Page?.Id != _faPage?.Id) return;
            if (message.UpdateAction == FAPageMessageUpdateAction.ChangedMembershipOrFollow
                && message.Page.Membership == MembershipState.NonMember)
            { _closeOnDisplay = true; return; }

            // When the working page says Owner and the message reports Admin, the page is replaced
            // with a clone of the message's page and every component is bound to it, so Delete
            // visibility follows the new role.
            if (message.UpdateAction == FAPageMessageUpdateAction.ChangedMembershipOrFollow
                && (_faPage.Membership == MembershipState.Owner
                    && message.Page.Membership == MembershipState.Admin))
            {
                _faPage = message.Page.Clone();
                AddressEditViewModelComponent.Initialize(_faPage);
                LinksViewModelComponent.Initialize(_faPage, null);
                CoverPhotoEditViewModelComponent.Initialize(_faPage, EntityType.Page, Services.MediaUploader.BlobContainers.FAPageCover);
                ProfilePhotoEditViewModelComponent.Initialize(_faPage, EntityType.Page, Services.MediaUploader.BlobContainers.FAPage);
                RaisePropertyChanged(nameof(ShowDelete));
            }
        }

        /// <summary>
        /// Child screens receive the working page, not the original, so they see edits made here.
        /// </summary>
        private async Task ChangeServiceCategoriesAsync()
        {
            var parameters = new FAPageCategoriesViewModel.Parameters()
            {
                FAPage = _faPage,
                Mode = FAPageCategoriesViewModel.Mode.Edit
            };
            await NavigationService.Navigate<FAPageCategoriesViewModel, FAPageCategoriesViewModel.Parameters>(parameters);
        }

        private async Task ChangeBusinessHoursAsync()
        {
            var parameters = new FAPageBusinessHoursViewModel.Parameters()
            {
                FAPage = _faPage
            };
            await NavigationService.Navigate<FAPageBusinessHoursViewModel, FAPageBusinessHoursViewModel.Parameters>(parameters);
        }

        private async Task ChangeLocationAsync()
        {
            await _embeddedMapViewModelComponent.ChangeLocationAsync();
        }

        private async Task ChangeAdminsAsync()
        {
            var parameters = new FAPageMembersViewModel.Parameters()
            {
                FAPage = _faPage,
            };
            await NavigationService.Navigate<FAPageMembersViewModel, FAPageMembersViewModel.Parameters>(parameters);
        }

        /// <summary>
        /// The page name is passed as the expected confirmation input; declining shows a
        /// low-priority alert and nothing is deleted.
        /// </summary>
        private async Task DeleteAsync()
        {
            if (!await UserInteraction.ConfirmDeleteAsync("Confirm Page Deletion", $"Type in your page name \"{_faPage.Name}\"", _faPage.Name))
            {
                UserInteraction.LowPriorityAlert("Deletion Cancelled");
                return;
            }
            try
            {
                // The retry wrapper carries the failure message; if it still throws
                // ApiServiceException, the screen stays open with no result set.
                await _retryable.ExecuteApiAsync(() => _faPagesService.DeleteFAPage(_faPage.Id, _cancellationTokenSource.Token), $"We are having trouble deleting {_faPage.Name}");

            }
            catch (ApiServiceException)
            {
                return;
            }
            // The result is set before the Deleted message is published, so the caller receives
            // Deleted and listeners also hear of it.
            await SetPickerResult(new Result()
            {
                FAPage = _faPage,
                Status = Status.Deleted
            });
            Messenger.Publish(new FAPageMessage(this, _faPage, FAPageMessageAction.Deleted));
        }

        /// <summary>
        /// Handles are formatted and changed images uploaded before the update, so the update sends
        /// their final state. Any exception skips the picker result and leaves the screen open, and
        /// the finally block hides the loading indicator on every path.
        /// </summary>
        async Task DoneAsync()
        {
            try
            {
                LoadingService.ShowLoading();
                LinksViewModelComponent.FormatHandles();
                await CoverPhotoEditViewModelComponent.SubmitImageToUploadIfChangedAsync($"{_faPage.Name} - Cover Image");
                await ProfilePhotoEditViewModelComponent.SubmitImageToUploadIfChangedAsync($"{_faPage.Name} - Profile Image");
                // Passes default rather than _cancellationTokenSource's token, so this update is
                // not cancelled with the view model's lifetime.
                var result = await _faPagesService.UpdateFAPage(this._faPage, default);
                // Version and LocalUri from the server are copied onto the working page so the
                // returned result carries them.
                this._faPage.Version = result.Version;
                this._faPage.LocalUri = result.LocalUri;

                // Each handle is passed through the helper with the original and current values
                // after the update, so only the page returned to the caller gets the helper's
                // output.
                this._faPage.FacebookHandle = _faPagesHelper.EnsureCorrectSocialHandle(_faOriginalPage.FacebookHandle, this._faPage.FacebookHandle);
                this._faPage.TwitterHandle = _faPagesHelper.EnsureCorrectSocialHandle(_faOriginalPage.TwitterHandle, this._faPage.TwitterHandle);
                this._faPage.InstagramHandle = _faPagesHelper.EnsureCorrectSocialHandle(_faOriginalPage.InstagramHandle, this._faPage.InstagramHandle);
                this._faPage.SolroLinHandle = _faPagesHelper.EnsureCorrectSocialHandle(_faOriginalPage.SolroLinHandle, this._faPage.SolroLinHandle);
                this._faPage.YouTubeHandle = _faPagesHelper.EnsureCorrectSocialHandle(_faOriginalPage.YouTubeHandle, this._faPage.YouTubeHandle);
            }
            catch (ApiServiceException ase)
            {
                // The error is translated and shown before any further handling.
                var errorTranslation = ErrorCodeManager.Translate(ase);
                await UserInteraction.ShowBootAsync(new AlertSettings()
                {
                    Mode = BootAlertMode.Alert,
                    Message = errorTranslation.Message,
                    Title = errorTranslation.Title

                });
                // For this error code only, HandleUpdateConflict fetches the page again; it runs
                // before the finally block, so the loading indicator stays up meanwhile.
                if (ase.ErrorCode == "GX002")
                {
                    await HandleUpdateConflict();
                }
                return;
            }
            catch (Exception e)
            {
                // Other failures are only logged, and the user sees no alert.
                Log.Exception(e);
                return;
            }
            finally
            {
                LoadingService.HideLoading();
            }

            await SetPickerResult(new Result()
            {
                FAPage = _faPage,
                Status = Status.Edited
            });
        }

        /// <summary>
        /// Fetches the current server page through the retry wrapper and returns it as Edited; if
        /// the fetch yields null, no result is set and the screen stays open.
        /// </summary>
        private async Task HandleUpdateConflict()
        {
            var currFAPage = await _retryable.ExecuteApiAsync(() => _faPagesService.GetFAPage(_faPage.Id, _cancellationTokenSource.Token));
            if (currFAPage != null)
            {
                await SetPickerResult(new Result()
                {
                    FAPage = currFAPage,
                    Status = Status.Edited
                });
            }
        }

        /// <summary>
        /// Only the links component's validity flag affects Done, so other property changes are
        /// ignored.
        /// </summary>
        private void LinksViewModelComponent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LinksViewModelComponent.AllSocialHandlerAreValid))
            {
                RaisePropertyChanged(() => DoneCommand);
            }
        }

        /// <summary>
        /// Done needs a non-blank name and description, the helper's minimum length and word
        /// checks, and valid social handles. For example, a name of only spaces fails the first
        /// check before the helper is asked.
        /// </summary>
        public bool CanExecuteDone()
        {
            if (string.IsNullOrWhiteSpace(Name)
                || string.IsNullOrWhiteSpace(RichDescription?.Text)
            )
            {
                return false;
            }
            if (!_faPagesHelper.NameContainsEnoughChars(Name)
                || !_faPagesHelper.DescriptionContainsEnoughWords(RichDescription?.Text)
            )
            {
                return false;
            }
            if (!LinksViewModelComponent.AllSocialHandlerAreValid)
            {
                return false;
            }

            return true;
        }
    }
}
