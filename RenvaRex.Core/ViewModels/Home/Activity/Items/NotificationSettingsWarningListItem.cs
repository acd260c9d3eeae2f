using RenvaRex.Core.Lists.Items.Common;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Activity.Items;

/// <summary>
/// Warning row at the top of the notification settings: push permission is off, or the device is
/// not registered yet. The row stays in the list while its text changes, so it raises change
/// notifications.
/// </summary>
public class NotificationSettingsWarningListItem : MvxNotifyPropertyChanged, IListItem
{
    private string _text = string.Empty;
    private bool _arePlatformPushNotificationsDisabled;

    public string Text
    {
        get => _text;
        set => SetProperty(ref _text, value);
    }

    /// <summary>
    /// True when the warning is about the system permission, so the row can offer the settings.
    /// </summary>
    public bool ArePlatformPushNotificationsDisabled
    {
        get => _arePlatformPushNotificationsDisabled;
        set => SetProperty(ref _arePlatformPushNotificationsDisabled, value);
    }
}
