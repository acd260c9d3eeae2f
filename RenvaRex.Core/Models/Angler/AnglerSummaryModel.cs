using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Angler
{
    /// <summary>
    /// An angler as listed among followers, likes, search results and the like.
    /// </summary>
    public class AnglerSummaryModel : IFollowableEntity
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public Media ProfileImage { get; set; }
        public MembershipLevels AccountLevel { get; set; }
        public int FollowerCount { get; set; }
        public bool IsFollowing { get; set; }
    }
}
