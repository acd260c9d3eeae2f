/*
 * Shows and edits the notification settings of a single community. Prepare stores the community
 * and an optional general settings model. Initialize then starts LoadAsync, which fetches the
 * community's settings and, when a shared settings state exists, overlays any flags the user has
 * already changed on the general screen. It then builds the list rows. Done posts the community
 * and general settings together, stores the returned model in the shared state, publishes an
 * update message and closes. Parameters are written to the bundle as JSON and restored through
 * Prepare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;
using RenvaRex.Core.ViewModels.Home.Activity.Items;
using MvvmCross.ViewModels;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.Services;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.Utilities.Messages.Notifications;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Lists.Collections;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    public class NotificationSettingCommunityDetailsViewModel : BaseNotificationSettingsViewModel, IMvxViewModel<NotificationSettingCommunityDetailsViewModel.Parameters>
    {
        private readonly IGroupBusinessRulesService _groupBusinessRulesService;
        private Parameters _parameters;
        private NotificationSettingsCommunityModel _communitySettings;
        public MvxNotifyTask LoadTask { get; set; }
        /// <summary>
        /// With no general model, only the community sections are exposed. Otherwise the two are
        /// combined with Union, which drops duplicate section objects by default equality.
        /// </summary>
        protected override IEnumerable<NotificationSettingSection> Sections => _parameters?.CurrentNotificationSettingsModel == null ? _communitySettings.Sections : _parameters.CurrentNotificationSettingsModel.Sections.Union(_communitySettings.Sections);
        protected override IList<string> BundleKeys { get; set; } = new List<string>() { BundleKey, "NotificationSettingsState" };
        /// <summary>
        /// Holds the JSON-serialized Parameters written by SaveStateToBundle and read back in
        /// OnSerializedDataRestored.
        /// </summary>
        private const string BundleKey = nameof(NotificationSettingCommunityDetailsViewModel) + "BundleKey";

        public NotificationSettingCommunityDetailsViewModel(
            ICoreServices coreServices,
            INotificationSettingsItemBuilder itemsBuilder,
            IPushNotificationManager pushNotificationManager,
            IMessageViewModelComponent messageViewModelComponent,
            IGroupBusinessRulesService groupBusinessRulesService,
            INotificationSettingsState notificationSettingsState,
            IRetryableService retryableService
            ) : base(coreServices, itemsBuilder, messageViewModelComponent, notificationSettingsState, retryableService, pushNotificationManager)
        {
            _groupBusinessRulesService = groupBusinessRulesService;
        }

        /// <summary>
        /// Also called on bundle restore. A null parameter or a community without a name leaves
        /// ViewName null.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            ViewName = parameter?.Community?.Name;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            MessageViewModelComponent.Initialize(this);

            // Wrapping LoadAsync in MvxNotifyTask exposes its running and faulted state for
            // binding. The property change lets the view pick up the new task object.
            LoadTask = MvxNotifyTask.Create(LoadAsync);

            await RaisePropertyChanged(() => LoadTask);
        }

        private async Task LoadAsync()
        {
            try
            {
                // Requires Parameters and its Community to be set, as done in Prepare.
                _communitySettings = await _pushNotificationManager.GetCommunityNotificationSettings(_parameters.Community.Id);
                // The fetched model is stamped with id, membership and type from the parameters.
                // The admin-row check below and PostCommunitySettings in Done read these values.
                _communitySettings.Id = _parameters.Community.Id;
                _communitySettings.MembershipState = _parameters.Community.Membership;
                _communitySettings.Type = _parameters.Community.Type;
                _communitySettings.GeneralSections = _parameters.CurrentNotificationSettingsModel?.Sections;

                // Overrides happen only when a shared settings state exists. Without one, the
                // server values are shown unchanged.
                if (_notificationSettingsState?.State != null)
                {
                    // Looks up the "global" setting inside the "global" section, comparing codes
                    // case-insensitively via ToLower. SingleOrDefault throws if a code appears
                    // twice, and that exception lands in the catch block below.
                    var currentNotificationSettings = _parameters.CurrentNotificationSettingsModel?.Sections.SingleOrDefault(s => s.Code.ToLower() == "global")?.Settings.SingleOrDefault(s => s.Code.ToLower() == "global");

                    // Email and mobile are handled separately, so only the channel marked dirty is
                    // overridden. For example, a dirty global EmailFlag of false sets EmailFlag
                    // false on every community setting, and MobileFlag keeps its server value.
                    if (currentNotificationSettings?.IsEmailDirty == true)
                    {
                        foreach (var setting in _communitySettings.Sections.SelectMany(s => s.Settings))
                        {
                            setting.EmailFlag = currentNotificationSettings.EmailFlag;
                        }
                    }

                    if (currentNotificationSettings?.IsMobileDirty == true)
                    {
                        foreach (var setting in _communitySettings.Sections.SelectMany(s => s.Settings))
                        {
                            setting.MobileFlag = currentNotificationSettings.MobileFlag;
                        }
                    }

                    // The general "globalpostcommunity" setting maps onto the community's "post"
                    // setting. It is applied per channel, as above, and only to the first match.
                    var groupPostCommunity = _parameters.CurrentNotificationSettingsModel?.Sections.SingleOrDefault(s => s.Code.ToLower() == "communities")?.Settings.SingleOrDefault(s => s.Code.ToLower() == "globalpostcommunity");

                    if (groupPostCommunity?.IsEmailDirty == true)
                    {
                        var communityPost = _communitySettings.Sections.SelectMany(s => s.Settings).FirstOrDefault(s => s.Code.ToLower() == "post");

                        if (communityPost != null)
                        {
                            communityPost.EmailFlag = groupPostCommunity.EmailFlag;
                        }
                    }

                    if (groupPostCommunity?.IsMobileDirty == true)
                    {
                        var communityPost = _communitySettings.Sections.SelectMany(s => s.Settings).FirstOrDefault(s => s.Code.ToLower() == "post");

                        if (communityPost != null)
                        {
                            communityPost.MobileFlag = groupPostCommunity.MobileFlag;
                        }
                    }
                    // Same mapping for "globaladmincommunity" onto the community's "admin"
                    // setting.
                    var globalAdminCommunity = _parameters.CurrentNotificationSettingsModel?.Sections.SingleOrDefault(s => s.Code.ToLower() == "communities")?.Settings.SingleOrDefault(s => s.Code.ToLower() == "globaladmincommunity");
                    if (globalAdminCommunity?.IsEmailDirty == true)
                    {
                        var admin = _communitySettings.Sections.SelectMany(s => s.Settings).FirstOrDefault(s => s.Code.ToLower() == "admin");

                        if (admin != null)
                        {
                            admin.EmailFlag = globalAdminCommunity.EmailFlag;
                        }
                    }

                    if (globalAdminCommunity?.IsMobileDirty == true)
                    {
                        var admin = _communitySettings.Sections.SelectMany(s => s.Settings).FirstOrDefault(s => s.Code.ToLower() == "admin");

                        if (admin != null)
                        {
                            admin.MobileFlag = globalAdminCommunity.MobileFlag;
                        }
                    }
                }

                List<IListItem> detailItems = new();

                foreach (var section in _communitySettings.Sections)
                {
                    // Each section becomes its rows, wired to the base class's email and push
                    // toggle handlers.
                    detailItems.AddRange(_itemBuilder.CreateSectionDetailItems(section, EmailNotificationToggle, PushNotificationToggle));
                }
                // The admin row is dropped for pages and for groups whose membership state fails
                // CanManageMembers. Other community types keep it. For example, a group member
                // without manage rights sees no admin row.
                if (_communitySettings.Type == EntityType.Page || (_communitySettings.Type == EntityType.Group && !_groupBusinessRulesService.CanManageMembers(_communitySettings.MembershipState)))
                {
                    detailItems.RemoveSingle(i => (i as NotificationSettingsEditListItem)?.Id?.ToLower() == "admin");
                }
                // Replaces the list contents in one step, tied to AliveToken.
                await Items.SwitchToAsync(detailItems, AliveToken);
            }
            catch (Exception ex)
            {
                // Any failure in fetching, overriding or building is logged and shown through the
                // message component instead of faulting LoadTask.
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
        }

        /// <summary>
        /// Clears the visible message, then reruns the same load as Initialize.
        /// </summary>
        protected override async Task ReloadAsync()
        {
            MessageViewModelComponent.ShowMessage = false;
            LoadTask = MvxNotifyTask.Create(LoadAsync);
            await RaisePropertyChanged(() => LoadTask);
        }

        protected override async Task Done()
        {
            try
            {
                // Done does nothing while a message is showing, such as after a failed load.
                if (MessageViewModelComponent.ShowMessage)
                {
                    return;
                }
                LoadingService.ShowLoading();
                // Both the community settings and the current general model are posted, with
                // retries governed by the retryable service. The returned model becomes the new
                // shared state.
                var newNotificationSettings = await _retryableService.WithOptions<INotificationSettingsModel>().Execute(async () => { return await _pushNotificationManager.PostCommunitySettings(_communitySettings, _parameters.CurrentNotificationSettingsModel); });
                _notificationSettingsState.CreateState(newNotificationSettings);
                // Notifies subscribers that settings changed before this screen closes.
                Messenger.Publish(new NotificationsSettingsUpdatedMessage(this));
                await NavigationService.Close(this);
            }
            catch (Exception ex)
            {
                // Posting or closing failures go to the base class's handler, and the screen stays
                // open.
                await HandleDoneException(ex);
            }
            finally
            {
                // Runs even after the early return, when ShowLoading was never called.
                LoadingService.HideLoading();
            }
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
            // The shared state writes its own entry, so both keys in BundleKeys are filled.
            _notificationSettingsState?.SaveToBundle(bundle);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            // Every restored key is passed to the shared state, which decides whether it applies.
            _notificationSettingsState?.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);

            if (bundleKey == BundleKey)
            {
                // A null result is skipped and the current parameters are left as they are;
                // otherwise Prepare restores both _parameters and ViewName.
                var parameter = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                if (parameter != null) { Prepare(parameter); }
            }
        }

        /// <summary>
        /// Immutable carrier passed in by navigation. CurrentNotificationSettingsModel is null when
        /// there are no general settings to merge, and Sections then falls back to the community
        /// sections alone.
        /// </summary>
        public class Parameters
        {
            public Parameters(Community community, INotificationSettingsModel currentNotificationSettingsModel = default)
            {
                Community = community;
                CurrentNotificationSettingsModel = currentNotificationSettingsModel;
            }

            public Community Community { get; }
            public INotificationSettingsModel CurrentNotificationSettingsModel { get; }
        }
    }
}
