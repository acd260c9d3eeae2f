namespace RenvaRex.Core.Services;

public enum BootAlertMode
{
    /// <summary>
    /// Alert is value 0, the default mode.
    /// </summary>
    Alert,
    Confirmation,
    Retryable
}
