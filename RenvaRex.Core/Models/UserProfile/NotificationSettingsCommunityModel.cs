using Newtonsoft.Json;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Posts.Community;
using RenvaRex.Core.ViewModels.Home.Activity.Items;

namespace RenvaRex.Core.Models.UserProfile;

/// <summary>
/// Notification settings for one group or page. Id, Type and MembershipState describe the
/// community; GeneralSections carries the user's general sections along when posting.
/// </summary>
public class NotificationSettingsCommunityModel
{
    public string Id { get; set; }
    public EntityType Type { get; set; }
    public MembershipState MembershipState { get; set; }
    public IEnumerable<NotificationSettingSection> Sections { get; set; } = new List<NotificationSettingSection>();
    public IEnumerable<NotificationSettingSection> GeneralSections { get; set; }

    /// <summary>
    /// Settings map to flags by code, as in "post" and "admin".
    /// </summary>
    [JsonIgnore]
    public NotificationSettingsCommunityModelFlag EmailSettingsFlags => ToFlags(s => s.EmailFlag);

    [JsonIgnore]
    public NotificationSettingsCommunityModelFlag MobileSettingsFlags => ToFlags(s => s.MobileFlag);

    private NotificationSettingsCommunityModelFlag ToFlags(Func<NotificationSetting, bool> isOn) =>
        (Sections ?? Enumerable.Empty<NotificationSettingSection>())
            .Where(s => s?.Settings != null)
            .SelectMany(s => s.Settings)
            .Where(isOn)
            .Select(s => Enum.TryParse<NotificationSettingsCommunityModelFlag>(s.Code, true, out var f) ? f : default)
            .Aggregate(default(NotificationSettingsCommunityModelFlag), (all, f) => all | f);
}
