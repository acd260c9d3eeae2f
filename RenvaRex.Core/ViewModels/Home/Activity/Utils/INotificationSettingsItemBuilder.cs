/*
 * Contract for turning a NotificationSettingSection into list items for the notification settings
 * screens. It covers index rows at global, community and generic level, detail edit rows and
 * community rows. Two further methods refresh an existing row from a NotificationSetting model.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.ViewModels.Home.Activity.Items;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils;

public interface INotificationSettingsItemBuilder
{
    /// <summary>
    /// Callers pass the email and push toggle handlers as Action&lt;IListItem&gt; delegates, each
    /// taking a list item.
    /// </summary>
    IEnumerable<IListItem> CreateGlobalIndexItems(NotificationSettingSection section, Action<IListItem> emailNotificationToggleAction, Action<IListItem> pushlNotificationToggle);
    IEnumerable<IListItem> CreateCommunityIndexItems(NotificationSettingSection section);
    IEnumerable<IListItem> CreateGenericIndexItems(NotificationSettingSection section);
    IEnumerable<NotificationSettingsEditListItem> CreateSectionDetailItems(NotificationSettingSection section, Action<IListItem> emailNotificationToggleAction, Action<IListItem> pushlNotificationToggle);
    IEnumerable<NotificationSettingsCommunityListItem> CreateCommunityEntityItems(IEnumerable<Models.Communities.Community> myCommunitiesPage);
    void UpdateGenericItem(NotificationSettingsListItem item, NotificationSetting model);
    void UpdateEditItem(NotificationSettingsEditListItem item, NotificationSetting model);
}
