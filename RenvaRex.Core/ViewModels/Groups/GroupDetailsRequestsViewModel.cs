/*
 * Lists the pending join requests of the group given to Prepare, 20 per page, keeping the loaded
 * GroupMember objects in _requests next to the list rows in Items. A reload resets the pagination
 * token and both lists, and each later page adds to them until the service returns no token.
 * Approving or declining one row calls the service, removes the row from both lists and publishes
 * a MemberStateChangedMessage. Approve all makes one service call, publishes a message for each
 * loaded request and then reloads.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups;

/// <summary>
/// The anglers asking to join a group, page by page. A row's menu approves or declines the
/// request, and ApproveAllCommand approves every pending request; handled rows leave the list and
/// the other member tabs are told through MemberStateChangedMessage.
/// </summary>
public class GroupDetailsRequestsViewModel : FAListViewModel, IMvxViewModel<GroupDetailsRequestsViewModel.Parameters>
{
	/// <summary>
	/// Requests asked for per page.
	/// </summary>
	private const int PageSize = 20;

	private readonly IGroupsService _groupsService;
	private readonly IRetryableService _retryable;
	private readonly IListItemBuilder _listItemBuilder;
	private readonly IGroupMembersMenu _groupMembersMenu;
	/// <summary>
	/// The GroupMember objects behind the rows, found again by id when a row is handled.
	/// </summary>
	private readonly List<GroupMember> _requests = new List<GroupMember>();
	private IReadonlyGroup _group;

	public GroupDetailsRequestsViewModel(ICoreServices coreServices, IRetryableService retryable, IGroupsService groupsService,
		IListItemBuilder listItemBuilder, IGroupMembersMenu groupMembersMenu, IMvxHelper mvxHelper,
		IMessageViewModelComponent messageViewModelComponent, IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent)
		: base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
	{
		_groupsService = groupsService;
		_retryable = retryable;
		_listItemBuilder = listItemBuilder;
		_groupMembersMenu = groupMembersMenu;
		MessageViewModelComponent = messageViewModelComponent;
		ApproveAllCommand = new FAMvxAsyncCommand(ApproveAllAsync);
		ViewName = "Requests";
	}

	public IMessageViewModelComponent MessageViewModelComponent { get; }

	public IMvxAsyncCommand ApproveAllCommand { get; }

	public void Prepare(Parameters parameter)
	{
		// Initialize reads _group.Id straight away, so Prepare must have been called with a group
		// first.
		_group = parameter.Group;
	}

	public override async Task Initialize()
	{
		MessageViewModelComponent.Initialize(this);
		await ReloadRequestsAsync();
	}

	protected override Task RefreshAsync() => ReloadRequestsAsync();

	/// <summary>
	/// Called by the base list for later pages; it reuses the token saved by the last page.
	/// </summary>
	protected override Task RequestMoreData(CancellationToken cancellationToken)
		=> ExecuteProtected(() => LoadPageAsync(cancellationToken));

	private async Task ReloadRequestsAsync()
	{
		try
		{
			// A new token source tied to AliveToken for each reload, so loading stops when the
			// screen goes away.
			_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
			_paginationToken = null;
			_requests.Clear();
			await Items.ClearAsync(_cancellationTokenSource.Token);
			await LoadPageAsync(_cancellationTokenSource.Token);
		}
		catch (Exception ex)
		{
			// Failures are logged and shown through the message component rather than thrown to
			// the caller.
			Log.Exception(ex);
			MessageViewModelComponent.Show(ex);
		}
	}

	private async Task LoadPageAsync(CancellationToken cancellationToken)
	{
		var (requests, paginationToken) = await _groupsService.GetJoinRequests(_group.Id, PageSize, _paginationToken, cancellationToken);
		// A page that comes back after cancellation is dropped before the pagination token or
		// either list changes.
		if (cancellationToken.IsCancellationRequested)
			return;

		_paginationToken = paginationToken;
		// An empty or null token means the server has no more pages.
		ReachedDataEnd = string.IsNullOrEmpty(paginationToken);
		// A null page is treated as empty, so the empty message can still show.
		_requests.AddRange(requests ?? new List<GroupMember>());

		var items = (requests ?? new List<GroupMember>())
			.Select(r => (IFAItem)_listItemBuilder.BuildDataItem(r, MembershipState.Requested, false, Menu, null))
			.ToList();
		await Items.AddRangeAsync(items, cancellationToken);
		ShowEmptyMessageIfNeeded();
	}

	private void Menu(FAListDataItem item)
	{
		var args = new MenuArgs { Title = item.Title };
		args.Items.Add(new MenuItem { Title = "Approve", Action = () => HandleRequestAsync(item, MembershipState.Member).FireAndForget() });
		args.Items.Add(new MenuItem { Title = "Decline", IsDestructive = true, Action = () => HandleRequestAsync(item, MembershipState.NonMember).FireAndForget() });
		_groupMembersMenu.Show(args);
	}

	/// <summary>
	/// Member approves the request, NonMember declines it.
	/// </summary>
	private Task HandleRequestAsync(FAListDataItem item, MembershipState newState)
		=> ExecuteProtected(async () =>
		{
			// Found before the service call because it is removed from _requests afterwards and is
			// still needed for the message.
			var member = _requests.FirstOrDefault(r => r.Id == item.Id);
			if (newState == MembershipState.Member)
				await _retryable.ExecuteApiAsync(async () => { await _groupsService.ChangeMembership(_group.Id, item.Id, MembershipState.Member, AliveToken); return true; });
			else
				await _retryable.ExecuteApiAsync(async () => { await _groupsService.DeclineRequest(_group.Id, item.Id, AliveToken); return true; });

			// Runs only if the service call did not throw, so a failed approve or decline leaves
			// the row in place.
			_requests.Remove(member);
			await Items.RemoveAsync(item, AliveToken);
			Messenger.Publish(new MemberStateChangedMessage(this, _group, member, newState));
			ShowEmptyMessageIfNeeded();
		});

	private Task ApproveAllAsync()
		=> ExecuteProtected(async () =>
		{
			await _retryable.ExecuteApiAsync(async () => { await _groupsService.ApproveAllRequests(_group.Id, AliveToken); return true; });
			// Only the requests loaded so far get a message. This has to happen before
			// ReloadRequestsAsync, which clears _requests.
			foreach (var member in _requests)
			{
				Messenger.Publish(new MemberStateChangedMessage(this, _group, member, MembershipState.Member));
			}
			await ReloadRequestsAsync();
		});

	private void ShowEmptyMessageIfNeeded()
	{
		// Hides the message when rows remain and shows the empty text when none are left.
		MessageViewModelComponent.ShowMessage = !Items.Any();
		if (!Items.Any())
			MessageViewModelComponent.Show("", "There are no pending requests to join this group.", "groups_gray_icon");
	}

	public class Parameters
	{
		public IReadonlyGroup Group { get; set; }
	}
}
