/*
 * Two modes for entity features: Read, which is 0 and therefore the default, and Edit.
 */
namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

public enum EntityFeaturesMode
{
    Read,
    Edit
}
