using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.Home.Activity.Items;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils;

/// <summary>
/// Builds the rows of the notification settings screens: switch rows for the settings edited in
/// place, navigation rows for the sections opened on their own screen, and community rows.
/// </summary>
public class NotificationSettingsItemBuilder : INotificationSettingsItemBuilder
{
    /// <summary>
    /// Row ids that open the communities screen.
    /// </summary>
    public const string GroupsItemId = "groups";
    public const string PagesItemId = "pages";

    public IEnumerable<IListItem> CreateGlobalIndexItems(NotificationSettingSection section, Action<IListItem> emailNotificationToggleAction, Action<IListItem> pushlNotificationToggle)
        => CreateSectionDetailItems(section, emailNotificationToggleAction, pushlNotificationToggle);

    /// <summary>
    /// One row for groups and one for pages; each opens the list of the user's communities.
    /// </summary>
    public IEnumerable<IListItem> CreateCommunityIndexItems(NotificationSettingSection section)
    {
        yield return new NotificationSettingsListItem { Id = GroupsItemId, SectionCode = section?.Code, Name = Strings.Groups };
        yield return new NotificationSettingsListItem { Id = PagesItemId, SectionCode = section?.Code, Name = Strings.Pages };
    }

    /// <summary>
    /// One navigation row per setting; a tap opens the settings of its section.
    /// </summary>
    public IEnumerable<IListItem> CreateGenericIndexItems(NotificationSettingSection section)
    {
        foreach (var setting in section?.Settings ?? new List<NotificationSetting>())
        {
            var item = new NotificationSettingsListItem { Id = setting.Code, SectionCode = section.Code };
            UpdateGenericItem(item, setting);
            yield return item;
        }
    }

    public IEnumerable<NotificationSettingsEditListItem> CreateSectionDetailItems(NotificationSettingSection section, Action<IListItem> emailNotificationToggleAction, Action<IListItem> pushlNotificationToggle)
    {
        foreach (var setting in section?.Settings ?? new List<NotificationSetting>())
        {
            var item = new NotificationSettingsEditListItem
            {
                Id = setting.Code,
                SectionCode = section.Code,
                EmailToggleCommand = new FAMvxCommand<IListItem>(emailNotificationToggleAction),
                PushToggleCommand = new FAMvxCommand<IListItem>(pushlNotificationToggle),
            };
            UpdateEditItem(item, setting);
            yield return item;
        }
    }

    public IEnumerable<NotificationSettingsCommunityListItem> CreateCommunityEntityItems(IEnumerable<Community> myCommunitiesPage)
        => (myCommunitiesPage ?? Enumerable.Empty<Community>())
            .Select(c => new NotificationSettingsCommunityListItem
            {
                Id = c.Id,
                Photo = c.ProfilePhoto,
                Name = c.Name,
                Subtitle = c.Type == Enums.EntityType.Page ? Strings.Page : Strings.Group,
                CommunityType = c.Type,
            })
            .ToList();

    public void UpdateGenericItem(NotificationSettingsListItem item, NotificationSetting model)
    {
        item.Name = model.Title;
    }

    public void UpdateEditItem(NotificationSettingsEditListItem item, NotificationSetting model)
    {
        item.Name = model.Title;
        item.AllowEmail = model.EmailFlag;
        item.AllowPush = model.MobileFlag;
    }
}
