/*
 * Client for the post endpoints of the general API, built on the inherited RestApiService. Each
 * method builds a URL from FA_GENERAL_API_URL, usually with a plural route segment from the entity
 * type, and makes one request with ignoreNoAuth set. Reads pick a concrete model type to
 * deserialize into. Writes map the post to a matching submit payload. List calls pass through the
 * ad or pagination headers that come back with the response body.
 */
using System.Web;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Analytics;
using RenvaRex.Core.Models.Post.GenericPosts;
using RenvaRex.Core.Models.Post.PostReport;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Models.ReportIssue;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;
using ReportPostIssue = RenvaRex.Core.Models.Post.ReportPostIssue;


namespace RenvaRex.Core.Services;

#nullable enable
public class PostService : BaseRestApiService, IPostService
{
    public PostService(INetworking networking,
        IJsonService jsonService, IRestApiService restApiService) :
        base(networking, restApiService, jsonService)
    {
    }
    
    public async Task<PostAnalytics?> GetPostAnalyticsAsync(EntityType entityType, string postId, CancellationToken cancellationToken)
    {
        // The route always uses the generic posts analytics path, so entityType does not affect
        // the request.
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}"+"api/analytics/posts/"+postId;

        var result = await RestApiService.Get<PostAnalytics>(resource, ignoreNoAuth: true, cancellationToken: cancellationToken);

        // Item1 is the deserialized body; the second tuple item carries the response headers, as
        // the deconstructing calls below show.
        return result.Item1;
    }

    public async Task<bool> ToggleLikeAsync(EntityType entityType, string postId, bool likeFlag, CancellationToken cancellationToken)
    {
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{entityType.ToPluralRouteString()}/{postId}/like";

        // The like and unlike calls use the same URL: POST when likeFlag is true, DELETE when it
        // is false.
        var result = likeFlag ? await RestApiService.Post<bool>(resource, ignoreNoAuth: true, cancellationToken: cancellationToken) : await RestApiService.Delete<bool>(resource, ignoreNoAuth: true, cancellationToken: cancellationToken);

        return result.Item1;
    }

    public async Task<string> ReportPostIssue(ReportPostIssue postIssue, CancellationToken cancellationToken)
    {
       var  postIssueRequest = new ReportIssuePayload
       {
           ReportType = postIssue.ReportType,
           Text = postIssue.Text
       };
       
       // The numeric PostType is cast to EntityType only to choose the plural route segment.
       var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{((EntityType)postIssue.PostType).ToPluralRouteString()}/{postIssue.PostId}/report";
 
       var result = await RestApiService.Post<string,ReportIssuePayload>(resource, postIssueRequest, ignoreNoAuth: true, cancellationToken: cancellationToken);

        return result.Item1!;
    }

    public async Task<PostBase?> GetByIdAsync(EntityType entityType, string postId, CancellationToken token)
    {
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{entityType.ToPluralRouteString()}/{postId}";

        PostBase? post = null;

        // The entity type decides which concrete model the response is deserialized into. Any type
        // not listed leaves post null, and null is returned.
        switch (entityType)
        {
            case EntityType.Catch:

                var catchResult = await RestApiService.Get<Models.Post.Catch>(resource, ignoreNoAuth: true, cancellationToken: token);
                post = catchResult.Item1;
                break;

            case EntityType.Location:

                var fishingSpotResult = await RestApiService.Get<FishingSpot>(resource, ignoreNoAuth: true, cancellationToken: token);
                post = fishingSpotResult.Item1;
                break;

            case EntityType.Report:

                var reportResult = await RestApiService.Get<Report>(resource, ignoreNoAuth: true, cancellationToken: token);
                post = reportResult.Item1;
                break;

            case EntityType.PhotoPost:

                var photoResult = await RestApiService.Get<PhotoPost>(resource, ignoreNoAuth: true, cancellationToken: token);
                post = photoResult.Item1;
                break;

            case EntityType.PostShare:

                var sharedResult = await RestApiService.Get<PostShare>(resource, ignoreNoAuth: true, cancellationToken: token);
                post = sharedResult.Item1;
                break;

            case EntityType.Advertisement:

                var advertisementResult = await RestApiService.Get<GenericPost>(resource, ignoreNoAuth: true, cancellationToken: token);
                post = advertisementResult.Item1;
                break;
        }

        // Builds BodyOfWater from LocationInfo. The latitude and longitude fall back from the body
        // of water's own coordinates to the post's coordinates, then to 0. For example, if the
        // body of water has no coordinates and the post's coordinates are (45.1, -93.2), those are
        // used; if neither is set, the result is (0, 0).
        var bow = post?.LocationInfo?.BodyOfWater; 
        if (bow != null)
        {
            post.BodyOfWater = new IdDescriptionWithLocation<string>
            {
                Id = bow.Id,
                Description = bow.Name,
                Latitude = bow.Coordinates?.Latitude ?? post.LocationInfo.Coordinates?.Latitude ?? 0,
                Longitude = bow.Coordinates?.Longitude ?? post.LocationInfo.Coordinates?.Longitude ?? 0
            };
        }

        return post;
    }

    public async Task<string> AddAsync(PostBase post, CancellationToken token)
    {
        // Each supported post type is mapped to its submit payload, with the post cast to the
        // matching model. Any other type gives a null payload, which is still passed to Post
        // below.
        PostSubmitPayload? postRequest = post.Type switch
        {
            EntityType.Catch => new CatchSubmitPayload(post as Models.Post.Catch),
            EntityType.Location => new FishingSpotSubmitPayload(post as FishingSpot),
            EntityType.Report => new FishingReportSubmitPayload(post as Report),
            EntityType.PhotoPost => new GenericPostSubmitPayload(post as PhotoPost),
            EntityType.PostShare => new PostShareSubmitPayload(post as PostShare),
            _ => null
        };
        // Write routes call ToPluralRouteString with true, while the read routes use the default.
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{post.Type.ToPluralRouteString(true)}";
        // The response is not read.
        await RestApiService.Post<object,PostSubmitPayload>(resource, postRequest, ignoreNoAuth: true, cancellationToken: token);
        
        return "";
    }

    public async Task<bool> UpdateAsync(PostBase post, CancellationToken token)
    {
        // Uses the same type-to-payload mapping as AddAsync.
        PostSubmitPayload? postRequest = post.Type switch
        {
            EntityType.Catch => new CatchSubmitPayload(post as Models.Post.Catch),
            EntityType.Location => new FishingSpotSubmitPayload(post as FishingSpot),
            EntityType.Report => new FishingReportSubmitPayload(post as Report),
            EntityType.PhotoPost => new GenericPostSubmitPayload(post as PhotoPost),
            EntityType.PostShare => new PostShareSubmitPayload(post as PostShare),
            _ => null
        };
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{post.Type.ToPluralRouteString(true)}";
        // The PUT goes to the collection route, not to a route with an id, so the payload is the
        // only thing that identifies the post.
        await RestApiService.Put<object,PostSubmitPayload>(resource, postRequest, ignoreNoAuth: true, cancellationToken: token);

        return true;
    }

    public async Task<bool> DeleteAsync(EntityType entityType, string postId, CancellationToken token)
    {

        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{entityType.ToPluralRouteString(true)}/{postId}";
        // The response is discarded, and true is returned once the awaited call completes.
        await RestApiService.Delete<object>(resource, ignoreNoAuth: true, cancellationToken: token);
        return true;
    }

    public async Task<object> BlockAsync(string postId, CancellationToken cancellationToken)
    {
        // Blocking always uses the generic posts route, whatever the entity type, and sends a PUT
        // with no body.
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/posts/{postId}/blocked";

        var result = await RestApiService.Put<object,object>(resource, null, ignoreNoAuth: true, cancellationToken: cancellationToken);

        return result.Item1;
    }

    public async Task<(IList<TackleGearProduct> result, AdResponseHeaders adHeaders)> GetGearByPost(string postId, CancellationToken cancellationToken)
    {
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/posts/{postId}/tacklegear";

        var (products, responseHeaders) = await RestApiService.Get<IList<TackleGearProduct>>(resource, ignoreNoAuth: true, cancellationToken: cancellationToken);
        
        // Only ResponseId and AdsPlacementIndex from the response headers are copied into the
        // returned AdResponseHeaders.
        return (products, new AdResponseHeaders(responseHeaders.ResponseId, responseHeaders.AdsPlacementIndex));
    }
    
    public async Task<(IList<FishSpeciesSummaryModel> result, AdResponseHeaders adHeaders)> GetSpeciesByPost(string postId, CancellationToken cancellationToken)
    {
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/posts/{postId}/fishspecies";
                
        var (species, responseHeaders) = await RestApiService.Get<IList<FishSpeciesSummaryModel>>(resource, ignoreNoAuth: true, cancellationToken: cancellationToken);
        
        // The headers are repackaged the same way as in GetGearByPost.
        return (species, new AdResponseHeaders(responseHeaders.ResponseId, responseHeaders.AdsPlacementIndex));
    }

    public async Task<IList<PostEntity>> GeEntitiesToReviewAsync(string postId, EntityType entityType, CancellationToken cancellationToken)
    {
        // The response headers are discarded; only the list of reviewable entities is returned.
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{entityType.ToPluralRouteString()}/{postId}/reviewable-entities";

        var (entities, _) = await RestApiService.Get<IList<PostEntity>>(resource, ignoreNoAuth: true, cancellationToken: cancellationToken);

        return entities;
    }
    
    public async Task<(IList<AnglerSummaryModel> result, string? pToken)> GetPostLikes(string postId, EntityType postType, int numberOfItems, string? token, CancellationToken cancellationToken)
    {
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{postType.ToPluralRouteString()}/{postId}/likers"; 
    
        // numberOfItems sets the page size, and token is the cursor from the previous page. The
        // PaginationToken returned here is passed back as token to fetch the next page of likers.
        var (likers, responseHeaders) = await RestApiService.GetPaginated<IList<AnglerSummaryModel>>(resource, numberOfItems, 0, token, ignoreNoAuth: true, cancellationToken: cancellationToken);
        
        return (likers, responseHeaders.PaginationToken);
    }

    public async Task<(IList<AnglerSummaryModel> result, string? pToken)> GetPostShares(string postId, EntityType postType, int numberOfItems, string? token, CancellationToken cancellationToken)
    {
        var resource = $"{HttpConstants.FA_GENERAL_API_URL}api/{postType.ToPluralRouteString()}/{postId}/sharers";

        // Pages through sharers the same way GetPostLikes pages through likers.
        var (sharers, responseHeaders) = await RestApiService.GetPaginated<IList<AnglerSummaryModel>>(resource, numberOfItems, 0, token, ignoreNoAuth: true, cancellationToken: cancellationToken);

        return (sharers, responseHeaders.PaginationToken);
    }
}
