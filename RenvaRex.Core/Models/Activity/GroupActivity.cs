namespace RenvaRex.Core.Models.Activity
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;

    /// <summary>
    /// An activity about a group: invitations, join decisions, new owners or admins, group posts.
    /// </summary>
    public class GroupActivity : ActivitySummaryModel, IActivityUser
    {
        public string ActivityIdentityId { get; set; }
        public EntityType? ActivityIdentityType { get; set; }
        public string ActivityIdentityName { get; set; }
        public MembershipLevels ActivityIdentityAccountLevel { get; set; }
        public string CommunityId { get; set; }
        public EntityType? CommunityType { get; set; }
        public string PostId { get; set; }
        public EntityType? PostType { get; set; }
    }
}
