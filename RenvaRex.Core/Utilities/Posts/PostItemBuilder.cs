/*
 * Builds display pieces for posts: a rich title, a preview of the first two comments, and count
 * labels for likes, comments and shares. The title text embeds "@{id}" placeholders, and a
 * Mentions list carries an entity for each of those ids. BuildRichTitle picks one of four shapes:
 * the plain name, a "shared a" line for shares, the identity (optionally at a body of water) when
 * there is no community, or a "posted"/"is posting" line aimed at a community. Each count label is
 * an empty string when its count is not positive.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Comments.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.Utilities.Posts
{
    using RenvaRex.Core.Models.Text;

    public class PostItemBuilder : IPostItemBuilder
    {
        protected readonly IPreferences _preferences;
        protected readonly ILog _log;

        public PostItemBuilder(IPreferences preferences, ILog log)
        {
            _preferences = preferences;
            _log = log;
        }

        /// <summary>
        /// isPosting switches the verb to "is posting". canDisplayCommunity only drops the
        /// community from the text, because the community mention is still added whenever a
        /// community exists.
        /// </summary>
        public virtual RichText BuildRichTitle(IPost model, bool isPosting = false, bool canDisplayCommunity = true)
        {
            var richText = new RichText();
            // The plain-name fallback covers a missing identity id or an IdentityType that is not
            // a defined EntityType value. It sets no Mentions.
            if (string.IsNullOrEmpty(model.IdentityId) || !Enum.IsDefined(typeof(EntityType), model.IdentityType))
            {
                richText.Text = model.IdentityName;
            }
            else
            {
                if (model.Type == EntityType.PostShare && model.EmbeddedPostType != null)
                {
                    EntityType postType = model.EmbeddedPostType.Value;
                    bool hasCommunity = model.Community != null;
                    var communityText = hasCommunity && canDisplayCommunity ? " to @{" + model.Community.Id + "}" : "";

                    // A PhotoPost reads as "post", and any other type uses its singularized,
                    // lowercased name. For example, "@{u1} shared a post to @{c9}".
                    string type = postType == EntityType.PhotoPost ? "post" : postType.Singularize(false).ToLower();
                    richText.Text = $"@{{{model.IdentityId}}} shared a {type}{communityText}";

                    richText.Mentions = new List<FAEntity>(
                        GetIdentityMention().Concat(GetCommunityMention(hasCommunity))
                    );
                }
                else if (model.Community == null)
                {
                    var hasBoW = model.LocationInfo?.BodyOfWater != null;
                    var identityText = "@{" + model.IdentityId + "}";
                    // With a body of water, the XatY resource format joins the identity and
                    // body-of-water placeholders. Without one, the text is just the identity
                    // placeholder.
                    richText.Text = hasBoW ? string.Format(Resources.Strings.XatY, identityText, "@{" + model.LocationInfo.BodyOfWater.Id + "}") : identityText;


                    richText.Mentions = new List<FAEntity>(
                        GetIdentityMention().Concat(GetBowMentions(hasBoW))
                    );
                }
                else
                {
                    // A PhotoPost gets no type noun. With isPosting false and a community shown,
                    // that gives "@{u1} posted to @{c9}", while other types get "posted a " plus
                    // the lowercased display name.
                    var tail = isPosting
                        ? model.Type != EntityType.PhotoPost ? "is posting a " + model.Type.GetEnumDisplay().ToLower() : "is posting"
                        : model.Type != EntityType.PhotoPost ? "posted a " + model.Type.GetEnumDisplay().ToLower() : "posted";

                    richText.Text = canDisplayCommunity
                        ? $"@{{{model.IdentityId}}} {tail} to @{{{model.Community.Id}}}"
                        : "@{" + model.IdentityId + "} " + tail;

                    // CommunityType.Value requires CommunityType to be set whenever Community is
                    // non-null. The community mention is included even when canDisplayCommunity
                    // hides it from the text.
                    richText.Mentions = new List<FAEntity>
                    {
                        new FAEntity
                        {
                            Id = model.IdentityId,
                            Description = model.IdentityName,
                            AccountLevel = model.IdentityAccountLevel,
                            Type = model.IdentityType,
                            Photo = model.IdentityImage
                        },
                        new FAEntity
                        {
                            Id = model.Community.Id,
                            Description = model.Community.Description ?? "a Community",
                            Type = model.CommunityType.Value
                        }
                    };
                }
            }

            return richText;

            // These are lazy local iterators. They run only when the List constructor enumerates
            // the concatenation, and the conditional ones yield nothing when their flag is false.
            IEnumerable<FAEntity> GetIdentityMention()
            {
                yield return new FAEntity
                {
                    Id = model.IdentityId,
                    Description = model.IdentityName,
                    AccountLevel = model.IdentityAccountLevel,
                    Type = model.IdentityType,
                    Photo = model.IdentityImage
                };
            }

            IEnumerable<FAEntity> GetCommunityMention(bool hasCommunity)
            {
                if (hasCommunity)
                {
                    yield return new FAEntity()
                    {
                        Id = model.Community.Id,
                        Description = model.Community.Description ?? "a Community",
                        Type = model.CommunityType.Value,
                    };
                }
            }

            IEnumerable<FAEntity> GetBowMentions(bool hasBoW)
            {
                if (hasBoW)
                {
                    yield return new FAEntity()
                    {
                        Id = model.LocationInfo.BodyOfWater.Id,
                        Description = model.LocationInfo.BodyOfWater.Name,
                        Type = EntityType.BodyOfWater
                    };
                }
            }
        }

        protected IList<CommentListItem> BuildCommentsList(IPost model)
        {
            try
            {
                // Only the first two comments are built, and a null Comments gives an empty list.
                // Any exception while building is logged and also yields an empty list instead of
                // propagating.
                return model.Comments?.Take(2)
                    .Select(c => BuildComment(c))
                    .ToList() ?? new List<CommentListItem>();
            }
            catch(Exception e)
            {
                _log.Exception(e);
                return new List<CommentListItem>();
            }
        }

        protected virtual CommentListItem BuildComment(CommentSmall c)
        {
            string contentText = c.Contents?.Text;
            if (string.IsNullOrWhiteSpace(contentText))
            {
                // A comment with no text but at least one media item shows the SharedPhoto string.
                // A comment with neither keeps null content, which appends as nothing.
                if ((c.Media?.Count ?? 0) > 0)
                {
                    contentText = Resources.Strings.SharedPhoto;
                }
            }
            var dateStr = string.Empty;

            // The text starts with the author placeholder and a newline. The author is added to
            // the mentions so that this placeholder has a matching entity, and Date stays an empty
            // string.
            string text = "@{" + c.Author?.Id + "}\n" + contentText;
            var mentions = (c.Contents?.Mentions?.ToList() ?? new List<FAEntity>());
            mentions.Add(c.Author);
            var richText = new RichText
            {
                Text = text,
                Mentions = mentions.AsReadOnly()
            };

            return new CommentListItem
            {
                Author = c.Author,
                RichText = richText,
                CreationDate = c.CreationDate,
                Date = dateStr
            };
        }

        public string BuildLikeCountText(IPost model)
        {
            // When likes are disallowed, the label is hidden entirely, whatever the count.
            if (model.DisallowLikes)
            {
                return string.Empty;
            }

            // The plural suffix applies to every count except exactly 1, so 1 gives "1 like" and 2
            // gives "2 likes". Zero or a negative count returns an empty string.
            string likePlural = model.LikesCount != 1 ? "s" : "";
            return model.LikesCount > 0 ? $"{model.LikesCount.ToKiloFormat()} {Strings.Common_Like.ToLower() + likePlural}" : "";
        }

        public string BuildCommentsCountText(IPost model)
        {
            string commentPlural = model.CommentsCount != 1 ? "s" : "";
            return model.CommentsCount > 0 ? $"{model.CommentsCount.ToKiloFormat()} {Strings.Common_Comment.ToLower() + commentPlural}" : "";
        }

        public string BuildSharesCountText(IPost model)
        {
            string sharesPlural = model.ShareCount != 1 ? "s" : "";
            return model.ShareCount > 0 ? $"{model.ShareCount.ToKiloFormat()} {Resources.Strings.Share.ToLower() + sharesPlural}" : "";
        }
    }
}
