/*
 * Mode, Group and FAPage keep their defaults until a subclass calls SetMode with its parameters,
 * and subclasses override GetDeviceContactList to supply the contacts behind invite-to-app rows.
 * The four row commands work on the list's FAListDataItem rows. Follow goes through FollowHelper,
 * while group invites, page admin and app invites go through RunRowAction, which sets the row's
 * Action flags around a retried request. Tapping a row builds a minimal profile from the row and
 * opens AnglerProfileViewModel, which then loads the full profile by Id.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Anglers
{
    /// <summary>
    /// Base of the find-anglers lists. The mode comes from the parameters: a group means inviting
    /// to it, a page means making admins of it, neither means plain following. Rows offer follow,
    /// invite to group, make page admin and invite to the app, and tapping a row opens the
    /// angler's profile.
    /// </summary>
    public abstract class AnglerListViewModel : FAListViewModel
    {
        protected const string MESSAGE_ICON = "anglers_gray_icon";

        protected readonly IAnglersService _anglersService;
        protected readonly IFAPagesService _fAPagesService;
        protected readonly IRetryableService _retryable;
        /// <summary>
        /// Set only by the constructor that takes an IRetryableRestService; the other constructor
        /// leaves it null.
        /// </summary>
        protected readonly IRetryableRestService _retryableRest;
        protected ISharingMenu _sharingMenu;
        protected IShareMessageFactory _shareMessageFactory;
        protected IPopupInviteFriends _popupInviteFriends;

        public FindAnglersMode Mode { get; private set; } = FindAnglersMode.Standard;
        public IReadonlyGroup Group { get; private set; }
        public IReadonlyFAPage FAPage { get; private set; }
        public string GroupId => Group?.Id;

        public IMvxAsyncCommand<FAListDataItem> FollowCommand { get; }
        public IMvxAsyncCommand<FAListDataItem> InviteToGroupCommand { get; }
        public IMvxAsyncCommand<FAListDataItem> MakePageAdminCommand { get; }
        public IMvxAsyncCommand<FAListDataItem> InviteToAppCommand { get; }

        /// <summary>
        /// The helper and the impression tracker for the base list are resolved from the MvvmCross
        /// container rather than injected.
        /// </summary>
        protected AnglerListViewModel(
            ICoreServices coreServices,
            IAnglersService anglersService,
            IFAPagesService fAPagesService,
            ISharingMenu sharingMenu,
            IShareMessageFactory shareMessageFactory,
            IPopupInviteFriends popupInviteFriends,
            IRetryableService retryable)
            : base(coreServices, Mvx.IoCProvider.Resolve<IMvxHelper>(), Mvx.IoCProvider.Resolve<IImpressionTrackerViewModelComponent>())
        {
            _anglersService = anglersService;
            _fAPagesService = fAPagesService;
            _sharingMenu = sharingMenu;
            _shareMessageFactory = shareMessageFactory;
            _popupInviteFriends = popupInviteFriends;
            _retryable = retryable;

            FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(Follow);
            InviteToGroupCommand = new FAMvxAsyncCommand<FAListDataItem>(InviteToGroup);
            MakePageAdminCommand = new FAMvxAsyncCommand<FAListDataItem>(MakePageAdmin);
            InviteToAppCommand = new FAMvxAsyncCommand<FAListDataItem>(InviteToApp);
        }

        protected AnglerListViewModel(
            ICoreServices coreServices,
            IAnglersService anglersService,
            IFAPagesService fAPagesService,
            ISharingMenu sharingMenu,
            IShareMessageFactory shareMessageFactory,
            IPopupInviteFriends popupInviteFriends,
            IRetryableRestService retryableRest,
            IRetryableService retryable)
            : this(coreServices, anglersService, fAPagesService, sharingMenu, shareMessageFactory, popupInviteFriends, retryable)
        {
            _retryableRest = retryableRest;
        }

        protected void SetMode(IAnglerListParameters parameters)
        {
            Group = parameters?.Group;
            FAPage = parameters?.FAPage;
            // Group wins when both are given, so a group and a page together still mean
            // InviteToGroup; null parameters give Standard.
            Mode = Group != null
                ? FindAnglersMode.InviteToGroup
                : FAPage != null ? FindAnglersMode.MakePageAdmin : FindAnglersMode.Standard;
        }

        /// <summary>
        /// The device contacts the invite-to-app rows were built from.
        /// </summary>
        protected virtual IEnumerable<DeviceContact> GetDeviceContactList() => Enumerable.Empty<DeviceContact>();

        /// <summary>
        /// Opens the invite share menu; source names where the invite started, for tracking.
        /// </summary>
        protected void AddFriends(string source)
        {
            ExecuteProtected(() =>
            {
                MarketingTracker.StartTrackingInvite(source);
                // Invite tracking starts before the menu opens; OnInviteOptionSelected is passed
                // as the callback for the chosen share option.
                _sharingMenu.Show(this, _shareMessageFactory.GetAddFriendsMessage(), SharingMenuMode.Invite, OnInviteOptionSelected);
            });
        }

        protected virtual void OnInviteOptionSelected(MenuItem menuItem)
        {
            // Virtual, so subclasses can replace this reaction to a chosen invite option.
            _popupInviteFriends.ProcessUserInvitedFriend();
        }

        /// <summary>
        /// Row taps route through ShowDetail, so a subclass override of ShowDetail applies here
        /// too.
        /// </summary>
        protected Task ItemSelected(FAListDataItem item) => ShowDetail(item);

        /// <summary>
        /// Device contacts are not anglers yet, so their rows open nothing.
        /// </summary>
        protected override async Task ShowDetail(FAListDataItem item)
        {
            // Rows without an id, or whose id belongs to a device contact, are ignored; the
            // default contact list is empty, so in this class only missing ids stop the tap.
            if (string.IsNullOrEmpty(item?.Id) || GetDeviceContactList()?.Any(c => c.Id == item.Id) == true)
            {
                return;
            }

            // Only the id, name and image are known from the row; the profile screen shows these
            // until its own fetch by Id returns.
            await NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(new AnglerProfileViewModel.Parameters
            {
                AnglerProfile = new AnglerDetailModel
                {
                    Id = item.Id,
                    FullName = item.Title,
                    ProfileImage = item.PrimaryImage?.Image
                }
            });
        }

        private Task Follow(FAListDataItem item)
            => ExecuteProtected(async () =>
            {
                // The row's executed flag is passed as the current follow state for the toggle.
                await FollowHelper.ToggleFollowAsync(item, EntityType.User, item.Action.IsActionExecuted);
            });

        private Task InviteToGroup(FAListDataItem item)
            => RunRowAction(item, () => _anglersService.InviteToGroup(item.Id, Group.Id, _cancellationTokenSource.Token));

        private Task MakePageAdmin(FAListDataItem item)
            => RunRowAction(item, async () =>
            {
                // The awaited call's result, if any, is not used; reaching the next line counts as
                // success.
                await _fAPagesService.MakeAdmin(FAPage.Id, item.Id, _cancellationTokenSource.Token);
                return true;
            });

        private Task InviteToApp(FAListDataItem item)
            => RunRowAction(item, () =>
            {
                var contact = GetDeviceContactList()?.FirstOrDefault(c => c.Id == item.Id);
                // Recipients are the contact's email addresses followed by its normalized phone
                // numbers; an id with no matching contact gives an empty list.
                var emailsAndPhones = contact == null
                    ? Enumerable.Empty<string>()
                    : contact.Emails.Concat(contact.Phones.Select(p => p.Normalized));
                var message = _shareMessageFactory.GetAddFriendsMessage().Message;

                // In group mode the invite is sent in the group's context with its id; otherwise
                // it goes with InviteContext.None and a null id.
                return _anglersService.SendInvitations(
                    message,
                    Group != null ? InviteContext.Group : InviteContext.None,
                    Group?.Id,
                    emailsAndPhones,
                    _cancellationTokenSource.Token);
            });

        /// <summary>
        /// The row's action shows as done while the request runs; a failure restores it so the
        /// user can try again.
        /// </summary>
        private async Task RunRowAction(FAListDataItem item, Func<Task<bool>> request)
        {
            // Rows without an action, or already executed, are skipped, so a repeated tap cannot
            // send the request twice.
            if (item?.Action == null || item.Action.IsActionExecuted)
            {
                return;
            }

            try
            {
                // Trace: a tap sets enabled to false and executed to true; a false result from the
                // retried request sets executed back to false; an exception does the same after
                // logging; finally re-enables the row either way.
                item.Action.IsActionEnabled = false;
                item.Action.IsActionExecuted = true;
                var done = await _retryable.ExecuteApiAsync(request);
                item.Action.IsActionExecuted = done;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                item.Action.IsActionExecuted = false;
            }
            finally
            {
                item.Action.IsActionEnabled = true;
            }
        }

        /// <summary>
        /// Lets different parameter classes feed SetMode, as long as they expose a group and a
        /// page.
        /// </summary>
        public interface IAnglerListParameters
        {
            IReadonlyGroup Group { get; }
            IReadonlyFAPage FAPage { get; }
        }

        public class Parameters : IAnglerListParameters
        {
            public IReadonlyGroup Group { get; set; }
            public IReadonlyFAPage FAPage { get; set; }
        }
    }
}
