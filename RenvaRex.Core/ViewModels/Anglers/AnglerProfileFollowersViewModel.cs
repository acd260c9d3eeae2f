/*
 * Shows the paginated list of anglers who follow one angler profile. The profile comes from
 * Prepare(Parameters), or from JSON saved in the state bundle and restored through
 * OnSerializedDataRestored. AssignFromParameters then decides whether the profile belongs to the
 * current user, which sets the title and the empty-state text. Initialize shows a loading
 * placeholder and fetches the first page of 50. RequestMoreData fetches later pages using the
 * stored pagination token, and RefreshAsync resets that token and the list before loading again.
 * An empty result shows an action view, errors show a Retry view, and follow-change messages
 * update the follow button on the matching row.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Anglers;

public class AnglerProfileFollowersViewModel : FAListViewModel, IMvxViewModel<AnglerProfileFollowersViewModel.Parameters>
{
    public class Parameters
    {
        public IReadonlyAnglerDetailModel AnglerProfile { get; set; }
    }

    /// <summary>
    /// Key under which the profile JSON is written in SaveStateToBundle and matched again in
    /// OnSerializedDataRestored.
    /// </summary>
    const string BundleKey = "AnglerProfileFollowersViewModelBundleKey";

    readonly IAnglersService _anglersService;
    readonly IListItemBuilder _listItemBuilder;
    readonly JsonSerializerSettings _jsonServiceSettings;

    readonly MvxSubscriptionToken _tokenEntityFollowChangeMessage;

    /// <summary>
    /// Followers loaded so far across all pages. It stays null until the first page arrives, and
    /// ItemSelected looks up tapped rows here.
    /// </summary>
    IList<AnglerSummaryModel> _anglers;
    IReadonlyAnglerDetailModel _anglerProfile;

    protected override string MessageIcon { get; } = "empty_followers";

    protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

    public string MessageImageName => MessageIcon;

    public IMvxAsyncCommand<FAListDataItem> FollowCommand { get; }

    public IMvxAsyncCommand FollowCurrentUserCommand { get; }

    public IMvxAsyncCommand FindAnglersCommand { get; }

    public IMvxAsyncCommand<AnglerSummaryModel> ShowAnglerCommand { get; }

    public IMvxAsyncCommand MessageActionCommand
    {
        get => _messageActionCommand;
        protected set => SetProperty(ref _messageActionCommand, value);
    }

    public string MessageTitle
    {
        get => _messageTitle;
        set => SetProperty(ref _messageTitle, value);
    }

    public string Message
    {
        get => _message;
        set => SetProperty(ref _message, value);
    }

    public BootInlineMode MessageMode
    {
        get => _messageMode;
        set => SetProperty(ref _messageMode, value);
    }

    public bool ShouldShowActionView
    {
        get => _shouldShowActionMessage;
        set => SetProperty(ref _shouldShowActionMessage, value);
    }

    public string MessageActionTitle
    {
        get => _messageActionTitle;
        set => SetProperty(ref _messageActionTitle, value);
    }

    /// <summary>
    /// Template example: for another angler whose FirstName is "Sam", the first name fills the
    /// template; the current user gets the fixed empty text instead.
    /// </summary>
    public string NoFollowersMessage => _isSelf ? Strings.Followers_Empty : string.Format(Strings.Followers_EmptyTemplate, _anglerProfile?.FirstName);

    string _messageTitle;
    string _message;
    BootInlineMode _messageMode;
    string _messageActionTitle;
    bool _shouldShowActionMessage;
    bool _isSelf;
    IMvxAsyncCommand _messageActionCommand;

    public AnglerProfileFollowersViewModel(
        ICoreServices coreServices,
        IAnglersService anglersService,
        IListItemBuilder listItemBuilder,
        IMvxHelper mvxHelper,
        IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent
    )
        : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
    {
        _anglersService = anglersService;
        _listItemBuilder = listItemBuilder;

        FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(FollowAsync);
        FollowCurrentUserCommand = new FAMvxAsyncCommand(FollowCurrentUserAsync);

        FindAnglersCommand = new FAMvxAsyncCommand(FindAnglersAsync);

        ViewName = ViewNameForScreenTracking = "Followers";
        ShouldTrackScreenView = true;

        // The saved JSON holds an interface type, so this converter maps
        // IReadonlyAnglerDetailModel to the concrete AnglerDetailModel when the profile is
        // restored.
        _jsonServiceSettings = new JsonSerializerSettings { Converters = { new AbstractToImplJsonConverter<IReadonlyAnglerDetailModel, AnglerDetailModel>() } };

        // The token is kept so ViewDestroy can end the subscription once the view is finishing.
        _tokenEntityFollowChangeMessage = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChangeMessage);
    }

    /// <summary>
    /// Runs when navigation passed no parameters, such as after a state restore. It only acts if
    /// the restore has already filled _anglerProfile.
    /// </summary>
    public override void Prepare()
    {
        if (_anglerProfile != null)
            AssignFromParameters(_anglerProfile);
    }

    public void Prepare(Parameters parameters)
    {
        _anglerProfile = parameters.AnglerProfile;
        AssignFromParameters(_anglerProfile);
    }

    /// <summary>
    /// Compares the profile id with the current user. For anyone else the view name becomes
    /// "&lt;FirstName&gt;'s followers". _isSelf later picks the empty-state text and action, so the
    /// profile must be non-null here.
    /// </summary>
    void AssignFromParameters(IReadonlyAnglerDetailModel anglerProfile)
    {
        _isSelf = SelfUserCheck(anglerProfile.Id);
        if (!_isSelf)
            ViewName = anglerProfile.FirstName + "'s followers";
    }

    public override async Task Initialize()
    {
        try
        {
            // Runs again so _isSelf and ViewName match the profile, whichever path supplied it.
            AssignFromParameters(_anglerProfile);

            await base.Initialize();

            // Linking the source to AliveToken means view teardown also cancels loads.
            // ReloadDataAsync replaces this source on each refresh.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            // A single placeholder acts as the loading row until the first page arrives.
            await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, AliveToken);
            await LoadDataAsync();
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }

    protected override void SaveStateToBundle(IMvxBundle bundle)
    {
        base.SaveStateToBundle(bundle);
        bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_anglerProfile);
    }

    protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
    {
        if (bundleKey == BundleKey)
            _anglerProfile = CoreServices.JsonService.DeserializeObject<IReadonlyAnglerDetailModel>(serializedParameter, _jsonServiceSettings);
    }

    /// <summary>
    /// Loads one page of up to 50 followers and appends it. Initialize, RequestMoreData and
    /// ReloadDataAsync call it, and each caller catches the exceptions it throws.
    /// </summary>
    async Task LoadDataAsync()
    {
        // The first request sends a null pagination token. Each response returns the token for the
        // next page. The load keeps the token it started with, so a reload that replaces the source
        // while this page is in flight still drops it.
        var cancellationToken = _cancellationTokenSource.Token;
        var result = await _anglersService.GetUserFollowerAnglersAsync(_anglerProfile.Id, 50, _paginationToken, cancellationToken);

        var anglers = result.Item1;
        var paginationToken = result.Item2;

        // This check follows the await, so a page that arrives after a reload leaves the token,
        // the list and the rows untouched.
        if (cancellationToken.IsCancellationRequested)
            return;

        _paginationToken = paginationToken;
        // A null or empty token means this was the last page.
        ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);

        // The first page creates the list and later pages extend it.
        if (_anglers == null)
            _anglers = anglers.ToList();
        else
            _anglers.AddRange(anglers);

        // The empty state depends on every follower loaded so far. For example, an empty third
        // page after 100 followers keeps the list visible.
        ShouldShowActionView = _anglers == null || !_anglers.Any();
        if (!ShouldShowActionView)
        {
            // Rows are built only for this page's anglers. The flag is true for the row that is
            // the signed-in user.
            var items = new List<IFAItem>(anglers.Select(x => _listItemBuilder.BuildDataItem(x, FollowCommand, x.Id == Preferences.UserId)));

            // When more pages remain, a trailing placeholder serves as the loading row for the
            // next page.
            if (!ReachedDataEnd)
                items.Add(new FAListPlaceholderItem());

            // The predicate tells AddRangeAsync which rows are placeholders, which separates the
            // loading row from follower rows.
            await Items.AddRangeAsync(items, cancellationToken,
                i => i is FAListPlaceholderItem);
        }
        else
        {
            ShowActionView();
        }
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // Ending the subscription only when the view is finishing keeps follow updates flowing
        // while the view is merely recreated.
        if (viewFinishing)
        {
            _tokenEntityFollowChangeMessage?.Dispose();
        }
    }

    protected override Task RequestMoreData(CancellationToken cancellationToken)
    {
        // LoadDataAsync cancels through its own token source rather than the token passed here.
        return ExecuteProtected(async () => { await LoadDataAsync(); });
    }

    protected override async Task ItemSelected(IFAItem item)
    {
        try
        {
            var faDataListItem = item as FAListDataItem;
            if (faDataListItem != null && !string.IsNullOrEmpty(faDataListItem.Id))
            {
                // Finds the loaded summary for the tapped row, then builds a detail model from its
                // id, image, account level and full name.
                var targetAngler = _anglers?.FirstOrDefault(m => m.Id == faDataListItem.Id);
                var anglerDetailModel = new AnglerDetailModel
                {
                    Id = targetAngler.Id,
                    ProfileImage = targetAngler.ProfileImage,
                    AccountLevel = targetAngler.AccountLevel,
                    FullName = targetAngler.FullName
                };
                var param = new AnglerProfileViewModel.Parameters
                {
                    AnglerProfile = anglerDetailModel
                };
                await NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(param);
            }
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }

    Task FollowAsync(IFAItem item)
    {
        return ExecuteProtected(async () =>
        {
            var faListItem = item as FAListDataItem;
            await FollowHelper.ToggleFollowAsync(faListItem, EntityType.User);
        });
    }

    Task FindAnglersAsync()
    {
        return NavigationService.Navigate<FindAnglersViewModel>();
    }

    /// <summary>
    /// Action on the empty state of another angler's list. It follows that angler, publishes the
    /// change, and then shows the current user as the only follower without refetching.
    /// </summary>
    async Task FollowCurrentUserAsync()
    {
        try
        {
            await FollowHelper.ToggleFollowAsync(_anglerProfile.Id, EntityType.User);
            // The true value marks the new state as following, so OnEntityFollowChangeMessage and
            // other subscribers update their rows.
            Messenger.Publish(new EntityFollowChangeMessage(this, _anglerProfile.Id, true));
            await ManuallyAddMyProfileAsFollower();
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }

    async Task ManuallyAddMyProfileAsFollower()
    {
        var myProfile = new AnglerSummaryModel
        {
            Id = Preferences.UserId,
            ProfileImage = Preferences.ProfileMedia,
            FirstName = Preferences.FirstName,
            LastName = Preferences.LastName,
            UserName = Preferences.UserName
        };
        // Replacing the whole list works here because this path starts from an empty list.
        await Items.SwitchToAsync(new List<IFAItem> { _listItemBuilder.BuildDataItem(myProfile, FollowCommand, true) }, AliveToken);
        _anglers.Add(myProfile);
        ShouldShowActionView = false;
    }

    /// <summary>
    /// Finds the row whose id matches the message. Following marks the action executed and disables
    /// it, and unfollowing reverses both. Ids without a loaded row are ignored.
    /// </summary>
    void OnEntityFollowChangeMessage(EntityFollowChangeMessage message)
    {
        var item = Items?.FirstOrDefault(f => (f as FAListDataItem)?.Id == message.Id);
        if (item is FAListDataItem userItem)
        {
            userItem.Action.IsActionExecuted = message.IsFollowing;
            userItem.Action.IsActionEnabled = !message.IsFollowing;
        }
    }

    /// <summary>
    /// Every caught exception becomes the action view with Retry bound to RefreshAsync.
    /// NoNetworkConnectionException selects the offline mode and text, and any other exception
    /// selects the general error.
    /// </summary>
    protected virtual void HandleException(Exception ex)
    {
        Log.Exception(ex);
        ShouldShowActionView = true;
        MessageTitle = Strings.Common_GeneralServerErrorTitle;
        MessageActionTitle = "Retry";
        MessageActionCommand = new FAMvxAsyncCommand(RefreshAsync);
        if (ex is NoNetworkConnectionException)
        {
            MessageMode = BootInlineMode.NoInternet;
            Message = Strings.Common_NoNetwork;
        }
        else
        {
            MessageMode = BootInlineMode.Error;
            Message = Strings.Common_GeneralServerError;
        }
    }

    protected override async Task RefreshAsync()
    {
        try
        {
            // The finally block clears IsRefreshing even when the reload fails.
            IsRefreshing = true;
            await ReloadDataAsync();
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    protected virtual async Task ReloadDataAsync()
    {
        // Hides the previous empty or error view before fetching again.
        ShouldShowActionView = false;
        // Clearing the token and the loaded followers makes the next load fetch the first page
        // again, and cancelling the old source drops a page still in flight.
        _paginationToken = null;
        _anglers?.Clear();

        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
        // The new source's token is used here, so a reload started after this one can cancel this
        // switch.
        await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);
        await LoadDataAsync();
    }

    /// <summary>
    /// Empty state: the current user is offered Find Anglers, while another angler's list offers a
    /// Follow button for that angler.
    /// </summary>
    void ShowActionView()
    {
        ShouldShowActionView = true;
        MessageTitle = Strings.Followers_EmptyTitle;
        Message = NoFollowersMessage;
        MessageMode = BootInlineMode.Message;
        MessageActionCommand = _isSelf ? FindAnglersCommand : FollowCurrentUserCommand;
        MessageActionTitle = _isSelf ? Strings.FindAnglers_Title : Strings.Common_Follow;
    }
}
