using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Home.Activity.Items;

/// <summary>
/// One notification setting of a section: whether it is sent by email and to the phone. Code
/// names the setting (for the known ones, a NotificationSettingFlag name). A flag is dirty once it
/// differs from the value it was first given (as loaded).
/// </summary>
public class NotificationSetting
{
    private bool _emailFlag;
    private bool _mobileFlag;
    private bool? _originalEmailFlag;
    private bool? _originalMobileFlag;

    public string Code { get; set; }

    public string Title { get; set; }

    public bool EmailFlag
    {
        get => _emailFlag;
        set
        {
            _originalEmailFlag ??= value;
            _emailFlag = value;
        }
    }

    public bool MobileFlag
    {
        get => _mobileFlag;
        set
        {
            _originalMobileFlag ??= value;
            _mobileFlag = value;
        }
    }

    [JsonIgnore]
    public bool IsEmailDirty => _originalEmailFlag.HasValue && _emailFlag != _originalEmailFlag.Value;

    [JsonIgnore]
    public bool IsMobileDirty => _originalMobileFlag.HasValue && _mobileFlag != _originalMobileFlag.Value;
}
