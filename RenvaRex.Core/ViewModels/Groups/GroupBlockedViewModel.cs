/*
 * Shows a paged list of a group's blocked members, where each row has an unblock action and opens
 * the member's profile when selected. Prepare must store the group before Initialize runs, because
 * every load and unblock call reads its Id. Initialize, RefreshAsync, RequestMoreData and a
 * blocked-state message from another sender all lead to LoadBlockedMembers. That method shares the
 * blocked list, the pagination token and the cancellation source with the other methods. Selecting
 * a row cancels the current source, and a load that finds it cancelled creates a new one.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Strings = RenvaRex.Core.Resources.Strings;

namespace RenvaRex.Core.ViewModels.Groups;

/// <summary>
/// Implements IMvxViewModel of Parameters so that navigation hands over the group through Prepare.
/// </summary>
public class GroupBlockedViewModel : FAListViewModel, IMvxViewModel<GroupBlockedViewModel.Parameters>
{
	private IGroupMembersMenu _groupMembersMenu;
	private IGroupsService _groupsService;
	private IRetryableService _retryable;
	private IGroupPeopleDataLoader _groupPeopleDataLoader;
	private IListItemBuilder _listItemBuilder;
	/// <summary>
	/// Set only by Prepare and null until then.
	/// </summary>
	protected IReadonlyGroup _group;
	/// <summary>
	/// Holds every blocked member loaded since the last reload; null means the next load fetches
	/// the first page.
	/// </summary>
	protected IList<GroupMember> _blockedMembersList;
	/// <summary>
	/// Kept in a field because the MvvmCross messenger drops a subscription once its token is
	/// garbage collected.
	/// </summary>
	protected MvxSubscriptionToken _memberStateChanged;
	protected const string MESSAGE_ICON = "groups_gray_icon";
	public IMvxCommand<FAListDataItem> UnblockCommand { get; }
	public IMessageViewModelComponent MessageViewModelComponent { get; set; }

	public GroupBlockedViewModel(ICoreServices coreServices, IRetryableService retryable, IGroupPeopleDataLoader groupPeopleDataLoader, IListItemBuilder listItemBuilder, IGroupMembersMenu groupMembersMenu, IGroupsService groupsService, IMvxHelper mvxHelper, IMessageViewModelComponent messageViewModelComponent, IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent)
		: base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
	{
		_groupsService = groupsService;
		_retryable = retryable;
		_groupMembersMenu = groupMembersMenu;
		_groupPeopleDataLoader = groupPeopleDataLoader;
		_listItemBuilder = listItemBuilder;
		MessageViewModelComponent = messageViewModelComponent;
		// Passed to BuildDataItem for each row, so every row's action calls Unblock with that row.
		UnblockCommand = new FAMvxAsyncCommand<FAListDataItem>(Unblock);
		ViewName = "Blocked";
		// Reloads from the first page when another sender reports a member as blocked.
		_memberStateChanged = Messenger.SubscribeOnMainThread(async delegate (MemberStateChangedMessage message)
		{
			await OnMemberStateChangedMessage(message);
		});
	}

	public void Prepare(Parameters parameter)
	{
		_group = parameter.Group;
	}

	public override async Task Initialize()
	{
		try
		{
			MessageViewModelComponent.Initialize(this);
			// The source is linked to AliveToken, so when the view model's lifetime ends, the load
			// is cancelled too.
			_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
			await LoadBlockedMembers();
		}
		catch (Exception ex)
		{
			Log.Exception(ex);
			MessageViewModelComponent.Show(ex);
		}
	}

	protected override async Task RefreshAsync()
	{
		try
		{
			_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
			// Clearing both the list and the token makes the load start again at the first page.
			_blockedMembersList = null;
			_paginationToken = null;
			await LoadBlockedMembers();
		}
		catch (Exception ex)
		{
			Log.Exception(ex);
			MessageViewModelComponent.Show(ex);
		}
	}

	private async Task OnMemberStateChangedMessage(MemberStateChangedMessage message)
	{
		try
		{
			// Ignores messages this view model sent and every state other than Blocked, so an
			// unblock reported elsewhere leaves the list as it is.
			if (message.Sender != this && message.NewMembershipState == MembershipState.Blocked)
			{
				_blockedMembersList = null;
				_paginationToken = null;
				await LoadBlockedMembers();
			}
		}
		catch (Exception ex)
		{
			Log.Exception(ex);
			MessageViewModelComponent.Show(ex);
		}
	}

	private async Task Unblock(FAListDataItem fAListDataItem)
	{
		try
		{
			if (await UserInteraction.ShowConfirmCancelAsync(string.Format(Strings.AreYouSureYouWantToUnblockX, fAListDataItem.Title), Strings.Yes, Strings.No, EntityType.User.GetNoEntitiesPlaceholder(), Strings.MemberUnblock))
			{
				// Marks the action as done and disables it before the request, so the row can't be
				// unblocked twice while the call runs; the catch block restores both flags.
				fAListDataItem.Action.IsActionExecuted = true;
				fAListDataItem.Action.IsActionEnabled = false;
				_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
				// Uses a new linked source, so a source cancelled earlier, for example by
				// ItemSelected, does not stop this request.
				await _retryable.ExecuteApiAsync(() => _groupsService.UnblockMember(_group.Id, fAListDataItem.Id, _cancellationTokenSource.Token));
			}
		}
		catch (Exception ex)
		{
			fAListDataItem.Action.IsActionExecuted = false;
			fAListDataItem.Action.IsActionEnabled = true;
			// ApiServiceException is neither logged nor shown here; only the row's flags are
			// reset.
			if (!(ex is ApiServiceException))
			{
				Log.Exception(ex);
				MessageViewModelComponent.Show(ex);
			}
		}
	}

	private async Task LoadBlockedMembers()
	{
		if (_cancellationTokenSource.IsCancellationRequested)
		{
			// ItemSelected cancels the shared source, so a load after returning from a profile
			// needs a fresh one.
			_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
		}
		var (blockedMembersList, text) = await _groupPeopleDataLoader.GetBlockedMembers(_group.Id, _paginationToken, _cancellationTokenSource.Token);
		// A page that arrives after cancellation is dropped. The pagination token is left
		// untouched, so the page can be requested again.
		if (!_cancellationTokenSource.IsCancellationRequested)
		{
			// A null list means this is the first page since a reload, which replaces the rows.
			// Later pages are appended, so ItemSelected finds members of every loaded page.
			bool isFirstPage = _blockedMembersList == null;
			if (isFirstPage)
			{
				_blockedMembersList = blockedMembersList;
			}
			else
			{
				_blockedMembersList.AddRange(blockedMembersList);
			}
			_paginationToken = text;
			// A null or empty token marks the end of the data.
			ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);
			// No blocked member loaded at all shows the placeholder and leaves Items unchanged.
			if (_blockedMembersList?.Any() != true)
			{
				MessageViewModelComponent.Show("", Strings.GroupMembers_BlockedEmptyMessage, "groups_gray_icon");
				return;
			}
			List<IFAItem> list = new List<IFAItem>();
			// Builds rows only for the page just fetched. For example, with 20 members already
			// loaded, a second page of 20 gives 20 appended rows, not 40.
			foreach (GroupMember blockedMembers in blockedMembersList)
			{
				list.Add(_listItemBuilder.BuildDataItem(blockedMembers, UnblockCommand));
			}
			if (isFirstPage)
			{
				// The first page replaces every row; later pages are added after the existing
				// rows.
				await Items.SwitchToAsync(new List<IFAItem>(list), _cancellationTokenSource.Token);
			}
			else
			{
				await Items.AddRangeAsync(list, _cancellationTokenSource.Token);
			}
		}
	}

	protected override Task RequestMoreData(CancellationToken cancellationToken)
	{
		// Fetches the next page using the pagination token saved by the previous load.
		return ExecuteProtected(async delegate
		{
			await LoadBlockedMembers();
		});
	}

	protected override async Task ItemSelected(IFAItem item)
	{
		try
		{
			if (item is FAListDataItem fAListDataItem && !string.IsNullOrEmpty(fAListDataItem.Id))
			{
				// Cancels any running load before navigating away; the next load creates a new
				// source.
				_cancellationTokenSource?.Cancel();
				// Looks up the member by Id across every loaded page, to fill the profile's image,
				// level and name before navigating.
				GroupMember groupMember = _blockedMembersList.FirstOrDefault((GroupMember m) => m.Id == fAListDataItem.Id);
				AnglerDetailModel anglerDetailModel = new AnglerDetailModel();
				anglerDetailModel.Id = fAListDataItem.Id;
				anglerDetailModel.ProfileImage = groupMember.ProfileImage;
				anglerDetailModel.AccountLevel = groupMember.AccountLevel;
				anglerDetailModel.FullName = AttributedText.FromLevels(groupMember.FullName, groupMember.AccountLevel, null);
				AnglerDetailModel anglerProfile = anglerDetailModel;
				AnglerProfileViewModel.Parameters parameter = new AnglerProfileViewModel.Parameters
				{
					AnglerProfile = anglerProfile
				};
				await NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(parameter);
			}
		}
		catch (Exception ex)
		{
			Log.Exception(ex);
			MessageViewModelComponent.Show(ex);
		}
	}

	public class Parameters
	{
		public IReadonlyGroup Group { get; set; }
	}
}
