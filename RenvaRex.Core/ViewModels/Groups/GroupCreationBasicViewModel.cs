/*
 * Runs the first step of creating a group: the user edits a new Group held in memory, and the
 * selection screens for join policy, feed privacy and post types get that same instance. The
 * constructor gives the group a client-made id and the owner's defaults, and Prepare can tie it to
 * a page. CreateCommand is enabled only once the business rules accept the name and the
 * description. Creating checks that the account is verified, sends the group through the retry
 * wrapper, and publishes a Created GroupMessage. It then closes this screen and opens the angler
 * search for the new group.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using static RenvaRex.Core.Models.Common.Privacy;

namespace RenvaRex.Core.ViewModels.Groups
{
    /// <summary>
    /// First step of creating a group, optionally on behalf of a page: name, description and
    /// privacy, with the join policy, feed privacy and post types picked on their own screens.
    /// Creating sends the group, announces it and moves on to inviting anglers to it.
    /// </summary>
    public class GroupCreationBasicViewModel : BaseViewModel, IMvxViewModel<GroupCreationBasicViewModel.Parameters>
    {
        private readonly IGroupsService _groupsService;
        private readonly IGroupBusinessRulesService _groupBusinessRules;
        private readonly IRetryableService _retryable;
        /// <summary>
        /// The one group under edit, created in the constructor and never replaced, so every screen
        /// given it writes into the object that CreateAsync sends.
        /// </summary>
        private readonly Group _group;

        public string GroupName
        {
            get => _group.Name;
            set
            {
                // Each change also re-raises the required-field label and CreateCommand's
                // can-execute, because both are computed from the name.
                _group.Name = value;
                RaisePropertyChanged(nameof(GroupName));
                RaisePropertyChanged(nameof(NameRequiredLabel));
                CreateCommand.RaiseCanExecuteChanged();
            }
        }

        public string Description
        {
            get => _group.RichDescription?.Text;
            set
            {
                // The plain string goes into RichDescription and is read back through its Text, so
                // a null RichDescription reads as a null Description.
                _group.RichDescription = value;
                RaisePropertyChanged(nameof(Description));
                RaisePropertyChanged(nameof(DescriptionRequiredLabel));
                CreateCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsPrivate
        {
            get => _group.Visibility == GroupPrivacy.Private;
            set
            {
                // Only Private and Public can be set here, and the getter reports true only for
                // Private.
                _group.Visibility = value ? GroupPrivacy.Private : GroupPrivacy.Public;
                RaisePropertyChanged(nameof(IsPrivate));
            }
        }

        /// <summary>
        /// Null unless Prepare was given a page.
        /// </summary>
        public string PageName => _group.Page?.Name;
        public string NameRequiredLabel => _groupBusinessRules.GetNameRequiredLabel(_group.Name);
        public string DescriptionRequiredLabel => _groupBusinessRules.GetDescriptionRequiredLabel(Description);

        public IMvxAsyncCommand CreateCommand { get; }
        public IMvxAsyncCommand ChangeJoinPolicyCommand { get; }
        public IMvxAsyncCommand ChangeFeedPrivacyCommand { get; }
        public IMvxAsyncCommand ChangePostTypesCommand { get; }

        public GroupCreationBasicViewModel(
            ICoreServices coreServices,
            IGroupsService groupsService,
            IGroupBusinessRulesService groupBusinessRules,
            IRetryableService retryable)
            : base(coreServices)
        {
            _groupsService = groupsService;
            _groupBusinessRules = groupBusinessRules;
            _retryable = retryable;

            // The id is chosen here and sent with the group, so the new group can be opened and
            // invited to right after it is created.
            _group = new Group
            {
                Id = Guid.NewGuid().ToString(),
                Visibility = GroupPrivacy.Public,
                FeedPrivacy = PrivacyType.Public,
                Membership = MembershipState.Owner,
                MembersCount = 1,
            };

            // CanCreate is checked again only when the name or description setters raise
            // CanExecuteChanged, so new inputs to it must raise that too.
            CreateCommand = new FAMvxAsyncCommand(CreateAsync, CanCreate);
            // Each selection screen gets this view model's own _group instance, not a copy, so
            // whatever it changes is part of what CreateAsync sends.
            ChangeJoinPolicyCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<GroupJoinPolicySelectionViewModel, GroupJoinPolicySelectionViewModel.Parameters>(
                new GroupJoinPolicySelectionViewModel.Parameters { Group = _group }));
            ChangeFeedPrivacyCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<GroupFeedPrivacySelectionViewModel, GroupFeedPrivacySelectionViewModel.Parameters>(
                new GroupFeedPrivacySelectionViewModel.Parameters { Group = _group }));
            ChangePostTypesCommand = new FAMvxAsyncCommand(() => NavigationService.Navigate<GroupAllowedPostTypesViewModel, GroupAllowedPostTypesViewModel.Parameters>(
                new GroupAllowedPostTypesViewModel.Parameters { Group = _group }));

            // ViewName is the title shown on screen, while ViewNameForScreenTracking is the name
            // reported for screen tracking.
            ViewName = "Create Group";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Group Create";
        }

        public void Prepare(Parameters parameter)
        {
            // A null parameter or a parameter without a page clears Page, and the group is created
            // for the user.
            _group.Page = parameter?.Page;
        }

        /// <summary>
        /// The name is checked for enough characters and the description for enough words, and both
        /// checks must pass.
        /// </summary>
        private bool CanCreate()
            => _groupBusinessRules.NameContainsEnoughChars(_group.Name)
               && _groupBusinessRules.DescriptionContainsEnoughWords(Description);

        private Task CreateAsync()
            => ExecuteProtected(async () =>
            {
                // Unverified accounts are sent to verification and create nothing.
                if (!Preferences.IsAccountVerified)
                {
                    await CoreServices.UnverifiedUserService.HandleUnverifiedUser();
                    return;
                }

                // The callback returns true only to give the retry wrapper a result; the value is
                // not read.
                await _retryable.ExecuteApiAsync(async () =>
                {
                    await _groupsService.CreateGroupAsync(_group, AliveToken);
                    return true;
                });

                // Sent only after the create call has returned, so a failed or thrown create
                // announces nothing.
                Messenger.Publish(new GroupMessage(this, _group, GroupMessageAction.Created));

                // This screen is closed before the angler search opens, so going back from the
                // search does not return to the creation form.
                await NavigationService.Close(this);
                await NavigationService.Navigate<FindAnglersViewModel, FindAnglersViewModel.Parameters>(new FindAnglersViewModel.Parameters
                {
                    Group = _group,
                    IsGroupNew = true
                });
            });

        /// <summary>
        /// Page is set when the group is created for a business page.
        /// </summary>
        public class Parameters
        {
            public IReadonlyFAPage Page { get; set; }
        }
    }
}
