namespace RenvaRex.Core.Models.Activity
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;

    /// <summary>
    /// An activity about another angler: follows, invites and friends who joined.
    /// </summary>
    public class AnglerActivity : ActivitySummaryModel, IActivityUser
    {
        public string ActivityIdentityId { get; set; }
        public EntityType? ActivityIdentityType { get; set; }
        public string ActivityIdentityName { get; set; }
        public MembershipLevels ActivityIdentityAccountLevel { get; set; }
        public bool IsFollowing { get; set; }
    }
}
