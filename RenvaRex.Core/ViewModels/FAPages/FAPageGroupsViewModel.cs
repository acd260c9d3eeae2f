/*
 * Shows the groups that belong to one page and keeps that list in step with group changes made
 * elsewhere in the app. The page and the admin flag come in through Prepare, which MvvmCross calls
 * before the inherited loading runs. GetGroups then fetches that page's groups one batch at a
 * time. A messenger subscription adds, removes or updates single items when a group of the same
 * page is created, deleted or edited. The empty-list texts and the create-group action depend on
 * whether the viewer is an admin, and only the page is saved to the bundle and restored from it.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FAPages
{
    public class FAPageGroupsViewModel : GroupsListViewModel, IMvxViewModel<FAPageGroupsViewModel.Parameters>
    {
        public class Parameters
        {
            public IReadonlyFAPage FAPage { get; set; }
            public bool IsAdmin { get; set; }
        }

        private const string BundleKey = "FAPageGroupsViewModelBundleKey";

        /// <summary>
        /// Keeping the token in a field keeps the MvvmCross subscription alive for as long as this
        /// view model exists.
        /// </summary>
        private readonly MvxSubscriptionToken _groupMessageToken;
        private IReadonlyFAPage _faPage;
        private bool _isAdmin;

        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        public FAPageGroupsViewModel(ICoreServices coreServices,
            IGroupsListDataLoader groupsListDataLoader,
            IGroupListItemBuilder groupListItemBuilder,
            Groups.Utils.IGroupBusinessRulesService groupBusinessRulesService,
            IMembershipLevelService membershipLevelService) : base(
                coreServices, 
                groupsListDataLoader, 
                groupListItemBuilder, 
                groupBusinessRulesService,
                membershipLevelService)
        {
            ViewName = "Groups";
            // This is the admin title; GetEmptyMessageTitle chooses between the admin and user
            // titles once _isAdmin is known.
            Message = Strings.RenvaRexPage_DonotOwnAnyGroupTitle;

            //Impression Tracker
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Page Detail - Groups";

            _groupMessageToken = Messenger.SubscribeOnMainThread<GroupMessage>(OnGroupMessage);
        }

        private async Task OnGroupMessage(GroupMessage message)
        {
            try
            {
                // The stored pagination token is cleared for every incoming message, including
                // messages about another page's groups that are ignored below.
                _paginationToken = "";

                // Messages about groups of other pages are dropped; the null-conditional accesses
                // make a group with no page, or a view model with no page, compare by null ids.
                if (message.Group.Page?.Id != _faPage?.Id)
                {
                    return;
                }

                switch(message.Action)
                {
                    case GroupMessageAction.Created:
                        await AddToItems(message.Group);
                        break;

                    case GroupMessageAction.Deleted:
                        await DeleteFromItems(message.Group);
                        break;

                    case GroupMessageAction.Updated:
                        Update(message.Group);
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors while applying a message are logged and swallowed, so a failed item
                // update leaves the rest of the list as it was.
                RenvaRexLogger.Instance.Exception(e);
            }
        }

        public void Prepare(Parameters parameter)
        {
            _faPage = parameter.FAPage;
            _isAdmin = parameter.IsAdmin;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // The page is stored as JSON under BundleKey; OnSerializedDataRestored reads it back
            // when the state is restored.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_faPage);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
                _faPage = CoreServices.JsonService.DeserializeObject<FAPage>(serializedParameter);
        }

        protected override Task<(IList<IReadonlyGroup> groups, string paginationToken)> GetGroups(
            string paginationToken,
            CancellationToken cancellationToken)
        {
            // Needs _faPage to be set by Prepare or by a bundle restore first; otherwise reading
            // _faPage.Id throws.
            return _groupsListDataLoader.GetPageGroups(_faPage.Id,
                paginationToken,
                cancellationToken);
        }

        protected override string GetEmptyMessageTitle()
        {
            if (!_isAdmin)
                return Strings.RenvaRexPage_DonotOwnAnyGroupUserTitle;

            return Strings.RenvaRexPage_DonotOwnAnyGroupTitle;
        }

        protected override string GetEmptyMessage()
        {
            if (!_isAdmin)
                return Strings.RenvaRexPage_DonotOwnAnyGroupUserMessage;

            return Strings.RenvaRexPage_DonotOwnAnyGroupMessage;
        }

        protected override string GetEmptyMessageActionTitle()
        {
            // Non-admins get an empty action title, the only branch that supplies no create-group
            // action text.
            if (!_isAdmin)
                return string.Empty;

            return Strings.RenvaRexPage_CreateGroup;
        }

        protected override async Task MessageAction()
        {
            // The current page is passed along so that the group created in the next screen
            // belongs to this page.
            await NavigationService.Navigate<GroupCreationBasicViewModel, GroupCreationBasicViewModel.Parameters>(
                new GroupCreationBasicViewModel.Parameters
                {
                    Page = _faPage
                });
        }
    }
}
