using RenvaRex.Core.Models.UserProfile;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    /// <summary>
    /// A general notification settings row: one kind of notification with its email and push
    /// switches.
    /// </summary>
    public interface INotificationSettingGeneralItemViewModel
    {
        NotificationSettingFlag NotificationSettingFlag { get; set; }
        string Title { get; set; }
        bool AllowEmail { get; set; }
        bool AllowPush { get; set; }
    }
}
