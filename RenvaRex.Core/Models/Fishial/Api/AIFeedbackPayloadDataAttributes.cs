namespace RenvaRex.Core.Models.Fishial.Api;

/// <summary>
/// The species name the user suggests for a recognized fish outline, and the kind of feedback.
/// </summary>
public class AIFeedbackPayloadDataAttributes
{
    public string SuggestedName { get; set; }

    public string PolygonId { get; set; }

    public string FeedbackType { get; set; }
}
