/*
 * Shares a post either as a deep-link text message or by opening the post-creation flow with the
 * post attached as a share. The IPost overload dispatches on runtime type, and a FeedItem is
 * turned into the matching PostBase subtype by copying its fields. The PostBase overload first
 * deals with private posts: it asks the user to make the post public and, on confirmation, loads
 * the post, sets it public and saves it. It then checks publish status through the validator and
 * shares community posts and shares as text, while all others go to the creation flow.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post.Utils;
using static RenvaRex.Core.ViewModels.Post.Utils.PostCreationState;
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Posts
{
    public class SharingHelper : ISharingHelper
    {
        private readonly ISharingPlugin _sharingPlugin;
        private readonly IPostPublishStatusValidator _postPublishStatusValidator;
        private readonly IShareMessageFactory _shareMessageFactory;
        private readonly IPostCreationFlowService _postCreationFlowService;
        private readonly IUserInteraction _userInteraction;
        private readonly IPostService _postService;
        private readonly ILoadingService _loadingService;
        private readonly IFAMvxMessenger _messenger;

        public SharingHelper(ISharingPlugin sharingPlugin,
            IPostPublishStatusValidator postPublishStatusValidator,
            IShareMessageFactory shareMessageFactory,
            IPostCreationFlowService postCreationFlowService,
            IUserInteraction userInteraction,
            
            IPostService postService,
            ILoadingService loadingService,
            IFAMvxMessenger messenger)
        {
            _sharingPlugin = sharingPlugin;
            _postPublishStatusValidator = postPublishStatusValidator;
            _shareMessageFactory = shareMessageFactory;
            _postCreationFlowService = postCreationFlowService;
            _userInteraction = userInteraction;
            _postService = postService;
            _loadingService = loadingService;
            _messenger = messenger;
        }

        public async Task SharePost(IPost post)
        {
            // PostBase is tested before FeedItem. Any other type throws an ArgumentException
            // naming that type.
            if (post is PostBase postDetail)
            {
                await SharePost(postDetail);
            }
            else if (post is FeedItem feedItem)
            {
                await SharePost(feedItem);
            }
            else
            {
                throw new ArgumentException("Parameter post is of type " + post.GetType().Name + " which is not valid for SharePost");
            }
        }

        public async Task SharePost(FeedItem feedItem)
        {
            PostBase postDetail = null;
            // This message is published before conversion, so it is still sent when the type
            // switch below throws.
            _messenger.Publish<FullScreenChangeMessage>(new FullScreenChangeMessage(this, false, true),false);
            // Only these five entity types convert, and any other throws. A FishingSpot also
            // carries the location type description and the map image.
            postDetail = feedItem.Type switch
            {
                EntityType.Catch => new Catch(),
                EntityType.PhotoPost => new GenericPost(),
                EntityType.Location => new FishingSpot
                {
                    LocationType = new IdDescription<int> { Description = feedItem.LocationType },
                    MapImage = feedItem.MapImage
                },
                EntityType.Report => new Report(),
                EntityType.PostShare => new PostShare(),
                _ => throw new Exception($"type {feedItem.Type} is not valid"),
            };
            postDetail.Id = feedItem.Id;
            postDetail.UserId = feedItem.UserId;
            postDetail.IdentityName = feedItem.IdentityName;
            postDetail.IdentityId = feedItem.IdentityId;
            postDetail.IdentityImage = feedItem.IdentityImage;
            postDetail.IdentityType = feedItem.IdentityType;
            postDetail.Type = feedItem.Type;
            postDetail.Title = feedItem.Title;
            postDetail.RichDescription = feedItem.RichDescription;
            postDetail.Media = feedItem.Media;
            postDetail.LocationInfo = feedItem.LocationInfo;
            postDetail.CommunityType = feedItem.CommunityType;
            postDetail.Privacy = feedItem.Privacy;
            // PublishedDate is not copied from the feed item. Published items get the current time
            // as an epoch value, and unpublished items get null.
            postDetail.PublishedDate = feedItem.IsPublished ? DateTime.Now.Epoch() : default(long?);
            
            await SharePost(postDetail);
        }

        public async Task SharePost(PostBase postDetail)
        {
            PostBase postDetailShareable;
            // Only the Private type triggers the prompt, and reading Type requires Privacy to be
            // non-null.
            if (postDetail.Privacy.Type == Privacy.PrivacyType.Private)
            {
                postDetailShareable = await TryMakePostShareable(postDetail);
            }
            else
            {
                postDetailShareable = postDetail;
            }

            // A null result here means the user cancelled the privacy prompt. In that case, as
            // with a failed validation, the method ends without sharing.
            if (postDetailShareable == null || !await _postPublishStatusValidator.ValidatePostPublishedAsync(postDetailShareable))
            {
                return;
            }

            // Sharing from a Community should be deeplinked, not recreated
            // Same goes for shares
            if (postDetailShareable.CommunityType.HasValue || postDetailShareable is PostShare)
            {
                var message = _shareMessageFactory.GetPostMessage(postDetailShareable.Id, postDetailShareable.Type);
                _sharingPlugin.ShareText(message.Message);
            }
            else
            {
                // The config carries the post to share and the navigation source for the new share
                // post.
                PostCreationConfig config = new PostCreationConfig() {PostShare = postDetailShareable, Source = Utilities.Marketing.NavigationSources.POST_SHARE};
                await _postCreationFlowService.StartNewPost(AddPostTypes.Share, config);
            }
        }

        private async Task<PostBase> TryMakePostShareable(PostBase postDetail)
        {
            PostBase postDetailShareable = null;
            // The dialog returns true only for "Change to Public". Cancel leaves the result null.
            if (await _userInteraction.ShowConfirmCancelAsync(
                "In order to share this post, you have to change the privacy settings to public.",
                "Change to Public", Resources.Strings.Cancel, "rounded_aqua_lock", "This Post is Private"))
            {
                // The finally block hides the loading indicator even when the fetch or update
                // throws. The exception still propagates to SharePost's caller.
                try
                {
                    _loadingService.ShowLoading();
                    // The post is reloaded by type and id, so it is the fetched copy, not the
                    // argument, that becomes public, is saved, and is then shared.
                    postDetailShareable = await _postService.GetByIdAsync(postDetail.Type, postDetail.Id);
                    postDetailShareable.Privacy = new Privacy
                    {
                        Type = Privacy.PrivacyType.Public
                    };
                    await _postService.UpdateAsync(postDetailShareable);
                }
                finally
                {
                    _loadingService.HideLoading();
                }
            }

            return postDetailShareable;
        }
    }
}
