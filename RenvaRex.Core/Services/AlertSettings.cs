namespace RenvaRex.Core.Services;

/// <summary>
/// What a boot alert (IUserInteraction.ShowBootAsync) shows. Unset titles leave the alert's own
/// defaults.
/// </summary>
public class AlertSettings
{
    public BootAlertMode Mode { get; set; }

    public string Title { get; set; }

    public string Message { get; set; }

    public string ConfirmTitle { get; set; }

    public string CancelTitle { get; set; }

    public bool HideImage { get; set; }

    public bool HideCancel { get; set; }
}
