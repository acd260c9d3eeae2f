/*
 * Holds the display state of one feed post: header and description text, identity image, like,
 * comment and share counters as ready-made text, flags that turn actions and counters on or off,
 * gear and species tag counts, and campaign and ad tracking values. Most properties store through
 * the base class's SetProperty, while the type, counts and tracking ids are plain auto-properties.
 * The constructor keeps the model FeedItem it is given and hands the update callback to the base
 * class. Tag titles are computed on each read from the counts, and equality and hashing depend on
 * Id alone.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.Base;
using MvvmCross.Commands;
using RenvaRex.Core.ViewModels.Home.Common;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    /// <summary>
    /// Lists and sets treat instances as the same post when their Ids match, because Equals and
    /// GetHashCode below use only Id and ignore every other field.
    /// </summary>
    public class FeedPostItem : FAUpdatableItem, IFAItem, IListItem, IFeedItem, ICampaignImpressionTrackableEntity, IImpressionTrackableEntity, IResponseEntity, IId, IAdTrackableEntity, IEntityType
    {
        /// <summary>
        /// AllowShare and AllowActions start enabled; every other flag in this class starts false
        /// until it is set.
        /// </summary>
        private bool _showShareButton = true;
        private bool _allowActions = true;

        private string _id;
        private RichText _header;
        private string _subheader;
        private string _title;
        private RichText _postDescription;
        private bool _liked;
        private Media _identityImage;
        private string _likeCountText;
        private string _commentsCountText;
        private string _sharesCountText;
        private string _commentsSectionTitle;
        private bool _isUploading;
        private IList<CommentListItem> _comments;
        private bool _isSponsored;
        private bool _isIdentityImageSquare;
        private bool _showStaffPickBadge;
        private string _specialActionText;
        private string _subtypeString;
        private string _url;
        private bool _isPinned;
        private bool _allowLikes;
        private bool _allowComments;
        private bool _showLikesCount;
        private bool _showSharesCount;
        /// <summary>
        /// Backing field of ShowCommentsCount.
        /// </summary>
        private bool _showCommensCount;
        private bool _showAnalytics;
        private bool _showAnalyticsVipBadge;
        private bool _isLoadingExtraData;
        private EntityType _identityType;
        private IEnumerable<Media> _highlightedUsersPhotos;
        /// <summary>
        /// Set directly, without SetProperty, unlike the backed properties around it.
        /// </summary>
        public EntityType Type { get; set; }
        /// <summary>
        /// Numeric like count, kept apart from LikesCountText; nothing in this class derives one
        /// from the other.
        /// </summary>
        public int LikeCount { get; set; }

        public string Id
        {
            get => this._id;
            set => SetProperty(ref _id, value);
        }

        public RichText Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        public string Subheader
        {
            get => _subheader;
            set => SetProperty(ref _subheader, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public RichText PostDescription
        {
            get => _postDescription;
            set => SetProperty(ref _postDescription, value);
        }

        public bool Liked
        {
            get => _liked;
            set => SetProperty(ref _liked, value);
        }

        public EntityType IdentityType
        {
            get => _identityType;
            set => SetProperty(ref _identityType, value);
        }

        public Media IdentityImage
        {
            get => _identityImage;
            set => SetProperty(ref _identityImage, value);
        }

        /// <summary>
        /// Stored in _likeCountText; the counter text is assigned ready-made, not formatted here
        /// from LikeCount.
        /// </summary>
        public string LikesCountText
        {
            get => _likeCountText;
            set => SetProperty(ref _likeCountText, value);
        }

        public string CommentsCountText
        {
            get => _commentsCountText;
            set => SetProperty(ref _commentsCountText, value);
        }

        public string SharesCountText
        {
            get => _sharesCountText;
            set => SetProperty(ref _sharesCountText, value);
        }

        /// <summary>
        /// Stored in _commentsSectionTitle.
        /// </summary>
        public string CommentsHeader
        {
            get => _commentsSectionTitle;
            set => SetProperty(ref _commentsSectionTitle, value);
        }

        public bool IsUploading
        {
            get => _isUploading;
            set => SetProperty(ref _isUploading, value);
        }

        public bool IsSponsored
        {
            get => _isSponsored;
            set => SetProperty(ref _isSponsored, value);
        }

        public bool IsIdentityImageSquare
        {
            get => _isIdentityImageSquare;
            set => SetProperty(ref _isIdentityImageSquare, value);
        }

        public bool ShowStaffPickBadge
        {
            get => _showStaffPickBadge;
            set => SetProperty(ref _showStaffPickBadge, value);
        }

        public IList<CommentListItem> Comments
        {
            get => _comments;
            set => SetProperty(ref _comments, value);
        }

        public string SpecialActionText
        {
            get => _specialActionText;
            set => SetProperty(ref _specialActionText, value);
        }

        public string SubtypeString
        {
            get => _subtypeString;
            set => SetProperty(ref _subtypeString, value);
        }

        public bool AllowLikes
        {
            get => _allowLikes;
            set => SetProperty(ref _allowLikes, value);
        }

        public bool AllowComments
        {
            get => _allowComments;
            set => SetProperty(ref _allowComments, value);
        }

        public bool AllowActions
        {
            get => _allowActions;
            set => SetProperty(ref _allowActions, value);
        }

        public bool ShowSharesCount
        {
            get => _showSharesCount;
            set => SetProperty(ref _showSharesCount, value);
        }

        public bool ShowLikesCount
        {
            get => _showLikesCount;
            set => SetProperty(ref _showLikesCount, value);
        }

        public bool ShowCommentsCount
        {
            get => _showCommensCount;
            set => SetProperty(ref _showCommensCount, value);
        }

        /// <summary>
        /// Backed by _showShareButton, which starts true, so sharing stays allowed unless this is
        /// set to false.
        /// </summary>
        public bool AllowShare
        {
            get => _showShareButton;
            set => SetProperty(ref _showShareButton, value);
        }

        public bool ShowAnalytics
        {
            get => _showAnalytics;
            set => SetProperty(ref _showAnalytics, value);
        }

        public bool ShowAnalyticsVipBadge
        {
            get => _showAnalyticsVipBadge;
            set => SetProperty(ref _showAnalyticsVipBadge, value);
        }
        
        public IEnumerable<Media> HighlightedUsersPhotos
        {
            get => _highlightedUsersPhotos;
            set => SetProperty(ref _highlightedUsersPhotos, value);
        }

        public bool IsPinned
        {
            get => _isPinned;
            set => SetProperty(ref _isPinned, value);
        }

        /// <summary>
        /// These tag values are plain auto-properties; FishSpeciesIds is not checked against
        /// FishSpeciesCount here, and only the counts and FishSpecies feed the tag titles below.
        /// </summary>
        public List<string> FishSpeciesIds { get; set; }
        public string FishSpecies { get; set; }
        public int FishSpeciesCount { get; set; }
        public int UsedTackleGearCount { get; set; }
        public bool IsTextOnly { get; set; }
        public bool ShowAnalyticsVipTooltip { get; set; }
        
        /// <summary>
        /// True when either count is above zero, e.g. 0 gear and 2 species gives true; it is true
        /// exactly when GearTagTitle or SpeciesTagTitle is non-null.
        /// </summary>
        public bool HasTags => UsedTackleGearCount > 0 || FishSpeciesCount > 0;
        /// <summary>
        /// With UsedTackleGearCount 3 this formats Strings.XGearUsed with 3; at 0 or below it
        /// returns null.
        /// </summary>
        public string GearTagTitle => UsedTackleGearCount > 0 ? string.Format(Strings.XGearUsed, UsedTackleGearCount) : null;
        /// <summary>
        /// Three cases: a count of 1 returns the FishSpecies text as is, a count of 4 formats
        /// Strings.XFishSpecies with 4, and 0 or below returns null.
        /// </summary>
        public string SpeciesTagTitle => FishSpeciesCount > 0 ? (FishSpeciesCount == 1 ? FishSpecies : string.Format(Strings.XFishSpecies, FishSpeciesCount)) : null;
        
        public bool IsLoadingExtraData
        {
            get => _isLoadingExtraData;
            set => SetProperty(ref _isLoadingExtraData, value);
        }

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        /// <summary>
        /// These plain properties carry the values used by the campaign, impression, response and
        /// ad tracking interfaces the class lists.
        /// </summary>
        public UrlType UrlType { get; set; }
        public string CampaignId { get; set; }
        public string ResponseId { get; set; }
        public string AdAdvertiser { get; set; }
        public AdvertisementType? AdvertisementType { get; set; }
        /// <summary>
        /// The model item passed to the constructor, kept alongside the display values.
        /// </summary>
        public Models.Feed.FeedItem SourceItem { get; set; }

        /// <summary>
        /// Only the source item is stored and the update callback passed to the base; every display
        /// property keeps its default until assigned afterwards.
        /// </summary>
        public FeedPostItem(Models.Feed.FeedItem sourceItem, Action<IFAUpdatableItem> update) : base(update)
        {
            SourceItem = sourceItem;
        }

        /// <summary>
        /// Hashes Id only, to match Equals; a null Id hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Id?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Equality is by Id alone, so a FeedPostWithImageItem and a plain FeedPostItem with the
        /// same Id compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj as FeedPostItem)?.Id == this.Id;
        }
    }
}
