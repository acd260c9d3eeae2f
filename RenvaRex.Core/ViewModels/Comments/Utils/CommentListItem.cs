/*
 * Holds the bindable state of one row in a comment list: author, text, media, date, like state,
 * reply loading, and upload and posting progress. Each property backed by a field raises change
 * notification through SetProperty, so the bound view refreshes when it changes. IsReply and
 * LikeLabel are computed, and because LikeLabel has no field of its own, the UserLikes setter
 * raises it as well.
 */
using System.Collections.Generic;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

/// <summary>
/// One row of a comment list: a comment or, when ParentId is set, a reply to one.
/// </summary>
public class CommentListItem : BaseNotifyPropertyChanged
{
    private FAEntity _author;
    private RichText _richText;
    private List<Media> _medias;
    private string _date;
    private bool _isModified;
    private bool _isDeleted;
    private bool _isOwnerBlockedOrSuspended;
    private int _likesCount;
    private bool _userLikes;
    private string _loadRepliesText;
    private bool _hasLoadedReplies;
    private bool _isLoadingReplies;
    private bool _mediaUploadInProgress;
    private bool _failedImageUpload;
    private bool _postInProgress;
    private bool _isHighlighted;

    /// <summary>
    /// Id, ParentId and CreationDate are plain auto-properties, so changing them raises no
    /// notification and bindings to them will not refresh.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// The comment replied to; null for a top-level comment.
    /// </summary>
    public string ParentId { get; set; }

    /// <summary>
    /// A raw numeric creation time, kept beside the text form held in Date.
    /// </summary>
    public long CreationDate { get; set; }

    /// <summary>
    /// A ParentId that is null, empty or only whitespace counts as top-level; for example, " "
    /// gives false.
    /// </summary>
    public bool IsReply => !string.IsNullOrWhiteSpace(ParentId);

    /// <summary>
    /// Menu text for the like action, which turns into unlike once liked.
    /// </summary>
    public string LikeLabel => UserLikes ? "Unlike" : "Like";

    public bool IsHighlighted { get => _isHighlighted; set => SetProperty(ref _isHighlighted, value); }

    public FAEntity Author { get => _author; set => SetProperty(ref _author, value); }

    public RichText RichText { get => _richText; set => SetProperty(ref _richText, value); }

    public List<Media> Medias { get => _medias; set => SetProperty(ref _medias, value); }

    public string Date { get => _date; set => SetProperty(ref _date, value); }

    public bool IsModified { get => _isModified; set => SetProperty(ref _isModified, value); }

    public bool IsDeleted { get => _isDeleted; set => SetProperty(ref _isDeleted, value); }

    public bool IsOwnerBlockedOrSuspended { get => _isOwnerBlockedOrSuspended; set => SetProperty(ref _isOwnerBlockedOrSuspended, value); }

    public int LikesCount { get => _likesCount; set => SetProperty(ref _likesCount, value); }

    public bool UserLikes
    {
        get => _userLikes;
        set
        {
            SetProperty(ref _userLikes, value);
            // LikeLabel is derived from UserLikes, so without this extra notification a bound menu
            // would keep showing "Like" after the user likes the comment.
            RaisePropertyChanged(nameof(LikeLabel));
        }
    }

    public string LoadRepliesText { get => _loadRepliesText; set => SetProperty(ref _loadRepliesText, value); }

    public bool HasLoadedReplies { get => _hasLoadedReplies; set => SetProperty(ref _hasLoadedReplies, value); }

    public bool IsLoadingReplies { get => _isLoadingReplies; set => SetProperty(ref _isLoadingReplies, value); }

    public bool MediaUploadInProgress { get => _mediaUploadInProgress; set => SetProperty(ref _mediaUploadInProgress, value); }

    public bool FailedImageUpload { get => _failedImageUpload; set => SetProperty(ref _failedImageUpload, value); }

    public bool PostInProgress { get => _postInProgress; set => SetProperty(ref _postInProgress, value); }
}
