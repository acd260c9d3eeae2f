namespace RenvaRex.Core.Utilities.SessionManagement;

/// <summary>
/// One app session: it starts when the app is used after the previous session expired, and each
/// use extends it.
/// </summary>
public class Session
{
    /// <summary>
    /// 1 for the first session on this install, then counting up.
    /// </summary>
    public int Number { get; set; }

    public DateTime StartedAtUtc { get; set; }

    /// <summary>
    /// The session expires SessionExpiration seconds after this.
    /// </summary>
    public DateTime LastActivityUtc { get; set; }
}
