/*
 * Two-value enum telling whether media is added to or removed from an entity.
 */
namespace RenvaRex.Core.Utilities.Messages.CommunityFeedback;

public enum EntityMediaOperation
{
    Add,
    Remove
}
