/*
 * Three answers about an entity feature. The values start at 1, so the default value 0 matches
 * none of them.
 */
namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

public enum EntityFeatureFeedbackAnswer
{
    Yes = 1,
    No = 2,
    Unknown = 3
}
