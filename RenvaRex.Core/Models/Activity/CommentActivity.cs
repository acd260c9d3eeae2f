/*
 * Typed comment activity: the acting identity, the community and post the comment sits under, and
 * the comment ids, on top of the common activity fields.
 */
namespace RenvaRex.Core.Models.Activity
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;

    /// <summary>
    /// An activity about a comment, or a mention inside one.
    /// </summary>
    public class CommentActivity : ActivitySummaryModel, IActivityUser
    {
        /// <summary>
        /// These four identity properties match those of the other activity kinds here that
        /// implement IActivityUser.
        /// </summary>
        public string ActivityIdentityId { get; set; }
        public EntityType? ActivityIdentityType { get; set; }
        public string ActivityIdentityName { get; set; }
        public MembershipLevels ActivityIdentityAccountLevel { get; set; }
        public string CommunityId { get; set; }
        public EntityType? CommunityType { get; set; }
        public string PostId { get; set; }
        public EntityType? PostType { get; set; }
        public string CommentId { get; set; }
        public string CommentParentId { get; set; }
    }
}
