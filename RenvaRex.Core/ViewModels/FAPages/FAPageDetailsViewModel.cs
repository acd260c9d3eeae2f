/*
 * Drives the detail screen of a single page: it takes navigation parameters, loads the full page
 * from the page service, builds the tabbed sub-pages and exposes header values and commands for
 * liking, following, editing, sharing and the toolbar menu. The current page lives in `_faPage`
 * and is replaced as a whole snapshot, usually through the `FAPage` setter, which re-raises every
 * derived header property and pushes the new snapshot into the About tab. Parameters arrive
 * through `Prepare` or through bundle restoration and are only applied in `Initialize`, which
 * loads the page, creates the tabs and computes the main action state. Messenger subscriptions
 * keep the screen in sync when the same page or its follow state changes elsewhere, and the
 * parameters are serialized into the saved state so the screen can be rebuilt.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Posts;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Communities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Location;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.ActionList;
using RenvaRex.Core.ViewModels.Brands;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using RenvaRex.Core.ViewModels.FullScreenImageGallery;
using RenvaRex.Core.ViewModels.Galleries;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Home.Activity;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;
using RenvaRex.Core.ViewModels.Insights;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Plugin.Visibility;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.ViewModels.FAPages
{
    /// <summary>
    /// Header values are computed on read from `_faPage`, so most members need a page assigned
    /// before they are read or run.
    /// </summary>
    public class FAPageDetailsViewModel
        : BasePagedViewModel
            , IMvxViewModel<FAPageDetailsViewModel.Parameters>
            , IFavoriteOwner
    {
        /// <summary>
        /// Key under which the serialized `Parameters` are written to the state bundle and matched
        /// again in `OnSerializedDataRestored`.
        /// </summary>
        private const string BundleKey = "FAPageDetailsViewModelBundleKey";

        /// <summary>
        /// Navigation input; a non-null `Id` wins over `FAPage.Id` when choosing which page to
        /// load, and `LandingPage` picks the initially selected tab by tag name.
        /// </summary>
        public class Parameters
        {
            public string Id { get; set; }
            public bool ShowPopover { get; set; }
            public IReadonlyFAPage FAPage { get; set; }
            public PageTypes LandingPage { get; set; }
        }

        /// <summary>
        /// The `ToString()` names of these members are used as tab tags in `CreatePages`, and the
        /// landing page is matched against them, so renaming a member changes which tab a stored or
        /// passed landing page selects.
        /// </summary>
        public enum PageTypes
        {
            About,
            Feed,
            Brands,
            Groups,
            Photos,
            Catches,
            FishingSpots,
            FishingReports
        }

        private readonly IFAPagesHelper _faPagesHelper;
        private readonly IFAPagesService _faPagesService;
        private readonly IRetryableService _retryableService;
        private readonly ITextFormatter _textFormatter;
        private readonly IShareMessageFactory _shareMessageFactory;
        private readonly ISharingPlugin _sharingPlugin;
        private readonly ICommunityHelper _communityHelper;
        private readonly INotificationSettingsState _notificationSettingsState;
        private readonly IFavoriteHelper _favoriteHelper;
        public readonly IToolbarMenu ToolbarMenu;

        private readonly IPostCreationFlowService _postCreationFlow;

        private Parameters _parameters;
        /// <summary>
        /// Current page snapshot; it is swapped rather than edited in place (`SetFavorite` clones
        /// before changing a flag), and many members dereference it without a null check.
        /// </summary>
        private IReadonlyFAPage _faPage;
        /// <summary>
        /// Id used to fetch the page and to open the followers list; the `FAPage` setter keeps the
        /// previous id when it is given null.
        /// </summary>
        private string _pageId;

        public Media ProfileImage => _faPage.ProfilePhoto;
        public Media CoverImage => _faPage.CoverPhoto;
        public string PageName => _faPage.Name;
        /// <summary>
        /// Title-cases only the first tag; with no tags the formatter receives null.
        /// </summary>
        public string PageType => _textFormatter.ToTitleCase(_faPage.Tags?.FirstOrDefault());
        /// <summary>
        /// Counts of zero or less show "-" instead of a formatted number; the same rule applies to
        /// likes and posts below.
        /// </summary>
        public string FollowersCount => _faPage.FollowersCount > 0 ? _faPage.FollowersCount.ToKiloFormat() : "-";
        public string LikeCount => _faPage.LikeCount > 0 ? _faPage.LikeCount.ToKiloFormat() : "-";
        public string PostsCount => _faPage.PostCount > 0 ? _faPage.PostCount.ToKiloFormat() : "-";
        public bool LikeFlag => _faPage.UserLikes;
        public bool IsFavorite => _faPage.IsFavorite;
        public string LikeText => _faPage.UserLikes ? "Liked" : "Like";
        /// <summary>
        /// The like button stays hidden for members who can edit the page and for everyone until
        /// `LoadModel` has finished, which is why `IsModelFullyLoaded` also raises this property.
        /// </summary>
        public bool HideLikeButton => _faPagesHelper.CanEdit(_faPage.Membership)
            || !_isModelFullyLoaded;
        public bool HideShareButton => !_isModelFullyLoaded;
        public bool ShowInsightsButton => _faPagesHelper.ShowInsights(_faPage.Membership);
        public bool HideInsightsButton => !ShowInsightsButton;

        public IReadonlyFAPage FAPage
        {
            get => _faPage;
            set
            {
                // Falling back to the old id means assigning null clears the snapshot but keeps
                // the id, so later loads or the followers list still target the same page.
                _pageId = value?.Id ?? _pageId;
                _faPage = value;

                // Every header property is computed from `_faPage`, so each must be re-raised
                // after a swap or bindings keep showing the old page.
                RaisePropertyChanged(nameof(ProfileImage));
                RaisePropertyChanged(nameof(CoverImage));
                RaisePropertyChanged(nameof(PageName));
                RaisePropertyChanged(nameof(PageType));
                RaisePropertyChanged(nameof(FollowersCount));
                RaisePropertyChanged(nameof(LikeCount));
                RaisePropertyChanged(nameof(PostsCount));
                RaisePropertyChanged(nameof(LikeFlag));
                RaisePropertyChanged(nameof(LikeText));
                RaisePropertyChanged(nameof(HideLikeButton));
                RaisePropertyChanged(nameof(HideShareButton));
                RaisePropertyChanged(nameof(IsFavorite));

                // The About tab holds its own copy of the page; it only exists after
                // `CreatePages`, so before that the update reaches the header alone.
                var aboutViewModel = _aboutPage?.ViewModel;
                if (aboutViewModel != null)
                {
                    aboutViewModel.FAPage = value;
                }
            }
        }

        /// <summary>
        /// The tokens are held for the life of the view model because an MvvmCross messenger
        /// subscription lasts only as long as its token is referenced.
        /// </summary>
        private MvxSubscriptionToken _pageMessageToken;
        private MvxSubscriptionToken _entityFollowMessageToken;

        /// <summary>
        /// Set when the edit screen reports the page as deleted; the close itself happens in the
        /// next `ViewAppeared`.
        /// </summary>
        private bool _closeOnShow;
        private bool _isModelFullyLoaded;

        /// <summary>
        /// Main action state is computed by the helper from membership and follow flag, in
        /// `Initialize` and again on membership or follow change messages.
        /// </summary>
        private bool _isMainActionEnabled;
        public bool IsMainActionEnabled
        {
            get => _isMainActionEnabled;
            set => SetProperty(ref _isMainActionEnabled, value);
        }

        private string _mainActionDisabledText;
        public string MainActionDisabledText
        {
            get => _mainActionDisabledText;
            set => SetProperty(ref _mainActionDisabledText, value);
        }

        private string _mainActionNotExecutedText;
        public string MainActionNotExecutedText
        {
            get => _mainActionNotExecutedText;
            set => SetProperty(ref _mainActionNotExecutedText, value);
        }

        public IMvxCommand ShareCommand { get; }

        public IMvxAsyncCommand LikeCommand { get; }
        public IMvxAsyncCommand MainActionCommand { get; }

        public IMvxCommand ShowMenuCommand { get; }
        public IMvxCommand ShowFollowersCommand { get; }

        public IMvxCommand ShowFeedCommand { get; set; }

        public IMvxCommand ShowInsightsCommand { get; set; }

        public IMvxCommand SetFavoriteCommand { get; set; }

        public IMvxAsyncCommand ShowCoverImageFullScreenCommand { get; }
        public IMvxAsyncCommand ShowProfileImageFullScreenCommand { get; }

        public bool IsModelFullyLoaded
        {
            get => _isModelFullyLoaded;
            set
            {
                // `HideLikeButton` and `HideShareButton` read this flag, so they are raised
                // alongside it.
                SetProperty(ref _isModelFullyLoaded, value);
                RaisePropertyChanged(nameof(HideLikeButton));
                RaisePropertyChanged(nameof(HideShareButton));
            }
        }

        /// <summary>
        /// Kept as fields so page updates can reach the About tab and `ShowFeed` can switch to the
        /// Feed tab.
        /// </summary>
        private Page<FAPageDetailAboutViewModel> _aboutPage;
        private Page<FAPageDetailFeedViewModel, FAPageDetailFeedViewModel.Parameters> _feedPage;

        /// <summary>
        /// Copied from the parameters in `AssignFromParameters`.
        /// </summary>
        public bool ShowPopover { get; set; }

        public FAPageDetailsViewModel(ICoreServices coreServices,
                                      IFAPagesService faPagesService,
                                      ITextFormatter textFormatter,
                                      IRetryableService retryableService,
                                      IToolbarMenu toolbarMenu,
                                      IFAPagesHelper faPagesHelper,
                                      IShareMessageFactory shareMessageFactory,
                                      ISharingPlugin sharingPlugin,
                                      ICommunityHelper communityHelper,
                                      IMvxHelper mvxHelper,
                                      INotificationSettingsState notificationSettingsState,
                                      IMessageViewModelComponent messageViewModelComponent,
                                      IFavoriteHelper favoriteHelper,
                                      IPostCreationFlowService postCreationFlow)
                                      : base(coreServices, messageViewModelComponent, mvxHelper)
        {
            _faPagesHelper = faPagesHelper;
            _faPagesService = faPagesService;
            _retryableService = retryableService;
            _textFormatter = textFormatter;
            _shareMessageFactory = shareMessageFactory;
            _sharingPlugin = sharingPlugin;
            _communityHelper = communityHelper;
            _notificationSettingsState = notificationSettingsState;
            _favoriteHelper = favoriteHelper;
            _postCreationFlow = postCreationFlow;

            ToolbarMenu = toolbarMenu;

            ShareCommand = new FAMvxCommand(Share);
            LikeCommand = new FAMvxAsyncCommand(LikeAsync);
            MainActionCommand = new FAMvxAsyncCommand(ExecuteMainAsync);

            ShowMenuCommand = new MvxCommand(ShowMenu);

            ShowFollowersCommand = new FAMvxAsyncCommand(ShowFollowersAsync);
            ShowInsightsCommand = new FAMvxAsyncCommand(ShowInsightsAsync);

            ShowFeedCommand = new FAMvxCommand(ShowFeed);

            SetFavoriteCommand = new FAMvxAsyncCommand(SetFavoriteAsync);
            ShowCoverImageFullScreenCommand = new FAMvxAsyncCommand(ShowCoverImageFullScreenAsync);
            ShowProfileImageFullScreenCommand = new FAMvxAsyncCommand(ShowProfileImageFullScreenAsync);

            // Handlers run on the main thread because they set bound properties.
            _pageMessageToken = Messenger.SubscribeOnMainThread<FAPageMessage>(OnFAPageMessage);
            _entityFollowMessageToken = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChangeMessage);

            // Declares the bundle key this view model saves and restores its parameters under.
            BundleKeys = new List<string> { BundleKey };
        }

        /// <summary>
        /// Messages about other entities are ignored; for this page the helper applies the new
        /// follow state to the current snapshot.
        /// </summary>
        private void OnEntityFollowChangeMessage(EntityFollowChangeMessage entityMessage)
        {
            if (entityMessage.Id != _faPage.Id)
            {
                return;
            }

            _faPagesHelper.SetFollowState(_faPage, entityMessage.IsFollowing);
        }

        /// <summary>
        /// When parameters were already stored, for example restored from a bundle, they are passed
        /// through the typed `Prepare` again; nothing is applied until `Initialize`.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();
            if (_parameters != null)
            {
                Prepare(_parameters);
            }
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
        }

        /// <summary>
        /// Example: `Id` null with `FAPage.Id` set takes the page's id. Assigning `_faPage`
        /// directly skips the setter notifications, and a preloaded page lets the title show before
        /// the load completes.
        /// </summary>
        private void AssignFromParameters(Parameters parameters)
        {
            _pageId = parameters.Id ?? parameters.FAPage?.Id;
            _faPage = parameters.FAPage;
            ShowPopover = parameters.ShowPopover;
            _parameterLandingPage = parameters.LandingPage;

            if (_faPage != null)
            {
                ViewName = _faPage.Name;
            }
        }

        /// <summary>
        /// Clones instead of mutating so other holders of the old snapshot are unaffected; only
        /// `IsFavorite` changes, so only it is raised. `SetFavoriteAsync` hands this instance to
        /// the favourite helper.
        /// </summary>
        public void SetFavorite(bool newState)
        {
            var updateFA = _faPage.Clone();
            updateFA.IsFavorite = newState;
            _faPage = updateFA;
            RaisePropertyChanged(nameof(IsFavorite));
        }

        private PageTypes _parameterLandingPage;

        /// <summary>
        /// Messages for other pages are ignored; for this page the whole snapshot is replaced
        /// through the setter, and the main action is recomputed only when the message reports a
        /// membership or follow change.
        /// </summary>
        private void OnFAPageMessage(FAPageMessage message)
        {
            if (message.Page.Id != _faPage.Id)
            {
                return;
            }

            FAPage = message.Page;

            if (message.UpdateAction == FAPageMessageUpdateAction.ChangedMembershipOrFollow)
            {
                MainActionDisabledText = _faPagesHelper.GetMainActionDisabledText(_faPage.Membership, _faPage.UserFollows);
                MainActionNotExecutedText = _faPagesHelper.GetMainActionNotExecutedText(_faPage.Membership, _faPage.UserFollows);
                IsMainActionEnabled = _faPagesHelper.IsMainActionEnabled(_faPage.Membership, _faPage.UserFollows);
            }
        }

        /// <summary>
        /// Reads the stored parameters, then loads and builds tabs. A preloaded page with an owner
        /// is enough to build tabs at once and refresh afterwards; otherwise the load comes first
        /// because `CreatePages` reads membership, id and visible page settings from `_faPage`.
        /// </summary>
        public override async Task Initialize()
        {
            AssignFromParameters(_parameters);

            await base.Initialize();
            try
            {
                if (_faPage?.Owner != null)
                {
                    CreatePages();
                    await LoadModel();
                }
                else
                {
                    await LoadModel();
                    CreatePages();
                }
                
                MainActionDisabledText = _faPagesHelper.GetMainActionDisabledText(_faPage.Membership, _faPage.UserFollows);
                MainActionNotExecutedText = _faPagesHelper.GetMainActionNotExecutedText(_faPage.Membership, _faPage.UserFollows);
                IsMainActionEnabled = _faPagesHelper.IsMainActionEnabled(_faPage.Membership, _faPage.UserFollows);

                ViewName = _faPage.Name;
            }
            catch (ApiServiceException appException)
            {
                Log.Exception(appException);
                // This one API error code gets a "not available" alert, naming the page when a
                // name is known; other API errors show the server message. Both paths close the
                // screen.
                if(appException.ErrorCode == "GX001")
                {
                    await UserInteraction.ShowBootAsync(new AlertSettings
                    {
                        Title = Resources.Strings.UhOh,
                        Message = string.IsNullOrEmpty(FAPage?.Name)
                            ? string.Format(Resources.Strings.ThisXIsNotAvailable, EntityType.Page.Singularize(true))
                            : string.Format(Resources.Strings.TheXYIsNotAvailable, EntityType.Page.Singularize(), FAPage?.Name),
                        Mode = BootAlertMode.Alert
                    });
                }
                else
                {
                    await UserInteraction.ShowBootAsync(new AlertSettings
                    {
                        Title = Resources.Strings.UhOh,
                        Message = appException.Message,
                        Mode = BootAlertMode.Alert
                    });
                }                

                await NavigationService.Close(this);
            }
            catch (Exception e)
            {
                // Non-API failures keep the screen open and show an inline error instead.
                ShowInlineError(e);
                Log.Exception(e);
            }
        }

        private async Task ShowFollowersAsync()
        {
            // Uses `_pageId` rather than the snapshot, so it works even when only an id was
            // passed.
            var parameters = new ActionListViewModel.Parameters
            {
                EntityId = _pageId,
                EntityName = FAPage?.Name,
                Mode = ActionListViewModel.Mode.PageFollowers
            };
            await NavigationService.Navigate<ActionListViewModel, ActionListViewModel.Parameters>(parameters);
        }

        private void ShowFeed()
        {
            // With no posts the Feed tab is not brought forward.
            if (_faPage.PostCount <= 0)
            {
                return;
            }
            ChangeTabInteraction.Raise(_feedPage);
        }

        private async Task ShowProfileImageFullScreenAsync()
        {
            // No viewer is opened when the page has no profile photo; the cover image command
            // below follows the same rule.
            if (ProfileImage == null)
            {
                return;
            }
            await NavigationService.Navigate<ImageViewerViewModel, Media>(ProfileImage);
        }

        private async Task ShowCoverImageFullScreenAsync()
        {
            if (CoverImage == null)
            {
                return;
            }
            await NavigationService.Navigate<ImageViewerViewModel, Media>(CoverImage);
        }

        private async Task ShowInsightsAsync()
        {
            await NavigationService.Navigate<InsightsViewModel, InsightsViewModel.Parameters>(new InsightsViewModel.Parameters{ EntityId = _faPage.Id, EntityType = EntityType.Page});
        }

        private async Task SetFavoriteAsync()
        {
            await _favoriteHelper.ToggleFavoriteAsync(_faPage, this, default);
        }

        private Task ShowNotificationSettingsAsync()
        {
            // Clears the shared notification settings state before navigating, then describes the
            // page as a community of type Page with its id, name and membership.
            _notificationSettingsState.State = null;

            return NavigationService.Navigate<NotificationSettingCommunityDetailsViewModel, NotificationSettingCommunityDetailsViewModel.Parameters>(
                new NotificationSettingCommunityDetailsViewModel.Parameters(
                    new Models.Communities.Community
                    {
                        Id = _faPage.Id,
                        Name = _faPage.Name,
                        Membership = _faPage.Membership,
                        Type = EntityType.Page
                    },
                    null));
        }

        /// <summary>
        /// Fetches the page and merges photos with the preloaded snapshot. Preloaded version 0:
        /// server photos win, preloaded ones fill gaps. Same version: preloaded photos win, server
        /// ones fill gaps. Different version, or nothing preloaded (both comparisons are false for
        /// null): the server page is used as is.
        /// </summary>
        private async Task LoadModel()
        {
            var faPage = await _faPagesService.GetFAPage(_pageId, _cancellationTokenSource.Token);

            if (_faPage?.Version == 0)
            {
                faPage.ProfilePhoto = faPage.ProfilePhoto ?? _faPage.ProfilePhoto;
                faPage.CoverPhoto = faPage.CoverPhoto ?? _faPage.CoverPhoto;
            }
            else if (_faPage?.Version == faPage.Version)
            {
                faPage.ProfilePhoto = _faPage.ProfilePhoto ?? faPage.ProfilePhoto;
                faPage.CoverPhoto = _faPage.CoverPhoto ?? faPage.CoverPhoto;
            }

            // Assigned through the setter so the header and About tab refresh, then the loaded
            // flag reveals the like and share buttons.
            FAPage = faPage;
            IsModelFullyLoaded = true;
        }

        private void CreatePages()
        {
            // The About and Feed pages are kept in fields; the rest are only referenced from the
            // list.
            _aboutPage = new Page<FAPageDetailAboutViewModel, FAPageDetailAboutViewModel.Parameters>("About",
                PageTypes.About.ToString(), AliveToken, new FAPageDetailAboutViewModel.Parameters { FAPage = _faPage });

            // Edit rights decide both which tabs the community helper shows and whether the brands
            // and groups tabs allow editing.
            bool canEdit = _faPagesHelper.CanEdit(_faPage.Membership);

            var brandPageParams = new EntityProfileBrandsViewModel.Parameters
            {
                EntityId = _faPage.Id,
                EntityType = EntityType.Page,
                AllowEdit = canEdit,
                ViewNameForScreenTracking = "Page Detail - Brands"
            };

            _feedPage = new Page<FAPageDetailFeedViewModel, FAPageDetailFeedViewModel.Parameters>("Feed",
                PageTypes.Feed.ToString(), AliveToken,
                new FAPageDetailFeedViewModel.Parameters { FAPage = _faPage });

            // Candidate tabs in default order: About, Feed, Brands, Groups, Catches, Fishing
            // Spots, Fishing Reports, Posts. The Posts tab is tagged `Photos`, so a `Photos`
            // landing page selects it.
            var unsortedPages = new List<Page>
            {
                _aboutPage,
                _feedPage,
                new Page<EntityProfileBrandsViewModel, EntityProfileBrandsViewModel.Parameters>("Brands", PageTypes.Brands.ToString(), AliveToken, brandPageParams),
                new Page<FAPageGroupsViewModel, FAPageGroupsViewModel.Parameters>("Groups",
                    PageTypes.Groups.ToString(), AliveToken, new FAPageGroupsViewModel.Parameters
                    {
                        FAPage = _faPage,
                        IsAdmin = _faPagesHelper.CanEdit(_faPage.Membership)
                    }),
                new Page<GalleryViewModel, GalleryViewModel.Parameters>("Catches", PageTypes.Catches.ToString(), AliveToken, CreateParams(EntityType.Catch)),
                new Page<GalleryViewModel, GalleryViewModel.Parameters>("Fishing Spots", PageTypes.FishingSpots.ToString(), AliveToken, CreateParams(EntityType.Location)),
                new Page<GalleryViewModel, GalleryViewModel.Parameters>("Fishing Reports", PageTypes.FishingReports.ToString(), AliveToken, CreateParams(EntityType.Report)),
                new Page<GalleryViewModel, GalleryViewModel.Parameters>(Strings.Posts, PageTypes.Photos.ToString(), AliveToken, CreateParams(EntityType.PhotoPost)),
            };
            // The helper filters and orders the candidates from edit rights and the page's own
            // visible page settings, so the final list can be shorter or differently ordered.
            var pages = _communityHelper.GetVisiblePages(canEdit, _faPage.Pages, unsortedPages).ToList();

            // Builds gallery parameters for one post type: catch statistics scoped to this page,
            // plus a screen tracking name; unmatched types get an empty name.
            GalleryViewModel.Parameters CreateParams(EntityType postType)
            {
                var parameters = new GalleryViewModel.Parameters
                {
                    CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle
                    {
                        DataEntityType = postType,
                        ParentEntityType = EntityType.Page,
                        EntityId = _faPage.Id,
                        EntityName = _faPage.Name,
                    },
                    EntityType = postType,
                    ViewNameForScreenTracking = postType switch
                    {
                        EntityType.Catch => "Page Detail - Catches",
                        EntityType.Location => "Page Detail - Fishing Spots",
                        EntityType.Report => "Page Detail - Fishing Reports",
                        EntityType.PhotoPost => "Page Detail - Posts",
                        _ => ""
                    },
                };

                return parameters;
            }

            var tag = _parameterLandingPage.ToString();
            // A landing tag that was filtered out gives -1, which `Math.Max` turns into the first
            // tab; e.g. landing page `Catches` with Catches hidden opens index 0.
            var index = pages.IndexOf(p => p.Tag == tag);
            PageIndex = Math.Max(0, index);

            Pages = new MvxObservableCollection<Page>(pages);
        }

        private async Task LikeAsync()
        {
            await _faPagesHelper.LikeAsync(_faPage, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Members who can edit get the edit screen from the main button; everyone else toggles
        /// following.
        /// </summary>
        private async Task ExecuteMainAsync()
        {
            if (_faPagesHelper.CanEdit(_faPage.Membership))
            {
                await EditPageAsync();
            }
            else
            {
                await ToggleFollowAsync();
            }
        }

        private async Task EditPageAsync()
        {
            var parameters = new FAPageEditViewModel.Parameters
            {
                FAPage = _faPage
            };

            var result = await NavigationService.Navigate<FAPageEditViewModel, FAPageEditViewModel.Parameters, FAPageEditViewModel.Result>(parameters);
            // A null result means the edit screen returned nothing, so the page stays as it is.
            if (result == null)
            {
                return;
            }

            switch (result.Status)
            {
                case FAPageEditViewModel.Status.Edited:
                    FAPage = result.FAPage;
                    // Other screens showing this page are told about the edit through the
                    // messenger.
                    Messenger.Publish(new FAPageMessage(this, result.FAPage, FAPageMessageAction.Updated));
                    break;
                case FAPageEditViewModel.Status.Deleted:
                    // Closing is deferred to `ViewAppeared`.
                    _closeOnShow = true;
                    break;
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // The close call is not awaited.
            if (_closeOnShow)
            {
                NavigationService.Close(this);
            }
        }

        private void Share()
        {
            // The share text is built from the page name and its local link.
            var message = _shareMessageFactory.GetPageMessage(_faPage.Name, _faPage.LocalUri);
            _sharingPlugin.ShareText(message.Message);
        }

        private async Task ToggleFollowAsync()
        {
            await _faPagesHelper.ToggleFollowAsync(_faPage, _cancellationTokenSource.Token);
        }

        private void ShowMenu()
        {
            var items = new List<MenuItem>();

            // Edit rights here are decided directly from Owner or Admin membership rather than
            // through the helper.
            var canEdit = _faPage.Membership is MembershipState.Owner or MembershipState.Admin;

            if (canEdit)
            {
                items.Add(new MenuItem { Title = Strings.Common_Edit_Lower, Action = async () => { await EditPageAsync(); } });
                items.Add(new MenuItem { Title = Strings.RenvaRexPage_CreateGroup, Action = async () => { await CreateGroupAsync(); } });
            }
            else
            {
                // Non-editors get a follow toggle whose label reflects the current follow flag.
                items.Add(new MenuItem { Title = _faPage?.UserFollows ?? true ? Strings.Common_Unfollow : Strings.Common_Follow, Action = async () => { await ToggleFollowAsync(); } });
            }
            items.Add(new MenuItem { Title = Strings.Common_Share, Action = Share });

            // Reporting is offered only to those who cannot edit the page.
            if (!canEdit)
            {
                items.Add(new MenuItem { Title = Resources.Strings.ReportPage, Action = async () => { await ReportPageAsync(); } });
            }
            if (_faPagesHelper.ShowInsights(_faPage.Membership))
            {
                items.Add(new MenuItem { Title = Strings.Common_ViewInsights, Action = async () => { await ShowInsightsAsync(); } });
            }
            if (_faPagesHelper.CanCreatePost(_faPage.Membership))
            {
                items.Add(new MenuItem { Title = Resources.Strings.LogACatch, Action = async () => { await CreatePost(AddPostTypes.Catch); } });
                items.Add(new MenuItem { Title = Resources.Strings.MarkAFishingSpot, Action = async () => { await CreatePost(AddPostTypes.FishingSpot); } });
                items.Add(new MenuItem { Title = Resources.Strings.LogAFishingReport, Action = async () => { await CreatePost(AddPostTypes.Report); } });
                items.Add(new MenuItem { Title = Resources.Strings.AddAPost, Action = async () => { await CreatePost(AddPostTypes.Generic); } });
            }
            // Notification settings appear only for users who like, follow or belong to the page.
            if (_faPage.UserLikes || _faPage.UserFollows || _faPage.Membership != MembershipState.NonMember)
            {
                items.Add(new MenuItem { Title = Resources.Strings.NotificationSettings, Action = async () => { await ShowNotificationSettingsAsync(); } });
            }

            // The menu title is the current view name cast to string.
            ToolbarMenu.Show(new MenuArgs
            {
                Title = (string)ViewName,
                Items = items
            });
        }

        /// <summary>
        /// Starts post creation with this page as the target community and records the menu as the
        /// source; virtual so subclasses can change the flow.
        /// </summary>
        protected virtual async Task CreatePost(AddPostTypes postType)
        {
            await _postCreationFlow.StartNewPost(postType, new PostCreationState.PostCreationConfig
            {
                Community = _faPage.ToCommunity(),
                Source = NavigationSources.BUSINESS_PAGE_DETAILS_MENU
            });
        }

        private async Task CreateGroupAsync()
        {
            var parameters = new GroupCreationBasicViewModel.Parameters
            {
                Page = _faPage
            };
            // The new group is started with this page passed along.
            await NavigationService.Navigate<GroupCreationBasicViewModel, GroupCreationBasicViewModel.Parameters>(parameters);
        }

        private async Task ReportPageAsync()
        {
            var parameters = new ReportIssueViewModel.Parameters
            {
                ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.Page,
                Id = _faPage.Id
            };
            await NavigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(parameters);
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Only the navigation parameters are saved, not the loaded page, so a restored screen
            // reloads the page from them.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            // Other keys are left unhandled; restored parameters are applied through `Prepare` and
            // `Initialize` like navigation input.
            if (bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }
    }
}
