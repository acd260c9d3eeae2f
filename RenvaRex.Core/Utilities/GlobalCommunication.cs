namespace RenvaRex.Core.Utilities;

/// <summary>
/// A communication (popup, announcement, prompt) for the coordinator to run. Action returns
/// whether something was shown.
/// </summary>
public class GlobalCommunication
{
    public string Name { get; set; } = string.Empty;

    public Func<Task<bool>> Action { get; set; }

    /// <summary>
    /// When true the communication is skipped if another one was already shown in this session.
    /// </summary>
    public bool ShouldHonorOneCommunicationPerSession { get; set; } = true;

    /// <summary>
    /// When true an exception from Action is logged instead of thrown.
    /// </summary>
    public bool ShouldEncapsulateExceptions { get; set; }
}
