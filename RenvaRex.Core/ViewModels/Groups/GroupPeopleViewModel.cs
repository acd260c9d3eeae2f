/*
 * Shows a group's people as tabbed pages, or an inline message when the viewer may not see members
 * or loading fails. Prepare stores the group id, an optional preloaded group and the landing tab
 * as a page index. Initialize then fetches the group if only the id was given and asks the
 * business rules service whether the viewer has access, can manage members and should see
 * requests. It then either fills the message properties or builds the Members, Admins, optional
 * Requests and optional Blocked pages. Any exception in Initialize becomes a Retry message whose
 * command reruns Initialize through RefreshAsync.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Groups;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Groups.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Groups
{
    public class GroupPeopleViewModel :
        BaseViewModel,
        IMvxViewModel<GroupPeopleViewModel.Parameters>,
        IPageViewModel
    {
        private bool _disallowAccess;
        private string _messageTitle;
        private string _message;
        private string _messageActionTitle;
        private ActionStatus _messageActionStatus;
        private IMvxCommand _messageActionCommand;
        private int _pageIndex;
        private bool _canManageMembers;
        private CancellationTokenSource _cancellationTokenSource;
        private bool _showMessage;
        private BootInlineMode _messageMode;

        /// <summary>
        /// Default image for the message view. Nothing in this class replaces it, so both the
        /// access-denied and the error messages use it.
        /// </summary>
        private string _messageImage = "groups_gray_icon";

        private IReadOnlyList<Page> _pages;
        public IReadOnlyList<Page> Pages
        {
            get { return _pages; }
            set => SetProperty(ref _pages, value);
        }

        private string _groupId;
        private readonly IGroupActionsHelper _groupActionsHelper;
        private readonly IGroupBusinessRulesService _groupBusinessRulesService;
        private readonly IGroupsService _groupsService;

        public int PageIndex
        {
            get { return _pageIndex; }
            protected set { SetProperty(ref _pageIndex, value); }
        }

        public bool CanManageMembers
        {
            get { return _canManageMembers; }
            set { SetProperty(ref _canManageMembers, value); }
        }

        public string SearchTerm { get; set; }

        public IReadonlyGroup Group { get; protected set; }

        /// <summary>
        /// Computed from DisallowAccess with no backing field, so the DisallowAccess setter raises
        /// its change notification.
        /// </summary>
        public bool AllowAccess { get => !DisallowAccess; }
        public bool DisallowAccess
        {
            get { return _disallowAccess; }
            set
            {
                SetProperty(ref _disallowAccess, value);
                RaisePropertyChanged(() => AllowAccess);
            }
        }

        /// <summary>
        /// This tells us what is presented in the message action spinner.
        /// </summary>
        public ActionStatus MessageActionStatus
        {
            get { return _messageActionStatus; }
            set { SetProperty(ref _messageActionStatus, value); }
        }

        /// <summary>
        /// This tells us which image will show in the message view
        /// </summary>
        public string MessageImage
        {
            get { return _messageImage; }
            set { SetProperty(ref _messageImage, value); }
        }

        public string MessageTitle
        {
            get { return _messageTitle; }
            set { SetProperty(ref _messageTitle, value); }
        }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        public string MessageActionTitle
        {
            get { return _messageActionTitle; }
            set { SetProperty(ref _messageActionTitle, value); }
        }

        public bool ShowMessage
        {
            get { return _showMessage; }
            set { SetProperty(ref _showMessage, value); }
        }

        public BootInlineMode MessageMode
        {
            get { return _messageMode; }
            set { SetProperty(ref _messageMode, value); }
        }

        public IMvxAsyncCommand InviteCommand { get; }

        public IMvxCommand MessageActionCommand
        {
            get { return _messageActionCommand; }
            set { SetProperty(ref _messageActionCommand, value); }
        }

        #region Constructor

        public GroupPeopleViewModel(
                ICoreServices coreServices,
                IGroupsService groupsService,
                IGroupBusinessRulesService groupBusinessRulesService,
                IGroupActionsHelper groupActionsHelper) : base(coreServices)
        {
            _groupBusinessRulesService = groupBusinessRulesService;
            _groupActionsHelper = groupActionsHelper;
            _groupsService = groupsService;

            // Invite is wrapped once here. The message action command, by contrast, is replaced
            // each time a message is shown.
            InviteCommand = new FAMvxAsyncCommand(Invite);

            ViewName = ViewNameForScreenTracking = Strings.GroupMembers_Title;
        }

        #endregion

        #region Public Classes

        public class Parameters
        {
            public String GroupId { get; set; }
            public IReadonlyGroup Group { get; set; }

            public PageTypes LandingPage { get; set; }
        }

        public enum PageTypes
        {
            Members,
            Admins,
            Requests,
            Blocked
        }

        #endregion

        #region Public Methods

        public void Prepare(Parameters parameter)
        {
            _groupId = parameter.GroupId;
            Group = parameter.Group;

            // The enum values are used as tab positions, adjusted in Initialize when the Requests
            // tab is absent, so the enum order must match the order pages are added in Initialize.
            PageIndex = (int)parameter.LandingPage;
        }

        #endregion

        #region Lifecycle Methods

        public override async Task Initialize()
        {
            try
            {
                // The group is fetched only when none was passed in and an id exists. If neither
                // was supplied, Group stays null, the next line throws, and the catch shows the
                // general error message.
                if (Group == null && !String.IsNullOrEmpty(_groupId))
                {
                    Group = await GetGroup();
                }

                // Setting DisallowAccess also notifies AllowAccess. All three rule checks read the
                // same Membership and Visibility values from the group.
                DisallowAccess = !_groupBusinessRulesService.CanAccessMembers(Group.Membership, Group.Visibility);
                CanManageMembers = _groupBusinessRulesService.CanManageMembers(Group.Membership);
                var showRequests = _groupBusinessRulesService.ShowRequests(Group.Membership, Group.Visibility,
                    Group.JoinPolicy);


                // On denied access the method returns early. Pages keep any earlier value and
                // base.Initialize is not called.
                if (DisallowAccess)
                {
                    ShowMessage = true;
                    MessageMode = BootInlineMode.Message;
                    MessageTitle = Strings.Groups_MembersOnly;
                    Message = _groupBusinessRulesService.GetMembersAccessDeniedMessageText(Group.Membership,
                        Group.Visibility);
                    // An empty title is used when the rules say no main action should appear on
                    // the message view.
                    MessageActionTitle =
                        _groupBusinessRulesService.CanShowMainActionTitleOnMessageView(
                            Group.Membership, Group.Visibility, Group.JoinPolicy)
                            ? _groupBusinessRulesService.GetMainActionTitle(
                                Group.Membership,
                                Group.Visibility,
                                Group.JoinPolicy)
                            : "";

                    // The action runs the group's main membership action and then closes this
                    // view.
                    MessageActionCommand = new FAMvxAsyncCommand(MessageAction);

                    return;
                }

                // Clears any message left by an earlier run, for example an error shown before a
                // Retry succeeded.
                ShowMessage = false;

                var activeParameters = new GroupMembersViewModel.Parameters
                {
                    Group = Group,
                    Status = MemberListStatus.Active
                };

                var adminParameters = new GroupMembersViewModel.Parameters
                {
                    Group = Group,
                    Status = MemberListStatus.Admin
                };

                // Pages are added in enum order (Members 0, Admins 1, Requests 2, Blocked 3), so a
                // landing index maps to a tab position as long as no earlier tab is skipped.
                var p = new MvxObservableCollection<Page>();

                p.Add(new Page<GroupMembersViewModel, GroupMembersViewModel.Parameters>(
                    "Members", null, AliveToken, activeParameters));

                p.Add(new Page<GroupMembersViewModel, GroupMembersViewModel.Parameters>(
                    "Admins", null, AliveToken, adminParameters));

                // The Requests tab exists only when the rules allow it for this membership,
                // visibility and join policy.
                if (showRequests)
                {
                    var requestsParameters = new GroupDetailsRequestsViewModel.Parameters
                    {
                        Group = Group,
                    };
                    p.Add(new Page<GroupDetailsRequestsViewModel, GroupDetailsRequestsViewModel.Parameters>("Requests",
                        null, AliveToken, requestsParameters));
                }

                // The Blocked tab is added only for viewers who can manage members.
                if (CanManageMembers)
                {
                    var blockedParameters = new GroupBlockedViewModel.Parameters
                    {
                        Group = Group
                    };

                    p.Add(new Page<GroupBlockedViewModel, GroupBlockedViewModel.Parameters>("Blocked", null,
                        AliveToken, blockedParameters));
                }

                // Without the Requests tab, Blocked moves up one slot. For example, landing on
                // Blocked (3) with pages Members, Admins, Blocked makes the index 2, which is
                // Blocked's real position.
                if (!showRequests && PageIndex == (int)PageTypes.Blocked)
                {
                    PageIndex = (int)PageTypes.Requests;
                }

                // The list is assigned only once it is complete, replacing any list from a
                // previous Initialize.
                Pages = p;

                // The base initialization runs only on this success path, not after denied access
                // or an exception.
                await base.Initialize();
            }

            catch (Exception e)
            {
                // Failures from the fetch or the rule checks are logged and then shown inline
                // instead of being rethrown to the caller.
                Log.Exception(e);
                ShowInlineError(e);
            }
        }

        private async Task<IReadonlyGroup> GetGroup()
        {
            // Checking connectivity first makes an offline fetch raise
            // NoNetworkConnectionException. ShowInlineError maps that to the NoInternet mode
            // rather than the general error.
            if (!Networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
            }

            return await _groupsService.GetGroupAsync(_groupId, AliveToken);
        }

        public async Task MessageAction()
        {
            // The token is linked to AliveToken, so cancelling the view's lifetime also cancels
            // the membership action. Each call replaces the stored source.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            await _groupActionsHelper.ExecuteMainActionToChangeMembershipAsync(Group, _cancellationTokenSource.Token);
            // The view closes only after the action completes. If the action throws, the close is
            // skipped.
            await NavigationService.Close(this);
        }

        private async Task Invite()
        {
            await ExecuteProtected(async () =>
            {
                // The invite origin is recorded here, which is why the parameters below mark it as
                // already set.
                MarketingTracker.StartTrackingInvite("Group");
                var parameters = new FindAnglersViewModel.Parameters
                {
                    Group = Group,
                    MarketingInviteOriginAlreadySet = true
                };

                await NavigationService.Navigate<FindAnglersViewModel, FindAnglersViewModel.Parameters>(parameters);
            });
        }

        protected override async Task RefreshAsync()
        {
            // A refresh reruns the whole Initialize. Because Group is already set after a
            // successful first load, it only re-evaluates the rules and rebuilds the pages rather
            // than refetching.
            await Initialize();
        }

        #endregion

        #region Private Methods

        protected void ShowInlineError(Exception ex)
        {
            ShowMessage = true;
            MessageTitle = "Oops!";
            MessageActionTitle = "Retry";
            // Retry reruns RefreshAsync, which calls Initialize again and clears this message on
            // success.
            MessageActionCommand = new FAMvxAsyncCommand(RefreshAsync);

            // A no-network failure gets its own mode and text. Every other exception falls through
            // to the general server error.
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

        #endregion        
    }
}
