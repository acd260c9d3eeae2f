using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Anglers;

/// <summary>
/// The anglers the user follows, page by page. With a group they can be invited to it (anglers
/// already in the group are left out), with a page they can be made its admins, otherwise they
/// can be unfollowed.
/// </summary>
public class FollowingAnglersViewModel : AnglerListViewModel, IMvxViewModel<FollowingAnglersViewModel.Parameters>
{
    private const int PageSize = 50;

    private readonly IListItemBuilder _listItemBuilder;
    private string _noAnglersPlaceholder;

    public FollowingAnglersViewModel(
        ICoreServices coreServices,
        IAnglersService anglersService,
        IFAPagesService fAPagesService,
        ISharingMenu sharingMenu,
        IShareMessageFactory shareMessageFactory,
        IPopupInviteFriends popupInviteFriends,
        IRetryableService retryable,
        IListItemBuilder listItemBuilder)
        : base(coreServices, anglersService, fAPagesService, sharingMenu, shareMessageFactory, popupInviteFriends, retryable)
    {
        _listItemBuilder = listItemBuilder;

        ViewName = Strings.FindAnglers_FollowingTitle;
        ViewNameForScreenTracking = "Find Anglers - Following";
        ShouldTrackScreenView = true;
    }

    protected override string MessageIcon => MESSAGE_ICON;

    public void Prepare(Parameters parameter)
    {
        SetMode(parameter);
        _noAnglersPlaceholder = parameter?.NoAnglersPlaceholder;
    }

    public override async Task Initialize()
    {
        await base.Initialize();

        await ExecuteProtected(async () =>
        {
            _paginationToken = null;
            ReachedDataEnd = false;
            await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);
            await LoadPageAsync(_cancellationTokenSource.Token);
        });
    }

    protected override Task RequestMoreData(CancellationToken cancellationToken) => LoadPageAsync(cancellationToken);

    /// <summary>
    /// Appends the next page in place of the trailing placeholder; a placeholder stays at the end
    /// while more pages remain. An empty first page shows the no-anglers message.
    /// </summary>
    private async Task LoadPageAsync(CancellationToken cancellationToken)
    {
        try
        {
            bool isFirstPage = _paginationToken == null;
            var (anglers, paginationToken) = await _anglersService.GetUserFollowingAnglersAsync(
                Preferences.UserId, null, GroupId, PageSize, _paginationToken, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            _paginationToken = paginationToken;
            ReachedDataEnd = string.IsNullOrEmpty(paginationToken);

            var items = (anglers ?? Enumerable.Empty<Models.Angler.AnglerSummaryModel>())
                .Select(a => (IFAItem)_listItemBuilder.BuildDataItem(a, Mode, InviteToGroupCommand, FollowCommand, MakePageAdminCommand))
                .ToList();

            if (isFirstPage && !items.Any())
            {
                items.Add(new FAListMessageItem
                {
                    Title = _noAnglersPlaceholder ?? string.Format(Strings.SeemsYoureNotFollowingAnyXLetsFindSome, EntityType.User.Singularize()),
                    Image = MessageIcon
                });
            }
            else if (!ReachedDataEnd)
            {
                items.Add(new FAListPlaceholderItem());
            }

            await Items.AddRangeAsync(items, cancellationToken, i => i is FAListPlaceholderItem);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            Log.Exception(ex);
            await ShowInlineError(ex);
        }
    }

    /// <summary>
    /// Group and page are optional; NoAnglersPlaceholder replaces the default empty message.
    /// </summary>
    public new class Parameters : IAnglerListParameters
    {
        public IReadonlyGroup Group { get; set; }
        public IReadonlyFAPage FAPage { get; set; }
        public string NoAnglersPlaceholder { get; set; }
    }
}
