/*
 * Edits an existing group: it gets the group from navigation parameters, fetching it by id when
 * only an id is given, binds its fields to the screen, and saves it through the groups service
 * when Done runs. The same Group object goes to the visibility, join policy, feed privacy, post
 * type, sharing, tag and rules pages, which change it in place, so ViewAppeared re-raises the
 * dependent properties on return. Prepare or bundle restore must set _parameters before Initialize
 * assigns the group. The caller gets a Result with status Edited or Deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using RenvaRex.Core.Services;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Groups
{
    public class GroupEditViewModel : BaseViewModelPicker<GroupEditViewModel.Parameters, GroupEditViewModel.Result>, IGroupEditViewModel
    {
        /// <summary>
        /// Key under which the navigation parameters are serialized into the saved-state bundle and
        /// recognised again on restore.
        /// </summary>
        const string BundleKey = "GroupEditViewModelBundleKey";
        private readonly IGroupsService _groupsService;
        private readonly IGroupEditHelper _groupEditHelper;
        private readonly IRetryableActionService _retryableAction;
        private readonly IRetryableService _retryableRest;
        private readonly IGroupBusinessRulesService _groupBusinessRules;

        /// <summary>
        /// Holding the token keeps the GroupMessage subscription active, since MvvmCross drops a
        /// subscription once its token is disposed or collected.
        /// </summary>
        private readonly MvxSubscriptionToken _groupChanged;

        /// <summary>
        /// Taken from Parameters.Id when present, otherwise from the group's own Id; used to fetch
        /// the group and to filter GroupMessage.
        /// </summary>
        private string _groupId;
        private Group _group;
        private Parameters _parameters;


        public Group Group
        {
            get => _group;
            // Only Initialize assigns this, after fetching by id, so every group-derived property
            // is notified at once for the screen to pick up the fetched group.
            private set
            {
                _group = value;
                RaisePropertyChanged(() => CoverImage);
                RaisePropertyChanged(() => GroupName);
                RaisePropertyChanged(() => RichDescription);
                RaisePropertyChanged(() => FeedPrivacyString);
                RaisePropertyChanged(() => JoinPolicyString);
                RaisePropertyChanged(() => VisibilityString);
                RaisePropertyChanged(() => Worldwide);
                RaisePropertyChanged(() => Location);
                RaisePropertyChanged(() => LocationRadius);
                RaisePropertyChanged(() => LocationRadiusString);
                RaisePropertyChanged(() => HideGroupRegion);
                RaisePropertyChanged(() => DoneCommand);
            }
        }

        /// <summary>
        /// These pass-through properties read and write the group directly, so they need _group to
        /// be set; name and description changes also refresh their required-field labels and the
        /// Done command's bindings.
        /// </summary>
        public Media CoverImage
        {
            get => _group.Photo;
            set
            {
                _group.Photo = value;
                RaisePropertyChanged(() => CoverImage);
            }
        }

        public string GroupName
        {
            get => _group.Name;
            set
            {
                _group.Name = value;
                RaisePropertyChanged(() => GroupName);
                RaisePropertyChanged(() => NameRequiredLabel);
                RaisePropertyChanged(() => DoneCommand);
            }
        }

        public RichText RichDescription
        {
            get => _group.RichDescription;
            set
            {
                _group.RichDescription = value;
                RaisePropertyChanged(() => RichDescription);
                RaisePropertyChanged(() => DescriptionRequiredLabel);
                RaisePropertyChanged(() => DoneCommand);
            }
        }

        public string VisibilityString => _group.Visibility.ToString();

        public string FeedPrivacyString => "Feed Privacy";
        public string JoinPolicyString => "Membership Policy";

        /// <summary>
        /// Tells "no region because worldwide was chosen" apart from "no region because worldwide
        /// was switched off and no point has been picked yet"; it starts true.
        /// </summary>
        public bool LocationSet { get; private set; } = true;

        public bool Worldwide
        {
            get => _group.Region == null && LocationSet;
            set
            {
                // Turning worldwide off creates no region: with Region still null and LocationSet
                // false, Worldwide reads false and Location reads null, so
                // HideGroupRegionRequiredLabel is false and the required-region label shows until
                // a location is chosen.
                if (value)
                {
                    _group.Region = null;
                    LocationSet = true;
                }
                else
                {
                    LocationSet = false;
                }

                RaisePropertyChanged(() => Worldwide);
                RaisePropertyChanged(() => HideGroupRegionRequiredLabel);
                RaisePropertyChanged(() => HideGroupRegion);
                RaisePropertyChanged(() => Location);
                RaisePropertyChanged(() => LocationRadius);
                RaisePropertyChanged(() => LocationRadiusString);
                RaisePropertyChanged(() => DoneCommand);
            }
        }

        public Point Location
        {
            get => _group.Region?.ToPoint();
            set
            {
                // Any assignment marks the location as set. A point creates or updates the
                // region's latitude and longitude and needs both values present; null removes the
                // region, which with LocationSet true makes Worldwide read true again.
                LocationSet = true;
                if(_group.Region == null && value != null)
                {
                    _group.Region = new EntityRegion();
                    _group.Region.Latitude = value.Latitude.Value;
                    _group.Region.Longitude = value.Longitude.Value;
                } else if (value == null)
                {
                    _group.Region = null;
                } else
                {
                    _group.Region.Latitude = value.Latitude.Value;
                    _group.Region.Longitude = value.Longitude.Value;
                }

                RaisePropertyChanged(() => Location);
                RaisePropertyChanged(() => HideGroupRegionRequiredLabel);
                RaisePropertyChanged(() => DoneCommand);
            }
        }
        public float LocationRadius
        {
            // Reports 0 when there is no region.
            get => _group.Region?.Radius ?? 0;
            set
            {
                // Setting a radius while worldwide creates an empty region, so Worldwide then
                // reads false.
                if(_group.Region == null)
                {
                    _group.Region = new EntityRegion();
                }

                // The float is truncated toward zero, e.g. 12.9 is stored as 12.
                _group.Region.Radius = (int)value;

                RaisePropertyChanged(() => LocationRadius);
                RaisePropertyChanged(() => LocationRadiusString);
            }
        }
        /// <summary>
        /// The radius text, required labels and default location are computed by the helper rather
        /// than here.
        /// </summary>
        public string LocationRadiusString => _groupEditHelper.LocationRadiusString;

        public string NameRequiredLabel => _groupEditHelper.NameRequiredLabel;
        public string DescriptionRequiredLabel => _groupEditHelper.DescriptionRequiredLabel;
        public Point DefaultLocation => _groupEditHelper.DefaultLocation;

        /// <summary>
        /// The region requirement is met by worldwide or by a picked point; worldwide off with no
        /// point gives false, which shows the label.
        /// </summary>
        public bool HideGroupRegionRequiredLabel => Worldwide || Location != null;
        public bool HideGroupRegion => Worldwide;
        /// <summary>
        /// Delete, join policy and feed privacy visibility come from the business rules applied to
        /// the group's membership or visibility; ViewAppeared refreshes the latter two after a
        /// child page may have changed Visibility.
        /// </summary>
        public bool HideDelete => !_groupBusinessRules.CanDelete(_group.Membership);
        public bool HideJoinPolicy => !_groupBusinessRules.CanChangeJoinPolicy(_group.Visibility);
        public bool HideFeedPrivacy => !_groupBusinessRules.CanChangeFeedPrivacy(_group.Visibility);

        public IMvxAsyncCommand ChangeImageCommand { get; }

        public IMvxAsyncCommand ChangeVisibilityCommand { get; }

        public IMvxAsyncCommand ChangeFeedPrivacyCommand { get; }

        public IMvxAsyncCommand ChangePostTypesCommand { get; }

        public IMvxAsyncCommand ChangePostSharingCommand { get; }

        public IMvxAsyncCommand ChangeJoinPolicyCommand { get; }

        public IMvxAsyncCommand ChangeTagsCommand { get; }

        public IMvxAsyncCommand ChangeRulesCommand { get; }

        public IMvxAsyncCommand ChangeLocationCommand { get; }

        public IMvxAsyncCommand NavigateMembersCommand { get; }
        public IMvxAsyncCommand DoneCommand { get; }
        public IMvxAsyncCommand DeleteCommand { get; }

        public ISuggestionsViewModelComponent SuggestionsViewModelComponent { get; }

        public GroupEditViewModel(ICoreServices coreServices,
                                  IGroupsService groupsService,
                                  IGroupBusinessRulesService groupBusinessRules,
                                  IRetryableActionService retryableAction,
                                  IRetryableService retryableRest,
                                  IGroupEditHelper groupEditHelper,
                                  ISuggestionsViewModelComponent suggestionsViewModelComponent)
           : base(coreServices)
        {
            ViewName = Strings.Groups_EditTitle;

            _groupsService = groupsService;
            _groupBusinessRules = groupBusinessRules;
            _groupEditHelper = groupEditHelper;
            _retryableAction = retryableAction;
            _retryableRest = retryableRest;
            SuggestionsViewModelComponent = suggestionsViewModelComponent;

            // Image and location picking go straight to the helper; Done is enabled by the
            // helper's CanExecuteDone, and Delete by the same rule that hides its button.
            ChangeImageCommand = new MvxAsyncCommand(_groupEditHelper.PickImageAsync);
            ChangeVisibilityCommand = new MvxAsyncCommand(ChangeVisibilityAsync);
            ChangeFeedPrivacyCommand = new MvxAsyncCommand(ChangeFeedPrivacyAsync);
            ChangePostTypesCommand = new MvxAsyncCommand(ChangePostTypesAsync);
            ChangePostSharingCommand = new MvxAsyncCommand(ChangePostSharingAsync);
            ChangeJoinPolicyCommand = new MvxAsyncCommand(ChangeJoinPolicyAsync);
            ChangeTagsCommand = new MvxAsyncCommand(ChangeTagsAsync);
            ChangeRulesCommand = new MvxAsyncCommand(ChangeRulesAsync);
            ChangeLocationCommand = new MvxAsyncCommand(_groupEditHelper.SetNewLocationAsync);
            NavigateMembersCommand = new MvxAsyncCommand(NavigateMembersAsync);
            DoneCommand = new MvxAsyncCommand(DoneAsync, _groupEditHelper.CanExecuteDone);
            DeleteCommand = new MvxAsyncCommand(DeleteAsync, () => !HideDelete);
            BundleKeys = new List<string>() { BundleKey };
            // Group changes published elsewhere arrive on the main thread; only the members count
            // is taken from them.
            _groupChanged = Messenger.SubscribeOnMainThread<GroupMessage>(OnGroupChanged);
        }

        public override void Prepare(Parameters parameter)
        {
            base.Prepare(parameter);
            // Only stores the parameters; the group is assigned in Initialize, so parameters
            // restored from a bundle follow the same path.
            _parameters = parameter;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The whole Parameters object is serialized, including in-place edits to its Group; if
            // the group was fetched by id, Parameters.Group stays null and a restored page fetches
            // it again.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            // Bundles may carry other keys; only this view model's key replaces _parameters.
            if (bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        void AssignFromParameters(Parameters parameter)
        {
            _group = parameter.Group;
            // An explicit Id wins over the group's own Id.
            _groupId = parameter.Id ?? _group?.Id;
        }

        private void OnGroupChanged(GroupMessage message)
        {
            // Messages sent by this view model, and messages about other groups, are ignored; from
            // a matching group only MembersCount is copied, so unsaved local edits are kept.
            if (message.Sender == this || message.Group.Id != _groupId)
                return;

            _group.MembersCount = message.Group.MembersCount;
        }

        public override Task Initialize()
        {
            return ExecuteProtected(async () =>
            {
                AssignFromParameters(_parameters);

                // The service is called only when no group object was passed but an id was; a
                // passed group is edited as is, without refetching.
                if (_group == null && _groupId != null)
                {
                    Group = await _groupsService.GetGroupAsync(_groupId, AliveToken);
                }

                // The helper gets this view model after the group is available.
                await _groupEditHelper.InitializeAsync(this);

                // Suggestions are seeded around the helper's default location, or with a null
                // coordinate when there is none.
                await SuggestionsViewModelComponent.Initialize(DefaultLocation?.ToCoordinate(), AliveToken);

                UpdateSuggestions();
            });
        }

        private void UpdateSuggestions()
        {
            // The current user is built from stored preferences, with first and last name joined
            // by a space, and added as the initial suggestion.
            var user = new FAEntity
            {
                Id = Preferences.UserId,
                Description = Preferences.FirstName + " " + Preferences.LastName,
                AccountLevel = MembershipService.Levels,
                Photo = Preferences.ProfileMedia,
                Type = EntityType.User
            };

            SuggestionsViewModelComponent.InitialSuggestionsBuilder()
                .AddFromIdentiy(user)
                .Build();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Child pages change the shared group in place without returning a result, so values
            // that depend on its visibility and policies are re-raised each time this page shows
            // again.
            RaisePropertyChanged(() => HideJoinPolicy);
            RaisePropertyChanged(() => HideFeedPrivacy);
            RaisePropertyChanged(() => VisibilityString);
            RaisePropertyChanged(() => JoinPolicyString);
            RaisePropertyChanged(() => FeedPrivacyString);
        }
        private Task ChangeVisibilityAsync()
        {
            return ExecuteProtected(async () =>
            {
                // Each Change method hands over the same _group reference and the child page edits
                // it directly, so nothing is copied back; visibility, tags and rules are opened
                // with IsEditing set.
                var parameters = new GroupPrivacySelectionViewModel.Parameters
                {
                    IsEditing = true,
                    Group = _group
                };

                await NavigationService.Navigate<GroupPrivacySelectionViewModel, GroupPrivacySelectionViewModel.Parameters>(parameters);
            });
        }

        private Task ChangeJoinPolicyAsync()
        {
            return ExecuteProtected(async () =>
            {
                var parameters = new GroupJoinPolicySelectionViewModel.Parameters
                {
                    Group = _group 
                };

                await NavigationService.Navigate<GroupJoinPolicySelectionViewModel, GroupJoinPolicySelectionViewModel.Parameters>(parameters);
            });
        }

        private Task ChangeFeedPrivacyAsync()
        {
            return ExecuteProtected(async () =>
            {
                var parameters = new GroupFeedPrivacySelectionViewModel.Parameters
                {
                    Group = _group
                };

                await NavigationService.Navigate<GroupFeedPrivacySelectionViewModel, GroupFeedPrivacySelectionViewModel.Parameters>(parameters);
            });
        }

        private Task ChangePostTypesAsync()
        {
            return ExecuteProtected(async () =>
            {
                var parameters = new GroupAllowedPostTypesViewModel.Parameters
                {
                    Group = _group
                };

                await NavigationService.Navigate<GroupAllowedPostTypesViewModel, GroupAllowedPostTypesViewModel.Parameters>(parameters);
            });
        }
        private Task ChangePostSharingAsync()
        {
            return ExecuteProtected(async () =>
            {
                var parameters = new GroupPostSharingSelectionViewModel.Parameters
                {
                    Group = _group
                };

                await NavigationService.Navigate<GroupPostSharingSelectionViewModel, GroupPostSharingSelectionViewModel.Parameters>(parameters);
            });
        }

        private Task ChangeTagsAsync()
        {
            return ExecuteProtected(async () =>
            {
                var parameters = new GroupTagSelectionViewModel.Parameters
                {
                    IsEditing = true,
                    Group = _group
                };

                await NavigationService.Navigate<GroupTagSelectionViewModel, GroupTagSelectionViewModel.Parameters>(parameters);
            });
        }

        private Task ChangeRulesAsync()
        {
            return ExecuteProtected(async () =>
            {
                var parameters = new GroupRulesViewModel.Parameters
                {
                    IsEditing = true,
                    Group = _group
                };

                await NavigationService.Navigate<GroupRulesViewModel, GroupRulesViewModel.Parameters>(parameters);
            });
        }

        private Task NavigateMembersAsync()
        {
            return ExecuteProtected(async () =>
            {
                var parameters = new GroupPeopleViewModel.Parameters
                {
                    Group = Group
                };

                await NavigationService.Navigate<GroupPeopleViewModel, GroupPeopleViewModel.Parameters>(parameters);
            });
        }

        private bool DescriptionContainsEnoughWords()
        {
            // Passes the description's plain text, or null when there is no description, to the
            // business rule.
            return _groupBusinessRules.DescriptionContainsEnoughWords(RichDescription?.Text);
        }

        private Task DoneAsync()
        {
            return ExecuteProtected(async () =>
            {
                try
                {
                    // Saving needs one to five tags; with six tags, for example, the user sees the
                    // maximum-of-5 alert, is taken to the tag page, and the method returns without
                    // calling the service.
                    if (!Group.Tags.Any())
                    {
                        await UserInteraction.ShowBootAsync(new AlertSettings
                        {
                            Mode = BootAlertMode.Alert,
                            Message = Strings.YouMustSelectAtLeastOneGroupInterest,
                            Title = Strings.ActionRequired
                        });
                        await ChangeTagsAsync();
                        return;
                    }

                    if (Group.Tags.Count > 5)
                    {
                        await UserInteraction.ShowBootAsync(new AlertSettings
                        {
                            Mode = BootAlertMode.Alert,
                            Message = string.Format(Strings.YouMustSelectAMaxOfXInterest, 5),
                            Title = Strings.ActionRequired
                        });
                        await ChangeTagsAsync();
                        return;
                    }

                    // The image upload is awaited before the update request is sent.
                    await _groupEditHelper.SubmitImageToUpload();

                    var version = await _groupsService.UpdateGroupAsync(Group, AliveToken);
                    LoadingService.HideLoading();
                    // The version returned by the update is stored on the local group, so the
                    // local copy holds the version the server reported.
                    _group.Version = version;
                }
                catch (ApiServiceException ase)
                {
                    // Any ApiServiceException is shown as a translated alert and ends the method
                    // before SetPickerResult, leaving the user on the page; the finally block
                    // still hides the loading indicator.
                    var translation = ErrorCodeManager.Translate(ase);
                    await UserInteraction.ShowBootAsync(new AlertSettings
                    {
                        Mode = BootAlertMode.Alert,
                        Message = translation.Message,
                        Title = translation.Title
                    });

                    // For error code GX002 the server's current copy of the group is fetched and
                    // may be returned to the caller instead.
                    if (ase.ErrorCode == "GX002")
                    {
                        await HandleUpdateConflict();
                    }

                    return;
                }
                finally
                {
                    LoadingService.HideLoading();
                }

                // Reached only after a successful update; the caller receives the edited group
                // object.
                await SetPickerResult(new Result { Group = _group, Status = Status.Edited });
            });
        }

        private async Task HandleUpdateConflict()
        {
            // The fetch goes through the retryable service; if it yields null, no result is set
            // and the page stays open.
            var serverGroup = await _retryableRest.ExecuteApiAsync(() => _groupsService.GetGroupAsync(_group.Id, AliveToken));
            if(serverGroup != null)
            {
                await SetPickerResult(new Result { Group = serverGroup, Status = Status.Edited });
            }
        }

        private Task DeleteAsync()
        {
            return ExecuteProtected(async () =>
            {
                // The rule is checked again before any prompt, so a call that skips CanExecute
                // still does nothing for a member who may not delete.
                if (!_groupBusinessRules.CanDelete(_group.Membership))
                {
                    return;
                }

                // The dialog gets the group's name as its expected input; on cancel a low-priority
                // notice is shown and nothing is deleted.
                if (!await UserInteraction.ConfirmDeleteAsync("Confirm Group Deletion",
                            $"Type in your group name \"{_group.Name}\"",
                            _group.Name))
                {
                    UserInteraction.LowPriorityAlert("Deletion Cancelled", AlertLength.Long);
                    return;
                }

                try
                {
                    // Retries are left to the retryable service with the given failure message; if
                    // an ApiServiceException still comes out, the method returns with no result.
                    await _retryableRest.ExecuteApiAsync(() => _groupsService.DeleteGroupAsync(_group.Id, AliveToken), $"We are having trouble deleting {_group.Name}");
                }
                catch (ApiServiceException)
                {
                    return;
                }

                // The result is set before the Deleted message is published; this view model's own
                // OnGroupChanged ignores that message because it is the sender.
                await SetPickerResult(new Result { Group = _group, Status = Status.Deleted });
                Messenger.Publish(new GroupMessage(this, _group, GroupMessageAction.Deleted));
            });
        }

        /// <summary>
        /// Outcome reported to the caller; None is the default for a Result whose Status was never
        /// assigned.
        /// </summary>
        public enum Status
        {
            None,
            Edited,
            Deleted
        }
        public class Result
        {
            public Status Status { get; set; }
            public Group Group { get; set; }
        }

        public class Parameters
        {
            /// <summary>
            /// Either Id or Group may be given; with only Id, Initialize fetches the group.
            /// </summary>
            public string Id { get; set; }
            public Group Group { get; set; }
        }
    }
}
