/*
 * Converts generic activity summaries into typed activity models, choosing the subtype from the
 * activity type and filling its extra fields from the string metadata dictionary. Every builder
 * starts from CreateActivity, which copies the shared fields, then reads keys that are either
 * required, read straight through the indexer, or optional, guarded by ContainsKey. A missing
 * required key, or a value that int.Parse or bool.Parse rejects, throws out of
 * CreateConcreteActivity to its caller. Mentions become comment or post activities depending on
 * whether a comment id is present, and types with no case pass through untouched.
 */
using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Activity;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Discounts;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils
{
    public class ConcreteActivityFactory : IConcreteActivityFactory
    {
        /// <summary>
        /// Metadata keys read from each activity; the values arrive as strings and are parsed below
        /// into ids, enum numbers or booleans.
        /// </summary>
        private const string ACTIVITY_IDENTITY_IS_AMBASSADOR = "activityIdentityIsAmbassador";
        private const string ACTIVITY_IDENTITY_AMBASSADOR_LEVEL = "activityIdentityAmbassadorLevel";
        private const string ACTIVITY_IDENTITY_IS_VIP = "activityIdentityIsVip";
        private const string ACTIVITY_IDENTITY_ID = "activityIdentityId";
        private const string ACTIVITY_IDENTITY_TYPE = "activityIdentityType";
        private const string ACTIVITY_IDENTITY_NAME = "activityIdentityName";
        private const string POST_ID = "postId";
        private const string POST_TYPE = "postType";
        private const string FA_COMMUNITY_ID = "communityId";
        private const string FA_COMMUNITY_TYPE = "communityType";
        private const string IS_FOLLOWING = "isFollowing";
        private const string COMMENT_ID = "commentId";
        private const string COMMENT_PARENT_ID = "parentCommentId";
        private const string ENTITY_ID = "entityId";
        private const string DISCOUNT_OFFER_TYPE = "discountOfferType";
        private const string DISCOUNT_HAS_EXPIRED = "discountHasExpired";
        private const string DISCOUNT_HAS_COUPONS = "discountHasAvailableCoupons";

        #region IConcreteActivityFactory implementation

        /// <summary>
        /// Routes by activity type to one builder; several types share a builder because they are
        /// read with the same metadata keys. For example, GroupPost and GroupInvitation both yield
        /// a GroupActivity.
        /// </summary>
        public ActivitySummaryModel CreateConcreteActivity(ActivitySummaryModel activity)
        {
            switch (activity.ActivityType)
            {
                case ActivityTypes.Follow:
                case ActivityTypes.Invite:
                case ActivityTypes.FriendJoined:
                    return CreateAnglerActivity(activity);

                case ActivityTypes.Like:
                case ActivityTypes.PublishedPost:
                case ActivityTypes.NewPost:
                case ActivityTypes.FollowingFeedNewSharedPost:
                case ActivityTypes.YourPostWasShared:
                    return CreatePostActivity(activity);

                case ActivityTypes.GroupInvitation:
                case ActivityTypes.GroupJoinAccepted:
                case ActivityTypes.GroupJoinDeclined:
                case ActivityTypes.GroupNewRequest:
                case ActivityTypes.GroupInvitationAccepted:
                case ActivityTypes.GroupInvitationDeclined:
                case ActivityTypes.GroupNewOwner:
                case ActivityTypes.GroupNewAdmin:
                case ActivityTypes.GroupPost:
                case ActivityTypes.GroupNewSharedPost:
                    return CreateGroupActivity(activity);

                case ActivityTypes.FAPageNewAdmin:
                case ActivityTypes.FAPageNewOwner:
                case ActivityTypes.FAPagePost:
                case ActivityTypes.FAPageNewSharedPost:
                    return CreateFAPageActivity(activity);

                case ActivityTypes.Comment:
                case ActivityTypes.CommentLike:
                    return CreateCommentActivity(activity);

                case ActivityTypes.Mention:
                    return CreateMentionActivity(activity);

                case ActivityTypes.Announcement:
                    return CreateAnnouncementActivity(activity);

                case ActivityTypes.Ad:
                    return CreateAdActivity(activity);

                case ActivityTypes.Discount:
                    return CreateDiscountActivity(activity);
            }

            // Types with no case come back as the same instance, not a copy, so their fields stay
            // exactly as the service sent them.
            return activity;
        }

        /// <summary>
        /// Post activities require identity id, identity name, post id and post type, while
        /// identity type, community id and community type are optional. For example, metadata
        /// postType "3" gives PostType (EntityType)3, while a missing postId throws.
        /// </summary>
        public PostActivity CreatePostActivity(ActivitySummaryModel activity)
        {
            var postActivity = CreateActivity<PostActivity>(activity);
            postActivity.ActivityIdentityId = activity.Metadata[ACTIVITY_IDENTITY_ID];
            // An absent identity type stays null rather than becoming the enum's zero value.
            postActivity.ActivityIdentityType = activity.Metadata.ContainsKey(ACTIVITY_IDENTITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[ACTIVITY_IDENTITY_TYPE]) : null;
            postActivity.ActivityIdentityName = activity.Metadata[ACTIVITY_IDENTITY_NAME];
            postActivity.ActivityIdentityAccountLevel = CreateMembershipLevels(activity.Metadata);
            postActivity.PostId = activity.Metadata[POST_ID];
            // Unlike the other type fields, the post type is required here: the indexer throws
            // when postType is missing, and int.Parse throws when the value is not a whole number.
            postActivity.PostType = (EntityType?)int.Parse(activity.Metadata[POST_TYPE]);
            postActivity.CommunityId = activity.Metadata.ContainsKey(FA_COMMUNITY_ID) ? activity.Metadata[FA_COMMUNITY_ID] : null;
            postActivity.CommunityType = activity.Metadata.ContainsKey(FA_COMMUNITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[FA_COMMUNITY_TYPE]) : null;
            return postActivity;
        }

        /// <summary>
        /// Angler activities require identity id, identity name and isFollowing; only the identity
        /// type is optional.
        /// </summary>
        public AnglerActivity CreateAnglerActivity(ActivitySummaryModel activity)
        {
            var anglerActivity = CreateActivity<AnglerActivity>(activity);
            anglerActivity.ActivityIdentityId = activity.Metadata[ACTIVITY_IDENTITY_ID];
            anglerActivity.ActivityIdentityName = activity.Metadata[ACTIVITY_IDENTITY_NAME];
            anglerActivity.ActivityIdentityType = activity.Metadata.ContainsKey(ACTIVITY_IDENTITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[ACTIVITY_IDENTITY_TYPE]) : null;
            anglerActivity.ActivityIdentityAccountLevel = CreateMembershipLevels(activity.Metadata);
            // bool.Parse accepts only "true" or "false" in any letter case, so a value such as "1"
            // throws.
            anglerActivity.IsFollowing = bool.Parse(activity.Metadata[IS_FOLLOWING]);

            return anglerActivity;
        }

        /// <summary>
        /// Group activities require a community id but read post id and post type only when
        /// present, so activities without post keys still build, with null post fields.
        /// </summary>
        public GroupActivity CreateGroupActivity(ActivitySummaryModel activity)
        {
            var groupActivity = CreateActivity<GroupActivity>(activity);
            groupActivity.ActivityIdentityId = activity.Metadata[ACTIVITY_IDENTITY_ID];
            groupActivity.ActivityIdentityName = activity.Metadata[ACTIVITY_IDENTITY_NAME];
            groupActivity.ActivityIdentityType = activity.Metadata.ContainsKey(ACTIVITY_IDENTITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[ACTIVITY_IDENTITY_TYPE]) : null;
            groupActivity.ActivityIdentityAccountLevel = CreateMembershipLevels(activity.Metadata);
            groupActivity.CommunityId = activity.Metadata[FA_COMMUNITY_ID];
            groupActivity.CommunityType = activity.Metadata.ContainsKey(FA_COMMUNITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[FA_COMMUNITY_TYPE]) : null;
            groupActivity.PostId = activity.Metadata.ContainsKey(POST_ID) ? activity.Metadata[POST_ID] : null;
            groupActivity.PostType = activity.Metadata.ContainsKey(POST_TYPE) ? (EntityType?)int.Parse(activity.Metadata[POST_TYPE]) : null;
            return groupActivity;
        }

        /// <summary>
        /// Same required and optional keys as the group builder, producing an FAPageActivity
        /// instead.
        /// </summary>
        private FAPageActivity CreateFAPageActivity(ActivitySummaryModel activity)
        {
            var faPageActivity = CreateActivity<FAPageActivity>(activity);
            faPageActivity.ActivityIdentityId = activity.Metadata[ACTIVITY_IDENTITY_ID];
            faPageActivity.ActivityIdentityName = activity.Metadata[ACTIVITY_IDENTITY_NAME];
            faPageActivity.ActivityIdentityType = activity.Metadata.ContainsKey(ACTIVITY_IDENTITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[ACTIVITY_IDENTITY_TYPE]) : null;
            faPageActivity.ActivityIdentityAccountLevel = CreateMembershipLevels(activity.Metadata);
            faPageActivity.CommunityId = activity.Metadata[FA_COMMUNITY_ID];
            faPageActivity.CommunityType = activity.Metadata.ContainsKey(FA_COMMUNITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[FA_COMMUNITY_TYPE]) : null;
            faPageActivity.PostId = activity.Metadata.ContainsKey(POST_ID) ? activity.Metadata[POST_ID] : null;
            faPageActivity.PostType = activity.Metadata.ContainsKey(POST_TYPE) ? (EntityType?)int.Parse(activity.Metadata[POST_TYPE]) : null;
            return faPageActivity;
        }

        /// <summary>
        /// Comment activities require identity id, identity name and comment id; community, post
        /// and parent comment are optional, so a comment without a parentCommentId key gets a null
        /// CommentParentId.
        /// </summary>
        private CommentActivity CreateCommentActivity(ActivitySummaryModel activity)
        {
            var commentActivity = CreateActivity<CommentActivity>(activity);
            commentActivity.ActivityIdentityId = activity.Metadata[ACTIVITY_IDENTITY_ID];
            commentActivity.ActivityIdentityName = activity.Metadata[ACTIVITY_IDENTITY_NAME];
            commentActivity.ActivityIdentityType = activity.Metadata.ContainsKey(ACTIVITY_IDENTITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[ACTIVITY_IDENTITY_TYPE]) : null;
            commentActivity.ActivityIdentityAccountLevel = CreateMembershipLevels(activity.Metadata);
            commentActivity.CommunityId = activity.Metadata.ContainsKey(FA_COMMUNITY_ID) ? activity.Metadata[FA_COMMUNITY_ID] : null;
            commentActivity.CommunityType = activity.Metadata.ContainsKey(FA_COMMUNITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[FA_COMMUNITY_TYPE]) : null;
            commentActivity.PostId = activity.Metadata.ContainsKey(POST_ID) ? activity.Metadata[POST_ID] : null;
            commentActivity.PostType = activity.Metadata.ContainsKey(POST_TYPE) ? (EntityType?)int.Parse(activity.Metadata[POST_TYPE]) : null;
            commentActivity.CommentId = activity.Metadata[COMMENT_ID];
            commentActivity.CommentParentId = activity.Metadata.ContainsKey(COMMENT_PARENT_ID) ? activity.Metadata[COMMENT_PARENT_ID] : null;
            return commentActivity;
        }

        /// <summary>
        /// Announcements take their id from the generic entityId key and read no identity fields.
        /// </summary>
        private GlobalAnnouncementActivity CreateAnnouncementActivity(ActivitySummaryModel activity)
        {
            var announcementActivity = CreateActivity<GlobalAnnouncementActivity>(activity);
            announcementActivity.AnnouncementId = activity.Metadata[ENTITY_ID];
            return announcementActivity;
        }

        /// <summary>
        /// Discounts also take their id from entityId and, unlike the other builders, read every
        /// identity key only when present, so a discount carrying just entityId still builds.
        /// </summary>
        private DiscountActivity CreateDiscountActivity(ActivitySummaryModel activity)
        {
            var discountActivity = CreateActivity<DiscountActivity>(activity);
            discountActivity.DiscountId = activity.Metadata[ENTITY_ID];
            // A missing offer type falls back to OfferType.Unknown, while the two flags below
            // become null, which keeps an absent flag distinct from false.
            discountActivity.DiscountOfferType = activity.Metadata.ContainsKey(DISCOUNT_OFFER_TYPE) ? (OfferType)int.Parse(activity.Metadata[DISCOUNT_OFFER_TYPE]) : OfferType.Unknown;
            discountActivity.DiscountHasExpired = activity.Metadata.ContainsKey(DISCOUNT_HAS_EXPIRED) ? bool.Parse(activity.Metadata[DISCOUNT_HAS_EXPIRED]) : null;
            discountActivity.DiscountHasAvailableCoupons = activity.Metadata.ContainsKey(DISCOUNT_HAS_COUPONS) ? bool.Parse(activity.Metadata[DISCOUNT_HAS_COUPONS]) : null;            
            discountActivity.ActivityIdentityId = activity.Metadata.ContainsKey(ACTIVITY_IDENTITY_ID) ? activity.Metadata[ACTIVITY_IDENTITY_ID] : null;
            discountActivity.ActivityIdentityName = activity.Metadata.ContainsKey(ACTIVITY_IDENTITY_NAME) ? activity.Metadata[ACTIVITY_IDENTITY_NAME] : null;
            discountActivity.ActivityIdentityType = activity.Metadata.ContainsKey(ACTIVITY_IDENTITY_TYPE) ? (EntityType?)int.Parse(activity.Metadata[ACTIVITY_IDENTITY_TYPE]) : null;
            discountActivity.ActivityIdentityAccountLevel = CreateMembershipLevels(activity.Metadata);
            return discountActivity;
        }

        private AdActivity CreateAdActivity(ActivitySummaryModel activity)
        {
            // Ads carry only the shared fields copied by CreateActivity.
            return CreateActivity<AdActivity>(activity);
        }

        /// <summary>
        /// The presence of commentId alone decides the shape. With it, the comment builder runs and
        /// its required keys apply; without it, the post builder demands postId and postType.
        /// </summary>
        private ActivitySummaryModel CreateMentionActivity(ActivitySummaryModel activity)
        {
            if (activity.Metadata.ContainsKey(COMMENT_ID))
            {
                return CreateCommentActivity(activity);
            }
            return CreatePostActivity(activity);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Copies the fields every activity shares into a new instance of the requested subtype.
        /// Metadata is assigned by reference, so the typed activity and the source summary share
        /// one dictionary.
        /// </summary>
        private T CreateActivity<T>(ActivitySummaryModel activity) where T: ActivitySummaryModel, new()
        {
            var newActivity = new T();
            newActivity.Id = activity.Id;
            newActivity.CreationDate = activity.CreationDate;
            newActivity.ActivityType = activity.ActivityType;
            newActivity.IsNew = activity.IsNew;
            newActivity.IsRead = activity.IsRead;
            newActivity.Title = activity.Title;
            newActivity.Description = activity.Description;
            newActivity.Media1 = activity.Media1;
            newActivity.Media2 = activity.Media2;
            newActivity.Metadata = activity.Metadata;
            newActivity.ResponseId = activity.ResponseId;
            return newActivity;
        }

        /// <summary>
        /// Builds the identity's membership flags, treating each missing key as false or, for the
        /// ambassador level, null. Values that are present must still parse, or the call throws.
        /// </summary>
        private MembershipLevels CreateMembershipLevels(IDictionary<string, string> metadata)
        {
            return new MembershipLevels
            {
                IsAmbassador = metadata.ContainsKey(ACTIVITY_IDENTITY_IS_AMBASSADOR) ? bool.Parse(metadata[ACTIVITY_IDENTITY_IS_AMBASSADOR]) : false,
                IsVIP = metadata.ContainsKey(ACTIVITY_IDENTITY_IS_VIP) ? bool.Parse(metadata[ACTIVITY_IDENTITY_IS_VIP]) : false,
                AmbassadorLevel = metadata.ContainsKey(ACTIVITY_IDENTITY_AMBASSADOR_LEVEL) ? (AmbassadorLevel?)int.Parse(metadata[ACTIVITY_IDENTITY_AMBASSADOR_LEVEL]) : null
            };
        }
        #endregion
    }
}
