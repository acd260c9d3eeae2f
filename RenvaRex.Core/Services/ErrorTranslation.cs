namespace RenvaRex.Core.Services;

/// <summary>
/// What to tell the user about a failed API call, and whether a retry is worth offering.
/// </summary>
public class ErrorTranslation
{
    public string Message { get; set; }
    public string Title { get; set; }
    public bool CanRetry { get; set; } = true;
}
