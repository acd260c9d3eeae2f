namespace RenvaRex.Core.Services;

public enum BootAlertMode
{
    /// <summary>
    /// Alert is value 0, the default mode.
    /// </summary>
    Alert,
    Confirmation,
    Retryable,

    /// <summary>
    /// A caution the user should heed (for example, a picked photo that is too small).
    /// </summary>
    Warning,

    /// <summary>
    /// A failure the user can act on (for example, a video longer than allowed).
    /// </summary>
    Error
}
