using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Models.Help;

/// <summary>
/// Feedback the user sends to the team: its kind and the text, with the app version and device
/// it came from.
/// </summary>
public class Feedback
{
    public FeedbackType FeedbackType { get; set; }

    public string Message { get; set; }

    public string AppVersion { get; set; }

    public string Device { get; set; }
}
