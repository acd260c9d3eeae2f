/*
 * Fetches the full post behind a comment thread from the service that owns its entity type.
 * GetPostDetails picks a per-type method by EntityType. Most of these methods go through GetData,
 * which checks connectivity, awaits the service's JResponse and turns a failed status into an
 * exception. GetPostDetails catches every such exception, logs it through the core services and
 * returns null, so callers see null both for types with no loader and for any failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using Strings = RenvaRex.Core.Resources.Strings;

namespace RenvaRex.Core.ViewModels.Comments.Utils
{
    public class CommentPostLoader : ICommentPostLoader
    {
        private readonly ICatchService _catchService;
        private readonly IPostedLocationsService _postedLocationsService;
        private readonly IReportsService _reportsService;
        private readonly IPhotoPostService _photoPostService;
        private readonly IAdvertisementService _advertisementService;
        private readonly ICoreServices _coreServices;

        public CommentPostLoader(ICoreServices coreServices, ICatchService catchService, IPostedLocationsService postedLocationsService, IReportsService reportsService, IPhotoPostService photoPostService,
            IAdvertisementService advertisementService)
        {
            _coreServices = coreServices;
            _catchService = catchService;
            _postedLocationsService = postedLocationsService;
            _reportsService = reportsService;
            _photoPostService = photoPostService;
            _advertisementService = advertisementService;
        }

        public async Task<PostBase> GetPostDetails(string postId, EntityType postType, CancellationToken cancellationToken)
		{
            try
            {
            PostBase result = null;
            switch (postType)
            {
                // Follow, Comment and Reply have no loadable post, so result stays null and null
                // is returned without any service call.
                case EntityType.Follow:
                case EntityType.Comment:
                case EntityType.Reply:
                    break;

                case EntityType.Catch:
                    result = await GetCatchDetails(postId, cancellationToken);
                    break;

                case EntityType.PhotoPost:
                    result = await GetPhotoPostDetail(postId, cancellationToken);
                    break;

                case EntityType.Location:
                    result = await GetLocationDetail(postId, cancellationToken);
                    break;

                case EntityType.Report:
                    result = await GetReportDetail(postId, cancellationToken);
                    break;

                case EntityType.Advertisement:
                    result = await GetAdvertisementDetail(postId, cancellationToken);
                    break;

                default:
                    break;
            }
	   
	            return result; // return the final result
            }

            catch (Exception e)
            {
                // No-network exceptions and service failures are handled the same way here: they
                // are logged, and the caller only gets null.
                _coreServices.Log.Exception(e);
                return null;
            }
        }

        public async Task<PostBase> GetCatchDetails(string postId, CancellationToken cancellationToken)
        {
            return await GetData(() => _catchService.GetCatchDetails(postId, cancellationToken));
        }

        public async Task<PostBase> GetLocationDetail(string postId, CancellationToken cancellationToken)
        {
            return await GetData(() => _postedLocationsService.GetLocationDetail(postId, cancellationToken));
        }

        public async Task<PostBase> GetReportDetail(string postId, CancellationToken cancellationToken)
        {
            return await GetData(() => _reportsService.GetReportDetail(postId, cancellationToken));
        }

        public async Task<PostBase> GetPhotoPostDetail(string postId, CancellationToken cancellationToken)
        {
            return await GetData(() => _photoPostService.GetPhotoPostAsync(postId, cancellationToken));
        }

        public async Task<PostBase> GetAdvertisementDetail(string postId, CancellationToken cancellationToken)
        {
            // Returns the advertisement service's result as it is, without the connectivity check
            // or the response status check that GetData applies to the other types.
            return await _advertisementService.GetAdvertisementDetail(postId, cancellationToken);
        }

        /// <summary>
        /// The request is passed as a delegate so that it starts only after the connectivity check
        /// passes. Each caller's JResponse result type must be assignable to PostBase for that
        /// caller's return.
        /// </summary>
        protected async Task<T> GetData<T>(Func<Task<JResponse<T>>> func)
        {
            if (!_coreServices.Networking.IsInternetConnected)
            {
                // Thrown before any request, with the localized no-network message; GetPostDetails
                // catches it like any other failure.
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
            }

            JResponse<T> catchResponse = await func.Invoke();
            // Only ResponseStatus.Failed counts as an error; any other status returns Result as it
            // is.
            if (catchResponse.Status == ResponseStatus.Failed)
                throw new Exception(catchResponse.ErrorMessage);

            return catchResponse.Result;
        }
    }
}
