/*
 * Data member of the feedback payload: a JSON:API resource type and its attributes.
 */
namespace RenvaRex.Core.Models.Fishial.Api;

public class AIFeedbackPayloadData
{
    public string Type { get; set; }

    public AIFeedbackPayloadDataAttributes Attributes { get; set; }
}
