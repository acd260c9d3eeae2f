/*
 * Turns comment models into list items for a comment thread view, and builds local items and
 * models for comments the current user has just written. Each server comment goes through
 * UpdateCommentListItem, which copies counts, dates and flags and then masks author and content.
 * The masking reads IsOwnerBlockedOrSuspended and IsDeleted from the item itself, so those flags
 * must be set before author and content are refreshed. The current user's identity comes from
 * preferences and the membership level service.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Comments;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.StyleManagement;
using RenvaRex.Core.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

public class CommentListItemBuilder : ICommentListItemBuilder
{
    private readonly IPreferences _preferences;
    private readonly IMembershipLevelService _membershipLevel;

    public CommentListItemBuilder(IPreferences preferences, IMembershipLevelService membershipLevel)
    {
        _preferences = preferences;
        _membershipLevel = membershipLevel;
    }

    /// <summary>
    /// Runs lazily as an iterator: the parent's HasLoadedReplies and reply text change only after
    /// the first item is yielded, so a caller reading just the first element sees them unchanged.
    /// </summary>
    public IEnumerable<CommentListItem> BuildItemWithReplies(CommentModel comment)
    {
        var parentItem = BuildItem(comment, null);
        yield return parentItem;

        // A null or empty Replies ends the sequence after the parent, since a lifted comparison
        // against null is false.
        if (!(comment.Replies?.Count > 0))
        {
            yield break;
        }

        // When all replies counted for the comment are already loaded, e.g. RepliesCount 3 with 3
        // in Replies, the parent is marked loaded and its text recomputed to empty; with 5 counted
        // and 3 loaded the text still offers 5.
        if (comment.RepliesCount <= comment.Replies.Count)
        {
            parentItem.HasLoadedReplies = true;
            UpdateLoadRepliesText(parentItem, comment);
        }

        foreach (var reply in comment.Replies)
        {
            yield return BuildItem(reply, comment.Id);
        }
    }

    public CommentListItem BuildItem(CommentModel comment, string parentId)
    {
        CommentListItem listItem = new CommentListItem();
        UpdateCommentListItem(listItem, comment);
        listItem.ParentId = parentId;
        return listItem;
    }

    /// <summary>
    /// Builds an item for content the current user just posted, with the user as author and the
    /// current time as its date; null content leaves RichText and Medias null.
    /// </summary>
    public CommentListItem BuildItem(CommentContent content, string parentId)
    {
        return new CommentListItem
        {
            Author = new FAEntity
            {
                Id = _preferences.UserId,
                Description = $"{_preferences.FirstName} {_preferences.LastName}",
                AccountLevel = _membershipLevel.Levels,
                Photo = _preferences.ProfileMedia,
                Type = EntityType.User
            },
            ParentId = parentId,
            IsModified = true,
            Date = DateTime.UtcNow.Epoch().TimeSinceDateTime(_preferences.UserPreferences.DateFormat.Id),
            RichText = content?.RichText,
            Medias = content?.Media?.ToList()
        };
    }

    /// <summary>
    /// IsReply is true only when parentId has non-whitespace text; medias are copied into a new
    /// list and Replies starts empty.
    /// </summary>
    public CommentModel CreateModel(string postId, string id, RichText richText, List<Media> medias, string parentId)
    {
        CommentModel model = new CommentModel
        {
            Id = id,
            UserId = _preferences.UserId,
            IdentityId = _preferences.UserId,
            IdentityType = EntityType.User,
            IdentityImage = _preferences.ProfileMedia,
            IdentityHandle = _preferences.UserName,
            IdentityAccountLevel = _membershipLevel.Levels,
            IdentityName = _preferences.FirstName + " " + _preferences.LastName,
            CreationDate = DateTime.UtcNow.Epoch(),
            Contents = richText,
            Media = medias != null ? medias.ToList() : null,
            PostId = postId,
            Replies = new List<CommentModel>(),
            IsReply = !string.IsNullOrWhiteSpace(parentId)
        };

        return model;
    }

    public void UpdateContext(CommentListContext commentListContext, RichText postDescription, FAEntity postAuthor, long postCreationDate)
    {
        // A missing description gives empty mentions, and Union then adds the post author unless
        // an equal entity is already mentioned.
        IReadOnlyList<FAEntity> mentions = postDescription?.Mentions ?? new List<FAEntity>();
        mentions = mentions.Union(new List<FAEntity> { postAuthor }).ToList();
        commentListContext.PostDescription = new RichText
        {
            Text = postDescription?.Text ?? string.Empty,
            Mentions = mentions
        };
        commentListContext.PostAuthor = postAuthor;
        // A creation date of zero or less gives an empty date text.
        commentListContext.PostCreationDate = postCreationDate > 0 ? postCreationDate.TimeSinceDateTime(_preferences.UserPreferences.DateFormat.Id) : string.Empty;
    }

    public void UpdateBlockState(CommentListItem item, CommentModel comment, bool isBlocked)
    {
        // The flag is set first because the author and content refresh below read it.
        item.IsOwnerBlockedOrSuspended = isBlocked;
        UpdateAuthorAndContent(item, comment);
    }

    /// <summary>
    /// Only the content is masked here; the author stays, unlike the blocked case.
    /// </summary>
    public void UpdateAsDeleted(CommentListItem comment)
    {
        comment.IsDeleted = true;
        comment.Medias = new List<Media>();
        comment.RichText = new RichText
        {
            Text = Strings.ThisCommentHasBeenDeleted
        };
    }

    public void UpdateAuthorAndContent(CommentListItem listItem, CommentModel comment)
    {
        UpdateCommentAuthor(listItem, comment);
        UpdateCommentContent(listItem, comment);
    }

    private void UpdateCommentListItem(CommentListItem listItem, CommentModel comment)
    {
        if (listItem == null)
        {
            return;
        }

        listItem.Id = comment.Id;
        listItem.IsModified = comment.IsModified;
        listItem.LikesCount = comment.LikesCount;
        listItem.UserLikes = comment.UserLikes;
        listItem.Date = comment.CreationDate.TimeSinceDateTime(_preferences.UserPreferences.DateFormat.Id);
        // A blocked comment or a suspended owner both mask the item the same way.
        listItem.IsOwnerBlockedOrSuspended = comment.IsBlocked || comment.IsOwnerSuspended;
        listItem.IsDeleted = comment.IsDeleted;

        // HasLoadedReplies is still false for a new item, so any RepliesCount above zero produces
        // text here.
        UpdateLoadRepliesText(listItem, comment);
        UpdateAuthorAndContent(listItem, comment);
    }

    private static void UpdateLoadRepliesText(CommentListItem listItem, CommentModel comment)
    {
        // For example RepliesCount 4 on an item not yet loaded fills the format with 4; zero or a
        // loaded item gives an empty string.
        listItem.LoadRepliesText = comment.RepliesCount > 0 && !listItem.HasLoadedReplies ? 
                                   string.Format(Strings.ViewRepliesXFormat, comment.RepliesCount) 
                                   : string.Empty;
    }

    private void UpdateCommentContent(CommentListItem listItem, CommentModel comment)
    {
        // Blocked owners take precedence over deletion for the text, while either state clears the
        // media.
        listItem.Medias = (listItem.IsOwnerBlockedOrSuspended || listItem.IsDeleted) ? new List<Media>() : comment.Media;
        listItem.RichText = listItem.IsOwnerBlockedOrSuspended ? new RichText { Text = Strings.ThisCommentIsNotAvailable } :
                            listItem.IsDeleted ? new RichText { Text = Strings.ThisCommentHasBeenDeleted } : comment.Contents;
    }

    private void UpdateCommentAuthor(CommentListItem listItem, CommentModel comment)
    {
        // A blocked or suspended owner is replaced by a placeholder with empty id and the empty
        // profile image; deleted comments keep their author.
        listItem.Author = listItem.IsOwnerBlockedOrSuspended ? CreateEmptyEntity() : comment.AuthorIdentity;
    }

    private FAEntity CreateEmptyEntity()
    {
        return new FAEntity
        {
            Id = string.Empty,
            Description = string.Empty,
            Photo = StyleManager.EmptyProfileImageName,
            Type = EntityType.User
        };
    }
}
