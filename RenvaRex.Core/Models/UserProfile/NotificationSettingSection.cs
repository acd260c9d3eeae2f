using RenvaRex.Core.ViewModels.Home.Activity.Items;

namespace RenvaRex.Core.Models.UserProfile;

/// <summary>
/// A titled group of notification settings; Code names the section, as in "global" or
/// "communities".
/// </summary>
public class NotificationSettingSection
{
    public string Code { get; set; }
    public string Title { get; set; }
    public List<NotificationSetting> Settings { get; set; } = new List<NotificationSetting>();
}
