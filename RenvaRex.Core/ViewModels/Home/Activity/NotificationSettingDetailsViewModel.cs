/*
 * Edits the notification settings of a single section and posts them when the user is done.
 * Prepare stores the parameters, uses the title as the view name and clones the shared state's
 * settings, so the edits are made on that clone. Initialize must come after Prepare: it finds the
 * section by code and fills Items with detail rows built from it. Done posts the clone through the
 * retryable service, stores the server's result back into the shared state, publishes an update
 * message and closes the view. The parameters and the state are written to the bundle and restored
 * by running Prepare again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Messages.Notifications;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Core.ViewModels.Components;
using System.Linq;
using System;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    public class NotificationSettingDetailsViewModel
        : BaseNotificationSettingsViewModel,
            IMvxViewModel<NotificationSettingDetailsViewModel.Parameters>
    {
        /// <summary>
        /// The base class reads its sections from the clone, so every toggle acts on the copy and
        /// not on the shared state.
        /// </summary>
        protected override IEnumerable<NotificationSettingSection> Sections => _notificationSettingsClone.Sections;
        /// <summary>
        /// The base class restores these keys and passes each one to OnSerializedDataRestored.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>()
        {
            BundleKey,
            "NotificationSettingsState"
        };
        private const string BundleKey = "NotificationSettingDetailsViewModelBundleKey";
        protected INotificationSettingsModel CurrentSettings => _notificationSettingsClone;
        private INotificationSettingsModel _notificationSettingsClone;
        private Parameters _parameters;
        public NotificationSettingDetailsViewModel(ICoreServices coreServices,
            INotificationSettingsItemBuilder itemsBuilder,
            IPushNotificationManager pushNotificationManager,
            IMessageViewModelComponent messageViewModelComponent,
            INotificationSettingsState notificationSettingsState,
            IRetryableService retryableService) : base(coreServices, itemsBuilder, messageViewModelComponent, notificationSettingsState, retryableService, pushNotificationManager)
        {
                
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            this.ViewName = parameter.Title;
            // The clone is taken at the time Prepare runs, so a later Prepare discards any edits
            // not yet posted.
            _notificationSettingsClone = _notificationSettingsState.NotificationSettings.Clone();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            try
            {   
                // The section code is matched case-insensitively. SingleOrDefault throws if two
                // sections match, and that is caught below and shown as a low-priority alert.
                var sectionSettings = CurrentSettings.Sections.SingleOrDefault(s => s.Code.Equals(_parameters.Section, StringComparison.InvariantCultureIgnoreCase));
                await Items.SwitchToAsync(_itemBuilder.CreateSectionDetailItems(sectionSettings, EmailNotificationToggle, PushNotificationToggle), AliveToken);
            } 
            catch (Exception ex)
            {
                UserInteraction.LowPriorityAlert(Strings.GeneralAppErrorMessage);
                Log.Exception(ex);
            }
        }
        protected override async Task Done()
        {
            try
            {
                // While the message component shows a message, Done returns without posting; the
                // finally block still calls HideLoading.
                if (MessageViewModelComponent.ShowMessage)
                {
                    return;
                }

                LoadingService.ShowLoading();
                var result = await _retryableService.WithOptions<INotificationSettingsModel>().Execute(async () =>
                {
                    // The clone is posted as a whole, not only the section being edited.
                    return await _pushNotificationManager.PostSettings(CurrentSettings);
                });
                    
                // The shared state takes the model returned by the server, not the local clone.
                _notificationSettingsState.CreateState(result);
                    
                // The update message is published before the view closes, so listeners can refresh
                // from the new state.
                Messenger.Publish(new NotificationsSettingsUpdatedMessage(this));
                await NavigationService.Close(this);
            }
            catch (Exception ex)
            {
                await HandleDoneException(ex);
            }
            finally
            {
                LoadingService.HideLoading();
            }
        }
        
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Only Section and Title are saved as JSON under BundleKey; the settings themselves
            // are saved by the state object.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(this._parameters);
            _notificationSettingsState?.SaveToBundle(bundle);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            // Each restored key is offered to the state first, so it can reload its own data
            // before this view model uses it.
            _notificationSettingsState?.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);
            
            if (bundleKey == BundleKey)
            {
                var parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                if (parameters != null)
                {
                    // Prepare clones whatever the state holds at this moment.
                    Prepare(parameters);
                }
            }
        }
        
        public class Parameters
        {
            /// <summary>
            /// Section is matched against a section's Code, and Title becomes the view name.
            /// </summary>
            public Parameters(string section, string title)
            {
                Section = section;
                Title = title;
            }

            public string Section { get; }
            public string Title { get; }
        }
    }
}
