using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Home.Activity.Items;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    /// <summary>
    /// Base of the notification settings screens. Subclasses fill Items and name the Sections they
    /// edit; the email and push switches of a row flip the matching setting in those sections, and
    /// DoneCommand saves through Done.
    /// </summary>
    public abstract class BaseNotificationSettingsViewModel : BaseViewModel
    {
        protected readonly INotificationSettingsItemBuilder _itemBuilder;
        protected readonly INotificationSettingsState _notificationSettingsState;
        protected readonly IRetryableService _retryableService;
        protected readonly IPushNotificationManager _pushNotificationManager;

        protected BaseNotificationSettingsViewModel(
            ICoreServices coreServices,
            INotificationSettingsItemBuilder itemBuilder,
            IMessageViewModelComponent messageViewModelComponent,
            INotificationSettingsState notificationSettingsState,
            IRetryableService retryableService,
            IPushNotificationManager pushNotificationManager)
            : base(coreServices)
        {
            _itemBuilder = itemBuilder;
            MessageViewModelComponent = messageViewModelComponent;
            _notificationSettingsState = notificationSettingsState;
            _retryableService = retryableService;
            _pushNotificationManager = pushNotificationManager;

            DoneCommand = new FAMvxAsyncCommand(Done);
        }

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();

        public IMvxAsyncCommand DoneCommand { get; }

        /// <summary>
        /// The sections whose settings this screen edits.
        /// </summary>
        protected abstract IEnumerable<NotificationSettingSection> Sections { get; }

        /// <summary>
        /// Saves the edited settings and closes the screen.
        /// </summary>
        protected abstract Task Done();

        /// <summary>
        /// Flips the email flag of the row's setting and refreshes the row.
        /// </summary>
        protected void EmailNotificationToggle(IListItem item)
            => Toggle(item, setting => setting.EmailFlag = !setting.EmailFlag);

        /// <summary>
        /// Flips the push flag of the row's setting and refreshes the row.
        /// </summary>
        protected void PushNotificationToggle(IListItem item)
            => Toggle(item, setting => setting.MobileFlag = !setting.MobileFlag);

        /// <summary>
        /// A failed save keeps the screen open with the user's edits and tells the user.
        /// </summary>
        protected Task HandleDoneException(Exception ex)
        {
            Log.Exception(ex);
            UserInteraction.LowPriorityAlert(ex is NoNetworkConnectionException ? Strings.NoNetworkMessage : Strings.GeneralServerErrorMessage);
            return Task.CompletedTask;
        }

        private void Toggle(IListItem item, Action<NotificationSetting> change)
        {
            if (item is not INotificationSettingsListItem listItem)
                return;

            var setting = Sections?
                .Where(s => listItem.SectionCode == null || s.Code == listItem.SectionCode)
                .SelectMany(s => s.Settings)
                .FirstOrDefault(s => s.Code == listItem.Id);
            if (setting == null)
                return;

            change(setting);

            switch (item)
            {
                case NotificationSettingsEditListItem editItem:
                    _itemBuilder.UpdateEditItem(editItem, setting);
                    break;
                case NotificationSettingsListItem genericItem:
                    _itemBuilder.UpdateGenericItem(genericItem, setting);
                    break;
            }
        }
    }
}
