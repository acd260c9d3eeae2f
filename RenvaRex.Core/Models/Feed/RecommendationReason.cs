/*
 * Reasons something is recommended; the values jump from 3 straight to 10.
 */
namespace RenvaRex.Core.Models.Feed
{
    public enum RecommendationReason
    {
        StaffPick = 1,
        
        New = 2,
        
        Suggested = 3,
        
        FollowsYou = 10,
        
        Contact = 11,

        Facebook = 12,
        
        Invitation = 13
    }
}
