/*
 * Row view model for a global community notification setting whose email and push switches are not
 * stored in the row but read from and written through a shared NotificationSettingsModel. Each
 * getter tests the row's flag against the model's email or mobile flag set. Each setter asks the
 * model to change the communities-wide state and then notifies bindings. UpdateModel swaps in a
 * new model and re-raises both switches so bound views read them again.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Posts.Community;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Services;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    public class NotificationSettingGlobalCommunityItemViewModel : BaseNotifyPropertyChanged, IFAItem, INotificationSettingGeneralItemViewModel
    {
        public NotificationSettingGlobalCommunityItemViewModel(NotificationSettingsModel notificationSettingsModel)
        {
            NotificationSettingsModel = notificationSettingsModel;
        }
        public NotificationSettingsModel NotificationSettingsModel { get; private set; }
        public NotificationSettingFlag NotificationSettingFlag { get; set; }
        public string Title { get; set; }
        public bool AllowEmail
        {
            // HasFlag returns true for a zero flag, so a row whose NotificationSettingFlag is left
            // at the enum's default value reads as enabled for both switches.
            get => NotificationSettingsModel.EmailSettingsFlags.HasFlag(NotificationSettingFlag);
            set
            {
                NotificationSettingsModel.ChangeCommunitiesEmailGlobalState(NotificationSettingFlag, value);
                RaisePropertyChanged(() => AllowEmail);
            }
        }

        public bool AllowPush
        {
            get => NotificationSettingsModel.MobileSettingsFlags.HasFlag(NotificationSettingFlag);
            set
            {
                NotificationSettingsModel.ChangeCommunitiesMobileGlobalState(NotificationSettingFlag, value);                
                RaisePropertyChanged(() => AllowPush);
            }
        }

        internal void UpdateModel(NotificationSettingsModel notificationSettings)
        {            
            NotificationSettingsModel = notificationSettings;
            RaisePropertyChanged(() => AllowEmail);
            RaisePropertyChanged(() => AllowPush);
        }
    }
}
