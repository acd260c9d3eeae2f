/*
 * Holds notification settings state: CreateState seeds it from a model, SaveToBundle writes it to
 * an MvvmCross bundle, and ReloadFromBundleIfNeeded restores it from a serialized string.
 */
using RenvaRex.Core.Models.UserProfile;
using MvvmCross;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils;

public interface INotificationSettingsState
{
    INotificationSettingsModel NotificationSettings { get; }
    NotificationSettingsState.StateData State { get; set; }

    void CreateState(INotificationSettingsModel notificationSettings);
    void SaveToBundle(IMvxBundle bundle);
    void ReloadFromBundleIfNeeded(string bundleKey, string serializedParameter);
}
