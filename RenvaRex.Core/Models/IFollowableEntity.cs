/*
 * Identified entity with a follower count and a following flag, both settable.
 */
namespace RenvaRex.Core.Models
{
    public interface IFollowableEntity : IId
    {
        public int FollowerCount { get; set; }

        public bool IsFollowing { get; set; }
    }
}
