using Newtonsoft.Json;
using RenvaRex.Core.ViewModels.Home.Activity.Items;

namespace RenvaRex.Core.Models.UserProfile;

/// <summary>
/// The user's notification settings for this installation. The sections are what the screens
/// edit; the email and mobile flag maps are rebuilt from them by FromSectionsToDictionary.
/// </summary>
public class NotificationSettingsModel : INotificationSettingsModel
{
    public string InstallationId { get; set; }
    public Dictionary<string, bool> EmailFlags { get; set; } = new Dictionary<string, bool>();
    public Dictionary<string, bool> MobileFlags { get; set; } = new Dictionary<string, bool>();
    public IEnumerable<NotificationSettingSection> Sections { get; set; } = new List<NotificationSettingSection>();
    public int Platform { get; set; }
    public bool IsMobileRegistered { get; set; }
    public bool AreMobileNotificationsInitiallyActive { get; set; }

    /// <summary>
    /// True while any setting has push turned on.
    /// </summary>
    [JsonIgnore]
    public bool AreMobileNotificationsActive => AllSettings.Any(s => s.MobileFlag);

    [JsonIgnore]
    public NotificationSettingFlag EmailSettingsFlags => ToFlags(s => s.EmailFlag);

    [JsonIgnore]
    public NotificationSettingFlag MobileSettingsFlags => ToFlags(s => s.MobileFlag);

    private IEnumerable<NotificationSetting> AllSettings =>
        Sections?.Where(s => s?.Settings != null).SelectMany(s => s.Settings) ?? Enumerable.Empty<NotificationSetting>();

    /// <summary>
    /// A deep copy, so edits to the copy's sections leave this model unchanged.
    /// </summary>
    public INotificationSettingsModel Clone()
    {
        return JsonConvert.DeserializeObject<NotificationSettingsModel>(JsonConvert.SerializeObject(this));
    }

    public void FromSectionsToDictionary()
    {
        EmailFlags ??= new Dictionary<string, bool>();
        MobileFlags ??= new Dictionary<string, bool>();
        foreach (var setting in AllSettings.Where(s => !string.IsNullOrEmpty(s.Code)))
        {
            EmailFlags[setting.Code] = setting.EmailFlag;
            MobileFlags[setting.Code] = setting.MobileFlag;
        }
    }

    public void UpdateAreMobileNotificationsInitiallyActive()
    {
        AreMobileNotificationsInitiallyActive = AreMobileNotificationsActive;
    }

    /// <summary>
    /// Turns email on or off for every setting whose flag is part of the given flags.
    /// </summary>
    public void ChangeCommunitiesEmailGlobalState(NotificationSettingFlag flag, bool value)
    {
        foreach (var setting in SettingsFor(flag))
            setting.EmailFlag = value;
        FromSectionsToDictionary();
    }

    /// <summary>
    /// Turns push on or off for every setting whose flag is part of the given flags.
    /// </summary>
    public void ChangeCommunitiesMobileGlobalState(NotificationSettingFlag flag, bool value)
    {
        foreach (var setting in SettingsFor(flag))
            setting.MobileFlag = value;
        FromSectionsToDictionary();
    }

    private IEnumerable<NotificationSetting> SettingsFor(NotificationSettingFlag flag) =>
        AllSettings.Where(s => Enum.TryParse<NotificationSettingFlag>(s.Code, true, out var f) && f != NotificationSettingFlag.None && flag.HasFlag(f)).ToList();

    private NotificationSettingFlag ToFlags(Func<NotificationSetting, bool> isOn) =>
        AllSettings.Where(isOn)
            .Select(s => Enum.TryParse<NotificationSettingFlag>(s.Code, true, out var f) ? f : NotificationSettingFlag.None)
            .Aggregate(NotificationSettingFlag.None, (all, f) => all | f);
}
