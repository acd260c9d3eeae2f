/*
 * Holds one comment or reply as loaded for a post's thread: its rich text and media, status flags,
 * like counts and its place in the reply tree. The identity fields describe the author.
 * AuthorIdentity copies them into a new FAEntity on every read, so changes made to the returned
 * object are not kept on the comment.
 */
namespace RenvaRex.Core.Models.Comments
{
    using System.Collections.Generic;
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;
    using RenvaRex.Core.Models.Common;
    using RenvaRex.Core.Models.Imaging;
    using RenvaRex.Core.Models.RichEditor;
    using RenvaRex.Core.Models.Text;

    /// <summary>
    /// A comment or reply on a post, with its author identity and its loaded replies.
    /// </summary>
    public class CommentModel : IIdentityEntity
    {
        public string Id { get; set; }

        public string PostId { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// AuthorIdentity copies IdentityId, IdentityName, IdentityImage, IdentityType and
        /// IdentityAccountLevel; IdentityHandle is not among the fields it uses.
        /// </summary>
        public string IdentityId { get; set; }
        public string IdentityName { get; set; }
        public string IdentityHandle { get; set; }
        public Media IdentityImage { get; set; }
        public EntityType IdentityType { get; set; }
        public MembershipLevels IdentityAccountLevel { get; set; }

        public RichText Contents { get; set; }

        public List<Media> Media { get; set; }

        public long CreationDate { get; set; }

        public bool IsModified { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsBlocked { get; set; }
        public bool IsOwnerSuspended { get; set; }

        public int LikesCount { get; set; }
        public bool UserLikes { get; set; }

        public bool IsReply { get; set; }
        public CommentModel Parent { get; set; }
        /// <summary>
        /// RepliesCount is stored on its own and is not computed from the Replies list.
        /// </summary>
        public int RepliesCount { get; set; }
        public List<CommentModel> Replies { get; set; }

        /// <summary>
        /// The author as a mentionable entity, built from the identity fields.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public FAEntity AuthorIdentity => new FAEntity
        {
            Id = IdentityId,
            Description = IdentityName,
            Photo = IdentityImage,
            Type = IdentityType,
            AccountLevel = IdentityAccountLevel,
        };
    }
}
