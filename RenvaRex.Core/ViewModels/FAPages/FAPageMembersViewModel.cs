/*
 * Lists a page's admin members page by page and lets the viewer manage them. Each loaded member
 * becomes a list item, and some items get a context menu that can remove admin rights or hand over
 * ownership. Every loaded member is kept in _membersList, which the menu uses to find the member
 * behind a tapped item. ReloadData clears that list, the pagination token and the cancellation
 * source before it calls LoadData again. Each new cancellation source is linked to AliveToken, so
 * work is cancelled when the view model's lifetime ends. Prepare must run before Initialize,
 * because every load and menu action reads _faPage.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FAPages
{
    public class FAPageMembersViewModel : FAListViewModel, IMvxViewModel<FAPageMembersViewModel.Parameters>
    {
        public class Parameters
        {
            public FAPage FAPage { get; set; }
        }

        private readonly IContextMenu _contextMenu;
        private readonly IFAPagesService _faPagesService;
        private readonly IRetryableService _retryable;
        private readonly IListItemBuilder _listItemBuilder;
        private readonly IFAListErrorHandlingViewModelComponent _faListErrorHandlingViewModelComponent;

        private readonly MvxSubscriptionToken _adminsAddedMessage;

        private bool _canAddNewAdmins;
        private IReadonlyFAPage _faPage;

        /// <summary>
        /// A null value means nothing has been loaded since the last reset: LoadData assigns the
        /// first batch and appends each later one.
        /// </summary>
        private IList<FAPageAdminMember> _membersList = null;

        public IMvxAsyncCommand AddNewAdminCommand { get; }

        public bool CanAddNewAdmins
        {
            get => _canAddNewAdmins;
            private set => SetProperty(ref _canAddNewAdmins, value);
        }

        public FAPageMembersViewModel(
            ICoreServices coreServices,
            IFAPagesService faPagesService,
            IRetryableService retryable,
            IListItemBuilder listItemBuilder,
            IContextMenu contextMenu,
            IFAListErrorHandlingViewModelComponent faListErrorHandlingViewModelComponent,
            Utilities.IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent) : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            ViewName = "Admin Members";

            _contextMenu = contextMenu;
            _faPagesService = faPagesService;
            _retryable = retryable;
            _listItemBuilder = listItemBuilder;
            _faListErrorHandlingViewModelComponent = faListErrorHandlingViewModelComponent;

            // Register messages
            _adminsAddedMessage = Messenger.SubscribeOnMainThread<FAPageMessage>(OnFAPageMessage);

            // The command can run only while CanAddNewAdmins is true; that value is set from the
            // page's membership in Prepare and set to false after ownership is given away.
            AddNewAdminCommand = new FAMvxAsyncCommand(AddNewAdminAsync, () => CanAddNewAdmins);
        }

        private void OnFAPageMessage(FAPageMessage obj)
        {
            // Only AddedAdmin updates trigger a refresh; any other page update action is ignored.
            if (obj.UpdateAction == FAPageMessageUpdateAction.AddedAdmin)
                RefreshCommand.Execute();
        }

        private async Task AddNewAdminAsync()
        {
            await NavigationService.Navigate<FindAnglersViewModel, FindAnglersViewModel.Parameters>(
                new() { FAPage = _faPage });
        }

        public void Prepare(Parameters parameter)
        {
            _faPage = parameter.FAPage;
            // Only the owner may add admins, so plain admins see the command disabled.
            CanAddNewAdmins = _faPage.Membership == MembershipState.Owner;
        }

        protected async override Task RefreshAsync()
        {
            // IsRefreshing makes LoadData replace the whole list instead of appending to it, and
            // it is reset once the reload finishes.
            IsRefreshing = true;
            await ReloadData();
            IsRefreshing = false;
        }

        public async override Task Initialize()
        {
            try
            {
                _faListErrorHandlingViewModelComponent.Initialize(this);

                // The token source is linked to AliveToken, so closing the view model also cancels
                // this load.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

                // A single placeholder item stands in for the list until the first batch of
                // members arrives.
                await Items.SwitchToAsync(new List<IFAItem>()
                {
                    new FAListPlaceholderItem(),
                }, _cancellationTokenSource.Token);

                await LoadData();
            }
            catch(Exception e)
            {
                // Any failure during setup or the first load is shown inline by the error-handling
                // component instead of being thrown.
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(e);
            }
        }

        private async Task LoadData()
        {
            // The request carries the token from the previous batch; after a reset it is null, so
            // the first batch is fetched.
            var (results, paginationToken) = await _faPagesService.GetAdminMembers(_faPage.Id, _paginationToken, _cancellationTokenSource.Token);

            // Results of a cancelled request are thrown away, so _membersList and the pagination
            // token keep their state from before the call.
            if (_cancellationTokenSource.IsCancellationRequested)
                return;

            _paginationToken = paginationToken;

            if (_membersList == null)
                _membersList = results;
            else
                _membersList.AddRange(results);

            // A null or empty token from the service means the last batch has been loaded.
            ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);

            var viewModels = new List<IFAItem>();

            var selfId = Preferences.UserId;

            foreach (var member in results)
            {
                var isOwner = _faPage.Owner.Id == member.Id;
                var isLoggedUser = selfId == member.Id;

                // The menu appears for an owner looking at someone else, or for an admin looking
                // at themself. For example, an owner sees no menu on their own row, and an admin
                // sees none on other members' rows.
                var isMenuAvailable =
                    (_faPage.Membership == MembershipState.Owner && !isLoggedUser) ||
                    (_faPage.Membership == MembershipState.Admin && isLoggedUser);

                FAListDataItem item = _listItemBuilder.BuildDataItem(
                    member,
                    isOwner,
                    isMenuAvailable,
                    Menu);

                viewModels.Add(item);
            }

            // A trailing placeholder item marks that more members can still be requested.
            if (!ReachedDataEnd)
                viewModels.Add(new FAListPlaceholderItem());

            if (IsRefreshing)
                await Items.SwitchToAsync(viewModels, _cancellationTokenSource.Token);
            else
                await Items.AddRangeAsync(viewModels, _cancellationTokenSource.Token, x => x is FAListPlaceholderItem);
        }

        private void Menu(FAListDataItem item)
        {
            FAPageAdminMember member;

            try
            {
                var args = new MenuArgs { Title = item.Title };
                // If the id is not in _membersList, GetMember returns null and member.Id throws,
                // and the catch below passes that to the error handler.
                member = GetMember(item.Id);

                // canMakeOwner comes from checking the page owner's id and canRemoveFromAdmin from
                // checking the member's id, both through SelfUserCheck.
                var canMakeOwner = SelfUserCheck(_faPage.Owner?.Id);
                var canRemoveFromAdmin = SelfUserCheck(member.Id);

                // "Change to Owner" appears only when the first check passes and the second fails.
                // Removal appears when either check passes, so a row that passes only the owner
                // check gets both options.
                if (canMakeOwner && !canRemoveFromAdmin)
                {
                    args.Items.Add(new MenuItem
                    {
                        Title = "Change to Owner",
                        Action = async () => await ChangeToOwner(member),
                    });
                }

                if (canMakeOwner || canRemoveFromAdmin)
                {
                    args.Items.Add(new MenuItem
                    {
                        Title = Strings.RemoveFromAdmin,
                        IsDestructive = true,
                        Action = async () => await RemovePowers(member),
                    });
                }

                _contextMenu.Show(args);
            }
            catch (Exception ex)
            {
                _faListErrorHandlingViewModelComponent.HandleException(ex);
            }
        }

        private async Task RemovePowers(FAPageAdminMember item)
        {
            try
            {
                // If we deleted a page while on
                // ongoing operation, this should cancel it.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

                var result = await UserInteraction.ShowConfirmCancelAsync(string.Format(Strings.AreYouSureYouWantToRemoveXFromAdmin, item.FullName), Strings.Remove, Strings.Cancel, Strings.RemoveFromAdmin);

                if (result)
                {
                    await _retryable.ExecuteApiAsync(async () => await _faPagesService.RemoveAdmin(_faPage.Id, item.Id, _cancellationTokenSource.Token), "There was a problem changing removing admin privileges.");

                    // When users remove themselves, the screen closes first, and then a copy of
                    // the page marked NonMember is published so other screens update their
                    // membership state.
                    if (SelfUserCheck(item.Id))
                    {
                        var page = _faPage.Clone();
                        page.Membership = MembershipState.NonMember;

                        await NavigationService.Close(this);
                        Messenger.Publish(new FAPageMessage(this, page, FAPageMessageUpdateAction.ChangedMembershipOrFollow));
                    }
                    else
                    {
                        // When another member is removed, the list is reloaded from the first
                        // batch so the removed admin disappears.
                        await ReloadData();
                    }

                }
            }
            catch(ApiServiceException)
            {
            }
            catch (Exception e)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(e);
            }
        }

        private async Task ChangeToOwner(FAPageAdminMember item)
        {
            try
            {
                var result = await UserInteraction.ShowConfirmCancelAsync(
					string.Format(Strings.AreYouSureYouWantToTransferOwnershipToX, item.FullName),
                    Strings.OK, Strings.Cancel, null, Strings.ChangeOwner);

                if (result)
                {
                    // If we deleted a page while on
                    // ongoing operation, this should cancel it.
                    _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

                    var options = new RetryableOptions<object>();

                    options.ErrorCodeManager.SetDefaultMessage("We are having trouble changing the owner.");

                    // A custom, non-retryable message with the Unverified title is registered for
                    // this error code. Any other error falls back to the default message.
                    options.ErrorCodeManager.Add(new ErrorCode
                    {
                        Code = "GB002",
                        Title = Strings.Unverified,
                        CustomMessage = string.Format(Strings.UnverifiedUsersCantBeX, Strings.Owner.ToLower(), Strings.Page.ToLower()),
                        CanRetry = false,
                    });

                    await _retryable.ExecuteApiAsync(async () => await _faPagesService.MakeOwner(_faPage.Id, item.Id, _cancellationTokenSource.Token), options);

                    // Refresh page the page to update the owner.

                    _paginationToken = null;

                    var page = _faPage.Clone();

                    // The new owner is taken from the loaded members; SingleOrDefault gives null
                    // if the id is missing and throws if it appears twice.
                    page.Owner = _membersList.SingleOrDefault(m => m.Id == item.Id);
                    // The previous owner stays on the page as an admin, so the copy marks the
                    // viewer's membership as Admin.
                    page.Membership = MembershipState.Admin;

                    Messenger.Publish(new FAPageMessage(this, page, FAPageMessageUpdateAction.ChangedMembershipOrFollow));

                    // _faPage is replaced before the reload, so the menu rules in LoadData use the
                    // viewer's new Admin membership.
                    _faPage = page;

                    await ReloadData();

                    CanAddNewAdmins = false;
                }
            }
            catch(ApiServiceException)
            {
            }
            catch (Exception e)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(e);
            }
        }

        private FAPageAdminMember GetMember(string id)
        {
            return _membersList.FirstOrDefault(m => m.Id == id);
        }

        private async Task ReloadData(bool showActivityIndicator = true)
        {
            _membersList = null;
            _paginationToken = null;

            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            // With the default true, the visible list is replaced by one placeholder; with false,
            // the current items stay on screen until LoadData replaces them.
            if (showActivityIndicator)
            {
                await Items.SwitchToAsync(new List<IFAItem>()
                {
                    new FAListPlaceholderItem(),
                }, _cancellationTokenSource.Token);
            }

            await LoadData();
        }

        protected override Task RequestMoreData(CancellationToken cancellationToken)
        {
            // The next batch is loaded with the stored pagination token and the view model's own
            // token source, not the cancellationToken argument.
            return ExecuteProtected(async () =>
            {
                await LoadData();
            });
        }
    }
}
