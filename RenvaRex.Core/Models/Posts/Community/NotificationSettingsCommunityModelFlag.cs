namespace RenvaRex.Core.Models.Posts.Community;

/// <summary>
/// Notification kinds a group or page member can switch on; bit flags named after the setting
/// codes ("post", "admin").
/// </summary>
[Flags]
public enum NotificationSettingsCommunityModelFlag
{
    None = 0,
    Post = 1,
    Admin = 2
}
