/*
 * Shows a paged list of a group's members and lets the logged-in user follow members or change,
 * remove or block them from a per-row menu. Prepare stores the group and list status, then
 * Initialize shows a placeholder, loads the first page through the people data loader and
 * refetches the group. LoadData adds each page to _membersList and to Items, and ReloadData clears
 * both before loading again. Each role or membership action calls the groups service through the
 * retryable service, reloads the list and publishes messenger messages, while messages from other
 * senders about the same group replace Group or trigger a reload. A new cancellation token source
 * linked to AliveToken is created before most requests, and ItemSelected cancels the current one
 * before navigating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.Services;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Messages;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Resources;
using MvvmCross.Commands;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Models.Angler;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups
{
    /// <summary>
    /// Implementing IMvxViewModel with Parameters makes MvvmCross call Prepare with the navigation
    /// payload before Initialize runs, so Group and the list status are set before any loading
    /// reads them.
    /// </summary>
    public class GroupMembersViewModel : FAListViewModel, IMvxViewModel<GroupMembersViewModel.Parameters>
    {
        #region Private members

        private IGroupMembersMenu _groupMembersMenu;
        private IGroupsService _groupsService;
        private IRetryableService _retryable;
        private IGroupPeopleDataLoader _groupPeopleDataLoader;
        private IListItemBuilder _listItemBuilder;
        private IGroupBusinessRulesService _groupBusinessRulesService;

        private IFAListErrorHandlingViewModelComponent _faListErrorHandlingViewModelComponent;

        /// <summary>
        /// Members loaded so far, in page order. It is null before the first page and again after
        /// ReloadData, and LoadData uses that null to choose between replacing and appending.
        /// </summary>
        private IList<GroupMember> _membersList;
        /// <summary>
        /// Comes from the navigation parameters and is passed to the loader on every page request;
        /// the value Admin also turns on role display.
        /// </summary>
        private MemberListStatus _listMemberStatus;
        private bool _canManageMembers;
        /// <summary>
        /// Set once in Initialize and passed to every BuildDataItem call, so rows rebuilt after a
        /// follow change keep the same layout as rows built on load.
        /// </summary>
        private bool _showRole;

        /// <summary>
        /// The messenger tokens for the constructor's subscriptions are held in fields because a
        /// subscription lasts only while its token is referenced; the group and member-state tokens
        /// are released in ViewDestroy.
        /// </summary>
        private MvxSubscriptionToken _tokenEntityFollowChangeMessage;
        private readonly MvxSubscriptionToken _groupChanged;
        private readonly MvxSubscriptionToken _memberStateChanged;

        /// <summary>
        /// Image name shown on the single message row that replaces the list when the group has no
        /// members.
        /// </summary>
        private const string MESSAGE_ICON = "groups_gray_icon";

        #endregion

        /// <summary>
        /// The group being shown. Its instance is replaced rather than edited: ChangeToOwner and
        /// TriggerMemberRemoved swap in edited clones, and UpdateGroup and OnGroupChanged assign
        /// fresh copies.
        /// </summary>
        public IReadonlyGroup Group { get; set; }

        #region Public properties

        /// <summary>
        /// SetProperty raises a change notification only when the new value differs from the stored
        /// one.
        /// </summary>
        public bool CanManageMembers
        {
            get
            {
                return _canManageMembers;
            }
            set
            {
                SetProperty(ref _canManageMembers, value);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Bound to rows so a row can open its menu; it runs Menu with the tapped item.
        /// </summary>
        public IMvxCommand<FAListDataItem> MenuCommand { get; }
        public IMvxAsyncCommand<FAListDataItem> FollowCommand { get; private set; }

        #endregion

        public GroupMembersViewModel(
            ICoreServices coreServices,
            IGroupMembersMenu groupMembersMenu,
            IGroupsService groupsService,
            IRetryableService retryable,
            IGroupPeopleDataLoader groupPeopleDataLoader,
            IListItemBuilder listItemBuilder,
            IGroupBusinessRulesService groupBusinessRulesService,
            IFAListErrorHandlingViewModelComponent faListErrorHandlingViewModelComponent,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent) : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            ViewName = "Members";
            _groupsService = groupsService;
            _retryable = retryable;
            _groupMembersMenu = groupMembersMenu;
            _groupPeopleDataLoader = groupPeopleDataLoader;
            _listItemBuilder = listItemBuilder;
            _groupBusinessRulesService = groupBusinessRulesService;
            _faListErrorHandlingViewModelComponent = faListErrorHandlingViewModelComponent;

            MenuCommand = new FAMvxCommand<FAListDataItem>(Menu);

            // The FAListDataItem overload of Follow is used here, which looks the member up in
            // _membersList by the item's id.
            FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(Follow);
            // All three handlers are subscribed on the main thread because they rebuild rows or
            // reload Items.
            _tokenEntityFollowChangeMessage = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChangeMessage);
            _groupChanged = Messenger.SubscribeOnMainThread<GroupMessage>(OnGroupChanged);
            // The messenger takes a synchronous action, so the async handler is wrapped in an
            // async lambda that awaits it.
            _memberStateChanged = Messenger.SubscribeOnMainThread<MemberStateChangedMessage>(async (msg) => await OnMemberStateChangedMessage(msg));
        }

        /// <summary>
        /// Must run before Initialize, because Initialize, LoadData and UpdateGroup all read
        /// Group.Id and LoadData passes _listMemberStatus to the loader.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            Group = parameter.Group;
            _listMemberStatus = parameter.Status;
        }

        #region Lifecycle

        /// <summary>
        /// Order matters: the error component is bound first, a placeholder row is shown, the first
        /// page is loaded, and only then is the group refetched.
        /// </summary>
        public override async Task Initialize()
        {
            try
            {
                _faListErrorHandlingViewModelComponent.Initialize(this);

                _showRole = _listMemberStatus == MemberListStatus.Admin;

                // Linking to AliveToken stops requests when the view model's lifetime ends, while
                // the separate source lets ItemSelected cancel loading on its own.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

                await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);

                await LoadData();

                // UpdateGroup catches and logs its own errors, so a failed group refetch leaves
                // the loaded members on screen.
                await UpdateGroup();
            }
            catch (Exception ex)
            {
                // Any failure while loading the first page is shown inline in the list by the
                // error component.
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(ex);
            }
        }

        #endregion

        #region Loading
        /// <summary>
        /// Fetches the next page with the current pagination token. For example, a first page of 20
        /// members with a non-empty token stores those 20, keeps ReachedDataEnd false and adds 20
        /// rows plus a trailing placeholder; a second page of 5 with an empty token appends 5
        /// members, sets ReachedDataEnd and adds no placeholder.
        /// </summary>
        private async Task LoadData()
        {
            var (members, token) = await _groupPeopleDataLoader.GetMembers(_listMemberStatus, Group.Id, _paginationToken, _cancellationTokenSource.Token);

            // If the source was cancelled while waiting, the page is discarded and the pagination
            // token and member list stay as they were.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            _paginationToken = token;

            // A null list means a fresh load, so the returned list itself becomes the store and
            // later pages are added into it.
            if (_membersList == null)
            {
                _membersList = members;
            }
            else
            {
                _membersList.AddRange(members);
            }

            // An empty or null token means the server has no further pages, which also stops the
            // trailing placeholder from being added.
            ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);

            // The null check covers a first page for which the loader returned no list. An empty
            // group replaces all rows with one message row.
            if (_membersList == null || !_membersList.Any())
            {
                await Items.SwitchToAsync(new List<IFAItem> { new FAListMessageItem
                {
                    Title = Strings.GroupMembers_EmptyMessage,
                    Image = MESSAGE_ICON
                }}, _cancellationTokenSource.Token);
                return;
            }

            var list = new List<IFAItem>();

            // Computed from every member loaded so far, so the current user's own row found on an
            // earlier page still decides which actions each new row offers.
            var loggedInUserMembership = GetLoggedInUserMembership();

            // Only the newly fetched page is turned into rows, because rows for earlier pages are
            // already in Items.
            foreach (var groupMember in members)
            {
                list.Add(_listItemBuilder.BuildDataItem(groupMember, loggedInUserMembership, _showRole, Menu, FollowCommand));
            }

            if (!ReachedDataEnd)
            {
                list.Add(new FAListPlaceholderItem());
            }

            // Outside a refresh the page is added to the existing rows, with a predicate matching
            // placeholder rows. During a refresh the whole list is swapped at once, so the old
            // rows stay visible until the new first page arrives.
            if (!IsRefreshing)
            {
                await Items.AddRangeAsync(list, _cancellationTokenSource.Token, (item) => item is FAListPlaceholderItem);
            }
            else
            {
                await Items.SwitchToAsync(new List<IFAItem>(list), _cancellationTokenSource.Token);
            }
        }

        /// <summary>
        /// Starts paging over from the first page. Clearing both _membersList and the token makes
        /// LoadData replace instead of append.
        /// </summary>
        private async Task ReloadData(bool showActivityIndicator = true)
        {
            _membersList = null;
            _paginationToken = null;

            // A new linked source is created so that a source cancelled earlier, for example by
            // ItemSelected, does not make LoadData drop the result.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            // Refresh passes false here so the old rows stay on screen instead of a placeholder
            // while reloading.
            if (showActivityIndicator)
            {
                await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);
            }

            await LoadData();
        }
        #endregion

        #region Protected properties

        /// <summary>
        /// Prefers the current user's own entry in the loaded members and falls back to
        /// Group.Membership when the list is null or the user is not on a loaded page. For example,
        /// if the user appears on page 1 as Admin, Admin is used even when the group object holds
        /// an older value.
        /// </summary>
        private MembershipState GetLoggedInUserMembership()
        {
            var loggedInMember = _membersList?.FirstOrDefault(m => m.Id == Preferences.UserId);
            return loggedInMember?.Membership ?? Group.Membership;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// The passed token is not used. LoadData reads _cancellationTokenSource, so a source
        /// cancelled by navigating to a profile is replaced first, or paging would stop after
        /// returning to the list.
        /// </summary>
        protected override Task RequestMoreData(CancellationToken cancellationToken)
        {
            return ExecuteProtected(async () =>
            {
                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                }
                await LoadData();
            });
        }

        /// <summary>
        /// Used by the menu's follow action, which holds a GroupMember. The row is found by id so
        /// it can be rebuilt. On failure the error is logged and the row's action flags are reset
        /// so its button works again.
        /// </summary>
        private async Task Follow(GroupMember member)
        {
            FAListDataItem item = null;
            try
            {
                item = Items?.FirstOrDefault(f => (f as FAListDataItem)?.Id == member.Id) as FAListDataItem;
                await Follow(item, member);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                if (item != null)
                {
                    item.Action.IsActionExecuted = false;
                    item.Action.IsActionEnabled = true;
                }
            }
        }

        /// <summary>
        /// Used by FollowCommand. The member is found by the row's id, and on failure the row's
        /// action flags are restored the same way as in the GroupMember overload.
        /// </summary>
        private async Task Follow(FAListDataItem item)
        {
            try
            {
                var member = _membersList.FirstOrDefault(m => m.Id == item.Id);
                await Follow(item, member);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                if (item != null)
                {
                    item.Action.IsActionExecuted = false;
                    item.Action.IsActionEnabled = true;
                }
            }
        }

        /// <summary>
        /// Toggles using the member's current IsFollowing, then flips the local flag and rebuilds
        /// the same row object in place. For example, a member with IsFollowing false is followed,
        /// then set to true and redrawn with the follow action updated.
        /// </summary>
        private async Task Follow(FAListDataItem item, GroupMember member)
        {
            var loggedInUserMembership = GetLoggedInUserMembership();
            await FollowHelper.ToggleFollowAsync(member.Id, Enums.EntityType.User, member.IsFollowing);

            // When the row is not among the loaded items, the member's local flag is not flipped
            // either; OnEntityFollowChangeMessage can still update it if that message arrives.
            if (item != null && member != null)
            {
                member.IsFollowing = !member.IsFollowing;
                _listItemBuilder.BuildDataItem(item, member, loggedInUserMembership, _showRole, Menu, FollowCommand);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Follow changes made anywhere, including by this view model, arrive here. The flag is set
        /// from the message instead of being toggled, so receiving the same change twice leaves the
        /// row correct.
        /// </summary>
        private void OnEntityFollowChangeMessage(EntityFollowChangeMessage message)
        {
            if (_membersList == null) return;

            var loggedInUserMembership = GetLoggedInUserMembership();
            var item = Items?.FirstOrDefault(f => (f as FAListDataItem)?.Id == message.Id) as FAListDataItem;
            var member = _membersList?.FirstOrDefault(m => m.Id == message.Id);

            if (item != null && member != null)
            {
                member.IsFollowing = message.IsFollowing;
                _listItemBuilder.BuildDataItem(item, member, loggedInUserMembership, _showRole, Menu, FollowCommand);
            }
        }

        /// <summary>
        /// Builds the row's menu from business rules, each checked against the logged-in user's
        /// membership and the target's membership. Options are added in a fixed order: follow,
        /// owner, admin, member, remove, block. Remove and block are marked destructive. Any
        /// exception goes to the error component instead of opening the menu.
        /// </summary>
        public void Menu(FAListDataItem item)
        {
            try
            {
                var args = new MenuArgs()
                {
                    Title = item.Title
                };

                // Looked up from loaded members; the follow action captures this GroupMember and
                // so uses the overload that searches Items for the row.
                var member = GetMember(item.Id);
                var loggedInUserMembership = GetLoggedInUserMembership();

                if (_groupBusinessRulesService.CanFollowMember(member))
                {
                    args.Items.Add(new MenuItem
                    {
                        Title = Resources.Strings.GroupMembers_FollowAngler,
                        Action = async () =>
                        {
                            await Follow(member);
                        }
                    });
                }

                if (_groupBusinessRulesService.CanChangeToOwner(loggedInUserMembership, member.Membership))
                {
                    args.Items.Add(new MenuItem
                    {
                        Title = Resources.Strings.GroupMembers_ChangeToOwner,
                        Action = async () =>
                        {
                            await ChangeToOwner(item);
                        }
                    });
                }
                if (_groupBusinessRulesService.CanChangeToAdmin(loggedInUserMembership, member.Membership))
                {
                    args.Items.Add(new MenuItem
                    {
                        Title = Resources.Strings.GroupMembers_ChangeToAdmin,
                        Action = async () =>
                        {
                            await ChangeToAdmin(item);
                        }
                    });
                }
                // Unlike the other role checks, this one also receives both user ids, so the rule
                // can compare the target with the current user.
                if (_groupBusinessRulesService.CanChangeToMember(loggedInUserMembership, member.Membership, Preferences.UserId, member.Id))
                {
                    args.Items.Add(new MenuItem
                    {
                        Title = Resources.Strings.GroupMembers_ChangeToMember,
                        Action = async () =>
                        {
                            await ChangeToMember(item);
                        }
                    });
                }
                if (_groupBusinessRulesService.CanRemoveMember(loggedInUserMembership, member.Membership))
                {
                    args.Items.Add(new MenuItem
                    {
                        Title = Resources.Strings.GroupMembers_RemoveAnglerFromGroup,
                        Action = async () =>
                        {
                            await RemoveAngler(item);
                        },
                        IsDestructive = true
                    });
                }
                if (_groupBusinessRulesService.CanBlockMember(loggedInUserMembership, member.Membership))
                {
                    args.Items.Add(new MenuItem
                    {
                        Title = Resources.Strings.GroupMembers_BlockAnglerFromGroup,
                        Action = async () =>
                        {
                            await BlockAngler(item);
                        },
                        IsDestructive = true
                    });
                }

                _groupMembersMenu.Show(args);
            }
            catch (Exception ex)
            {
                _faListErrorHandlingViewModelComponent.HandleException(ex);
            }
        }

        /// <summary>
        /// When only one member is loaded, an alert is shown and nothing is changed. Otherwise the
        /// user confirms, the role change runs through the retryable service, the list is reloaded
        /// and the change is published.
        /// </summary>
        private async Task ChangeToAdmin(FAListDataItem item)
        {
            try
            {
                if (_membersList.Count == 1)
                {
                    await UserInteraction.ShowAlertSingleOptionAsync(
                        "",
                        Strings.GroupMembers_CannotChangeOwnerRole,
                        "OK", "");
                    return;
                }

                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

                if (await UserInteraction.ShowConfirmCancelAsync(
                    string.Format(Resources.Strings.AreYouSureYouWantToChangeXToAdmin, item.Title),
                        Resources.Strings.Yes, Resources.Strings.Cancel, Enums.EntityType.User.GetNoEntitiesPlaceholder(), Resources.Strings.ChangeToAdmin))
                {
                    // The default failure message names the admin role, and the listed error code
                    // is marked not retryable and gets its own title and message.
                    RetryableOptions<object> options = new RetryableOptions<object>();
                    options.ErrorCodeManager.SetDefaultMessage(string.Format(Resources.Strings.ThereWasAProblemMakingUserX, Resources.Strings.Admin.ToLower()), true);
                    options.ErrorCodeManager.Add(new ErrorCode { Code = "GB002", CanRetry = false, CustomMessage = string.Format(Resources.Strings.UnverifiedUsersCantBeX, Resources.Strings.Admin.ToLower(), Resources.Strings.Group.ToLower()), Title = Resources.Strings.Unverified });
                    await _retryable.ExecuteApiAsync(() => ChangeMembership(Group.Id, item.Id, MembershipState.Admin, _cancellationTokenSource.Token), options);

                    // The reload comes before publishing so that PublishMemberStateChangedMessage
                    // finds the member in the fresh list with the new role.
                    await ReloadData();
                    PublishMemberStateChangedMessage(item.Id, MembershipState.Admin);
                }
            }
            catch (ApiServiceException)
            {
                // Ignore. Handled by the RetryableService
            }
            catch (Exception ex)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(ex);
            }
        }

        /// <summary>
        /// After confirmation, Group is swapped for a clone with Membership set to Admin before the
        /// API call. After the reload, the same clone is given the new owner from the fresh list
        /// and published to other screens.
        /// </summary>
        private async Task ChangeToOwner(FAListDataItem item)
        {
            try
            {
                if (await UserInteraction.ShowConfirmCancelAsync(
                    string.Format(Resources.Strings.AreYouSureYouWantToTransferOwnershipToX, item.Title),
                        Resources.Strings.Yes, Resources.Strings.Cancel, Enums.EntityType.User.GetNoEntitiesPlaceholder(), Resources.Strings.ChangeOwner))
                {
                    _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

                    // Group is only readable, so a clone is edited and assigned. The same clone
                    // instance is reused after the reload when it is published.
                    var groupCopy = Group.Clone();
                    groupCopy.Membership = MembershipState.Admin;
                    Group = groupCopy;

                    RetryableOptions<object> options = new RetryableOptions<object>();
                    options.ErrorCodeManager.SetDefaultMessage(string.Format(Resources.Strings.ThereWasAProblemMakingUserX, Resources.Strings.Owner.ToLower()), true);
                    options.ErrorCodeManager.Add(new ErrorCode { Code = "GB002", CanRetry = false, CustomMessage = string.Format(Resources.Strings.UnverifiedUsersCantBeX, Resources.Strings.Owner.ToLower(), Resources.Strings.Group.ToLower()), Title = Resources.Strings.Unverified });
                    await _retryable.ExecuteApiAsync(() => ChangeMembership(Group.Id, item.Id, MembershipState.Owner, _cancellationTokenSource.Token), options);

                    _paginationToken = null;
                    await ReloadData();
                    // SingleOrDefault gives null when the new owner is not on the first reloaded
                    // page and throws if the id appears twice.
                    groupCopy.Owner = _membersList.SingleOrDefault(m => m.Id == item.Id);
                    Messenger.Publish(new GroupMembershipChangedMessage(this, groupCopy, MembershipState.Owner, MembershipState.Admin));
                    PublishMemberStateChangedMessage(item.Id, MembershipState.Owner);
                }
            }
            catch (ApiServiceException)
            {
                // Ignore. Handled by the RetryableService
            }
            catch (Exception ex)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(ex);
            }
        }

        /// <summary>
        /// Same one-member guard and confirmation flow as ChangeToAdmin, but it uses the
        /// ExecuteApiAsync overload that takes a plain failure message instead of options.
        /// </summary>
        private async Task ChangeToMember(FAListDataItem item)
        {
            try
            {
                if (_membersList.Count == 1)
                {
                    await UserInteraction.ShowAlertSingleOptionAsync(
                        "",
                        Strings.GroupMembers_CannotChangeOwnerRole,
                        "OK", "");
                    return;
                }

                if (await UserInteraction.ShowConfirmCancelAsync(
                    string.Format(Resources.Strings.AreYouSureYouWantToChangeXToMember, item.Title),
                        Resources.Strings.Yes, Resources.Strings.Cancel, Enums.EntityType.User.GetNoEntitiesPlaceholder(), Resources.Strings.ChangeToMember))
                {
                    _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                    await _retryable.ExecuteApiAsync(() => _groupsService.ChangeMembership(Group.Id, item.Id, MembershipState.Member, _cancellationTokenSource.Token), string.Format(Strings.GroupMembers_FailedBlock, item.Title));
                    _paginationToken = null;
                    await ReloadData();
                    PublishMemberStateChangedMessage(item.Id, MembershipState.Member);
                }
            }
            catch (ApiServiceException)
            {
                // Ignore. Handled by the RetryableService
            }
            catch (Exception ex)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(ex);
            }
        }

        /// <summary>
        /// Runs without a confirmation prompt. After the reload it publishes the Blocked state and
        /// lowers the member count the same way removal does.
        /// </summary>
        private async Task BlockAngler(FAListDataItem item)
        {
            try
            {
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                await _retryable.ExecuteApiAsync(() => _groupsService.BlockMember(Group.Id, item.Id, _cancellationTokenSource.Token));
                _paginationToken = null;
                await ReloadData();
                PublishMemberStateChangedMessage(item.Id, MembershipState.Blocked);
                TriggerMemberRemoved();
            }
            catch (ApiServiceException)
            {
                // Ignore. Handled by the RetryableService
            }
            catch (Exception ex)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(ex);
            }
        }

        /// <summary>
        /// Falls back to a minimal member carrying only the id and new state when the reloaded list
        /// no longer contains that id. For example, after RemoveAngler the removed angler is gone,
        /// so the message carries a stub with NonMember.
        /// </summary>
        private void PublishMemberStateChangedMessage(string memberId, MembershipState newMembershipState)
        {
            var member = this._membersList.FirstOrDefault(m => m.Id == memberId) ?? new GroupMember { Id = memberId, Membership = newMembershipState };

            var messg = new MemberStateChangedMessage(this, this.Group, member, newMembershipState);
            Messenger.Publish(messg);
        }

        /// <summary>
        /// After confirmation, the member is removed, the list is reloaded, a NonMember state
        /// change is published and the group's member count is lowered.
        /// </summary>
        private async Task RemoveAngler(FAListDataItem item)
        {
            try
            {
                if (await UserInteraction.ShowConfirmCancelAsync(
                    string.Format(Resources.Strings.AreYouSureYouWantToRemoveXFromThisGroup, item.Title),
                        Resources.Strings.Yes, Resources.Strings.Cancel, Enums.EntityType.User.GetNoEntitiesPlaceholder(), Resources.Strings.RemoveMember))
                {
                    _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                    await _retryable.ExecuteApiAsync(() => _groupsService.RemoveMember(Group.Id, item.Id, MembershipState.Member, _cancellationTokenSource.Token));
                    _paginationToken = null;
                    await ReloadData();
                    PublishMemberStateChangedMessage(item.Id, MembershipState.NonMember);
                    TriggerMemberRemoved();
                }
            }
            catch (ApiServiceException)
            {
                // Ignore. Handled by the RetryableService
            }
            catch (Exception ex)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(ex);
            }
        }

        /// <summary>
        /// Lowers the member count on a clone and clamps it at 1. For example, 5 becomes 4, and 1
        /// would become 0 and is reset to 1. The clone becomes Group and is broadcast, and
        /// OnGroupChanged ignores it here because this view model is the sender.
        /// </summary>
        private void TriggerMemberRemoved()
        {
            var tempGroup = Group.Clone();
            tempGroup.MembersCount -= 1;
            if (tempGroup.MembersCount < 1)
                tempGroup.MembersCount = 1;

            Group = tempGroup;

            var groupMessage = new GroupMessage(this, tempGroup, GroupMessageAction.Updated);
            Messenger.Publish(groupMessage);
        }

        /// <summary>
        /// Wraps the groups service call so ChangeToAdmin and ChangeToOwner can pass it to
        /// ExecuteApiAsync together with their error options.
        /// </summary>
        private async Task ChangeMembership(string groupId, string memberId, MembershipState state, CancellationToken token)
        {
            await _groupsService.ChangeMembership(groupId, memberId, state, token);
        }

        /// <summary>
        /// Only data rows with a non-empty id open a profile, so placeholder and message rows do
        /// nothing. Loading is cancelled first so no page lands in the list while the profile is
        /// shown; RequestMoreData and ReloadData create a new source afterwards.
        /// </summary>
        protected override async Task ItemSelected(IFAItem item)
        {
            try
            {
                var faDataListItem = item as FAListDataItem;

                if (faDataListItem != null && !string.IsNullOrEmpty(faDataListItem.Id))
                {
                    _cancellationTokenSource?.Cancel();

                    var entry = _membersList?.FirstOrDefault(m => m.Id == faDataListItem.Id);

                    // The profile screen starts from the loaded member's id, image, account level
                    // and a styled name built from the name and level.
                    var anglerDetailModel = new AnglerDetailModel()
                    {
                        Id = entry.Id,
                        ProfileImage = entry.ProfileImage,
                        AccountLevel = entry.AccountLevel,
                        FullName = AttributedText.FromLevels(entry.FullName, entry.AccountLevel),
                    };
                    await NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(new AnglerProfileViewModel.Parameters
                    {
                        AnglerProfile = anglerDetailModel
                    });
                }
            }
            catch (Exception ex)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(ex);
            }
        }
        /// <summary>
        /// Setting IsRefreshing makes LoadData swap the whole list instead of appending. The
        /// finally block clears the flag even when the reload fails.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            try
            {
                IsRefreshing = true;
                await ReloadData(false);
            }
            catch (Exception ex)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(ex);
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// Messages this view model sent, or messages about other groups, are ignored. Otherwise
        /// the received group replaces Group.
        /// </summary>
        private void OnGroupChanged(GroupMessage msg)
        {
            if (msg.Sender == this || msg.Group.Id != Group.Id)
            {
                return; // we send it
            }

            Group = msg.Group;
        }

        /// <summary>
        /// A state change made on another screen for this group reloads the list with a
        /// placeholder, because roles or membership may have changed for any loaded row.
        /// </summary>
        private async Task OnMemberStateChangedMessage(MemberStateChangedMessage msg)
        {
            if (msg.Sender == this || msg.Group.Id != Group.Id)
            {
                return;
            }

            await ReloadData(true);
        }

        /// <summary>
        /// Refetches the group and broadcasts it as updated. Errors are only logged, so Initialize
        /// finishes even if this request fails.
        /// </summary>
        private async Task UpdateGroup()
        {
            try
            {
                var result = await _groupsService.GetGroupAsync(Group.Id, _cancellationTokenSource.Token);
                Group = result;

                Messenger.Publish(new GroupMessage(this, result, GroupMessageAction.Updated));
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Returns null when the list has not loaded yet or the id is not among the loaded members.
        /// </summary>
        private GroupMember GetMember(string id)
        {
            return _membersList?.FirstOrDefault(m => m.Id == id);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // Group and member-state messages stop arriving only once the view is finishing, so a
            // recreated view keeps receiving them.
            if (viewFinishing)
            {
                Messenger.Unsubscribe<GroupMessage>(_groupChanged);
                Messenger.Unsubscribe<MemberStateChangedMessage>(_memberStateChanged);
            }
        }

        #endregion

        #region Parameter for initial data

        /// <summary>
        /// Navigation payload read by Prepare: the group to show and which member status the loader
        /// should request.
        /// </summary>
        public class Parameters
        {
            public IReadonlyGroup Group { get; set; }
            public MemberListStatus Status { get; set; }
        }

        #endregion
    }
}
