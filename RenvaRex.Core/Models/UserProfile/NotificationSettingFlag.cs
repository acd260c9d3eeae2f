namespace RenvaRex.Core.Models.UserProfile;

/// <summary>
/// The user's own notification kinds as bit flags. A setting maps to a flag when its code is the
/// flag's name (any letter case).
/// </summary>
[Flags]
public enum NotificationSettingFlag
{
    None = 0,
    Follow = 1,
    Like = 2,
    Comment = 4,
    AnglerPost = 8,
    BodyOfWaterPost = 16,
    Marketing = 32
}
