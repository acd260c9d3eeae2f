/*
 * Wraps the angler API's endpoints for profiles, search, friend discovery, invitations, follows,
 * blocking and recommendations. Most methods build a URL on BASE_ADDRESS_ANGLERAPI and make one
 * call through the shared _restApiService. GetUserFollowingAsync instead picks one of three
 * paginated follow lookups by entity type and turns its result into a single IFollowableEntity
 * list. Paged methods hand the caller's token to GetPaginated and return the token found in the
 * response headers, which the caller passes back to fetch the next page. ToggleFollowAsync,
 * InviteToGroup and RemoveRecommendation return true once the awaited call finishes, so their
 * value carries nothing from the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.InterfaceServices;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.ReportIssue;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Services
{
    public class AnglersService : BaseRestApiService, IAnglersService
    {
        public AnglersService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restApiService, jsonService) { }

        public async Task<AnglerDetailModel> GetUserProfile(string userId, CancellationToken cancellationToken)
        {
            // userId goes into the path unencoded, whereas the username lookup below URL-encodes
            // its value, so a username containing a space or '/' stays inside one path segment.
            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/anglers/{userId}/profile";
            var (data, _) = await _restApiService.Get<AnglerDetailModel>(url, null, true, cancellationToken);
            
            return data;
        }

        public async Task<AnglerDetailModel> GetUserProfileByUsername(string username, CancellationToken cancellationToken)
        {
            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/anglers/{WebUtility.UrlEncode(username)}/profile";
            var (data, _) = await _restApiService.Get<AnglerDetailModel>(url, null, true, cancellationToken);
            
            return data;
        }

        public async Task<(IEnumerable<AnglerSummaryModel>, string)> SearchAnglers(string searchText, string excludeMembersOf, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // Only searchText is URL-encoded; excludeMembersOf is inserted as given. The page size
            // and token go to GetPaginated rather than into this query string.
            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/anglers?searchterm={WebUtility.UrlEncode(searchText)}&excludeMembersOf={excludeMembersOf}";
            var (data, headers) = await _restApiService.GetPaginated<IEnumerable<AnglerSummaryModel>>(url, numberOfItems, 0, paginationToken, null, true, cancellationToken);

            // headers.PaginationToken is the token for the following page, returned next to the
            // results.
            return (data, headers.PaginationToken);
        }

        /// <summary>
        /// The Facebook access token is posted as the body; the server answers with the app's
        /// anglers among the user's Facebook friends. A failed call throws ApiServiceException, so
        /// the response handed back is always a successful one.
        /// </summary>
        public async Task<JResponse<IList<AnglerSummaryModel>>> GetAnglersFromFacebook(string facebookAccessToken, bool excludeFollowings, string excludeMembersOf, CancellationToken cancellationToken)
        {
            // The bool is written by string interpolation, so excludeFollowings true becomes
            // excludeFollowings=True in the query.
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/anglers/list-from-facebook?excludeFollowings={excludeFollowings}&excludeMembersOf={excludeMembersOf}";
            var (data, _) = await _restApiService.Post<IList<AnglerSummaryModel>, string>(url, facebookAccessToken, null, true, cancellationToken);

            return new JResponse<IList<AnglerSummaryModel>>
            {
                Status = ResponseStatus.Success,
                Result = data,
                FromURL = url
            };
        }

        public async Task<IList<ContactAnglerSummaryModel>> GetAnglersFromContacts(IEnumerable<string> phonesAndEmails, bool includeFollowed, string excludeMembersOf, CancellationToken cancellationToken)
        {
            // A null collection makes ?.Any() give null, which ?? turns into false, as an empty
            // one does directly; both return an empty list without calling the server.
            if (phonesAndEmails?.Any() ?? false)
            {
                var url = $"{BASE_ADDRESS_ANGLERAPI}api/anglers/list-from-contacts?includesFollowing={includeFollowed}&excludeMembersOf={excludeMembersOf}";
                var (data, _) = await _restApiService.Post<IList<ContactAnglerSummaryModel>, IEnumerable<string>>(url, phonesAndEmails, null, true, cancellationToken);

                return data;
            }

            return [];
        }
        
        public async Task<IEnumerable<FeedItemEntity>> GetRecommendedAnglers(int numberOfItems, IEnumerable<string> emailsAndPhones, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/anglers/recommendations?numberOfItems={numberOfItems}";
            // Unlike the contacts and invitation methods, emailsAndPhones is passed to Post
            // without a null or emptiness check.
            var (data, _) = await _restApiService.Post<IEnumerable<FeedItemEntity>, IEnumerable<string>>(url, emailsAndPhones, null, true, cancellationToken);

            return data;
        }

        public async Task<bool> SendInvitations(string message, InviteContext inviteContext, string contextId, IEnumerable<string> emailsAndPhones, CancellationToken cancellationToken)
        {
            // Null or empty recipients end the method with false and no request; false is returned
            // only in that case.
            if (emailsAndPhones?.Any() ?? false)
            {
                // The recipients become the single element of an outer list, so the posted payload
                // is a list holding one collection rather than the collection itself.
                var payload = new List<IEnumerable<string>>
                {
                    emailsAndPhones
                };

                var additionalParams = string.Empty;

                // Only the Group context adds a groupId, and for other contexts contextId is
                // ignored. With contextId g1 the query ends in
                // &groupId=g1&includesContactName=true; the message is URL-encoded, but contextId
                // is not.
                if(inviteContext == InviteContext.Group)
                    additionalParams = "&groupId=" + contextId;

                var url = $"{BASE_ADDRESS_ANGLERAPI}api/anglers/invitations?text={WebUtility.UrlEncode(message)}{additionalParams}&includesContactName=true";
                await _restApiService.Post<IList<IEnumerable<string>>, object>(url, payload, null, true, cancellationToken);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Delegates with InviteContext.None and a null contextId, so no groupId is added to the
        /// query.
        /// </summary>
        public async Task<bool> SendInvitations(string message, IEnumerable<string> emailsAndPhones, CancellationToken cancellationToken)
        {
            return await SendInvitations(message, InviteContext.None, null, emailsAndPhones, cancellationToken);
        }

        public async Task<bool> InviteToGroup(string userId, string groupId, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/groups/{groupId}/members/{userId}";
            // The group and user ids travel only in the path, and nothing is read from the
            // response.
            await _restApiService.Post<object>(url, null, true, cancellationToken);

            return true;
        }

        public async Task<string> ReportAnglerIssue(string userId, int reportReasonType, string reason, CancellationToken cancellationToken)
        {
            var payload = new ReportIssuePayload
            {
                ReportType = reportReasonType,
                Text = reason
            };

            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/users/{userId}/report";
            var (data, _) = await _restApiService.Post<string, ReportIssuePayload>(url, payload, null, true, cancellationToken);

            return data;
        }

        public async Task<bool> ToggleFollowAsync(string anglerId, bool followFlag, CancellationToken cancellationToken)
        {
            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/anglers/{anglerId}/follow";

            // A true followFlag sends DELETE to the follow route and false sends POST, so callers
            // pass true to stop following and false to start.
            if (followFlag)
                await _restApiService.Delete<object>(url, null, true, cancellationToken);
            else 
                await _restApiService.Post<object>(url, null, true, cancellationToken);

            return true;
        }

        public async Task<(IList<IFollowableEntity>, string)> GetUserFollowingAsync(EntityType entityType, string userId, string searchTerm, string excludeMembersOf, int numberItems, string paginationToken, CancellationToken cancellationToken)
        {
            // These defaults are what an unhandled entity type returns: an empty list and an empty
            // token.
            IList<IFollowableEntity> models = new List<IFollowableEntity>();
            var paginationNext = string.Empty;

            switch (entityType)
            {
                case EntityType.BodyOfWater:
                    var (bows, paginationTokenBody) = await GetUserFollowingBodiesOfWaterAsync(userId, searchTerm, numberItems, paginationToken, cancellationToken);
                    // A null result becomes an empty list. Cast checks each item while ToList
                    // enumerates it, so a model that does not implement IFollowableEntity throws
                    // InvalidCastException.
                    models = bows?.Cast<IFollowableEntity>().ToList() ?? new List<IFollowableEntity>();
                    paginationNext = paginationTokenBody;
                    break;
                
                case EntityType.FishSpecies:
                    var (species, paginationTokenSpecies) = await GetUserFollowingFishSpeciesAsync(userId, searchTerm, numberItems, paginationToken, cancellationToken);
                    models = species?.Cast<IFollowableEntity>().ToList() ?? new List<IFollowableEntity>();
                    paginationNext = paginationTokenSpecies;
                    break;
                
                case EntityType.User:
                    // Only the angler lookup takes excludeMembersOf; the other two branches ignore
                    // it.
                    var (anglers, paginationTokenAnglers) = await GetUserFollowingAnglersAsync(userId, searchTerm, excludeMembersOf, numberItems, paginationToken, cancellationToken);
                    models = anglers?.Cast<IFollowableEntity>().ToList() ?? new List<IFollowableEntity>();
                    paginationNext = paginationTokenAnglers;
                    break;

                default:
                    break;
            }

            return (models, paginationNext);
        }

        public async Task<(IEnumerable<AnglerSummaryModel>, string)> GetUserFollowingAnglersAsync(string userId, string searchTerm, string excludeMembersOf, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // Followed anglers live under api/anglers, while followed species and bodies of water
            // in the next two methods live under api/users. searchTerm is URL-encoded here,
            // excludeMembersOf is not.
            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/anglers/{userId}/followed/anglers?search={WebUtility.UrlEncode(searchTerm)}&excludeMembersOf={excludeMembersOf}";
            var (data, headers) = await _restApiService.GetPaginated<IEnumerable<AnglerSummaryModel>>(url, numberOfItems, 0, token, null, true, cancellationToken);
            
            return (data, headers.PaginationToken);
        }

        public async Task<(IEnumerable<FishSpeciesSummaryModel>, string)> GetUserFollowingFishSpeciesAsync(string userId, string searchTerm, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/users/{userId}/fishspecies?search={WebUtility.UrlEncode(searchTerm)}";
            // The page is read as an IList and returned through the IEnumerable tuple element.
            var (data, headers) = await _restApiService.GetPaginated<IList<FishSpeciesSummaryModel>>(url, numberOfItems, 0, token, null, true, cancellationToken);
            
            return (data, headers.PaginationToken);
        }

        public async Task<(IEnumerable<BodyOfWaterSummaryModel>, string)> GetUserFollowingBodiesOfWaterAsync(string userId, string searchTerm, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/users/{userId}/bodiesofwater?search={WebUtility.UrlEncode(searchTerm)}";
            var (data, headers) = await _restApiService.GetPaginated<IList<BodyOfWaterSummaryModel>>(url, numberOfItems, 0, token, null, true, cancellationToken);
            
            return (data, headers.PaginationToken);
        }

        public async Task<(IEnumerable<AnglerSummaryModel>, string)> GetUserFollowerAnglersAsync(string userId, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // The followers list has no search or exclusion parameters; only the page size and
            // token vary.
            var url = $"{base.BASE_ADDRESS_ANGLERAPI}api/anglers/{userId}/followers";
            var (data, headers) = await _restApiService.GetPaginated<IEnumerable<AnglerSummaryModel>>(url, numberOfItems, 0, token, null, true, cancellationToken);
            
            return (data, headers.PaginationToken);
        }

        public async Task BlockUser(string userId, CancellationToken cancellationToken)
        {
            // Blocking and unblocking share this URL: POST here blocks and DELETE in UnblockUser
            // lifts the block.
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/anglers/{userId}/blocked";
            await _restApiService.Post<object>(url, null, true, cancellationToken);
        }

        public async Task UnblockUser(string userId, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/anglers/{userId}/blocked";
            await _restApiService.Delete<object>(url, null, true, cancellationToken);
        }

        public async Task<bool> RemoveRecommendation(EntityType entityType, string entityId, CancellationToken cancellationToken)
        {
            // The route segment comes from the entity type's plural route string, the same helper
            // AdminLogService uses for point-of-interest routes.
            var urlEntityType = entityType.ToPluralRouteString();

            var url = $"{BASE_ADDRESS_ANGLERAPI}api/anglers/recommendations/{urlEntityType}/{entityId}";
            await _restApiService.Delete<object>(url, null, true, cancellationToken);
            
            return true;
        }
    }
}
