namespace RenvaRex.Core.Models.Fishial.Api;

/// <summary>
/// Body of a feedback entry on a recognition result, in JSON:API form.
/// </summary>
public class AIFeedbackPayload
{
    public AIFeedbackPayloadData Data { get; set; }
}
