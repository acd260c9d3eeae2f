/*
 * Fetches paged lists of what a user follows (bodies of water, fish species or anglers) and of who
 * follows the user. GetUserFollowingAsync dispatches on the entity type, widens the typed list to
 * IFollowableEntity and passes the next-page token through. Angler lists use the inherited
 * GetPaginatedData with relative URLs. Fish species and bodies of water call absolute URLs through
 * IRestApiService.GetPaginated, which reads the token from the response headers.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public class FollowServiceNew : ApiService, IFollowServiceNew
    {
        private readonly IRestApiService _restApiService;
        public FollowServiceNew(INetworking networking, IRestService restService, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restService, jsonService)
        {
            _restApiService = restApiService;
        }

        public async Task<(IList<IFollowableEntity>, string)> GetUserFollowingAsync(EntityType entityType, string userId, string searchTerm, string excludeMembersOf, int numberItems, string paginationToken, CancellationToken cancellationToken)
        {
            // An empty list and an empty token are returned for any entity type the switch does
            // not handle.
            IList<IFollowableEntity> entities = new List<IFollowableEntity>();
            var nextToken = string.Empty;

            switch (entityType)
            {
                case EntityType.BodyOfWater:
                    (var bodiesOfWater, var bodiesOfWaterToken) = await GetUserFollowingBodiesOfWaterAsync(userId, searchTerm, numberItems, paginationToken, cancellationToken);
                    // A null list from the service becomes an empty list, so this method always
                    // returns a non-null collection.
                    entities = bodiesOfWater?.Cast<IFollowableEntity>()?.ToList() ?? new List<IFollowableEntity>();
                    nextToken = bodiesOfWaterToken;
                    break;
                case EntityType.FishSpecies:
                    (var fishSpecies, var fishSpeciesToken) = await GetUserFollowingFishSpeciesAsync(userId, searchTerm, numberItems, paginationToken, cancellationToken);
                    entities = fishSpecies?.Cast<IFollowableEntity>()?.ToList() ?? new List<IFollowableEntity>();
                    nextToken = fishSpeciesToken;
                    break;
                case EntityType.User:
                    (var anglers, var anglersToken) = await GetUserFollowingAnglersAsync(userId, searchTerm, excludeMembersOf, numberItems, paginationToken, cancellationToken);
                    entities = anglers?.Cast<IFollowableEntity>()?.ToList() ?? new List<IFollowableEntity>();
                    nextToken = anglersToken;
                    break;
            }

            return (entities, nextToken);
        }

        public Task<(IList<AnglerSummaryModel>, string)> GetUserFollowingAnglersAsync(string userId, string searchTerm, string excludeMembersOf, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // Only the search term is URL-encoded; userId and excludeMembersOf go in raw. Because
            // this URL already has a query, GetPaginatedData joins token and numberOfItems with
            // "&".
            string url = $"angler/followedby?followerId={userId}&search={WebUtility.UrlEncode(searchTerm)}&excludeMembersOf={excludeMembersOf}";

            return GetPaginatedData<IList<AnglerSummaryModel>>(url, numberOfItems, token, cancellationToken);
        }

        public async Task<(IList<FishSpeciesSummaryModel>, string)> GetUserFollowingFishSpeciesAsync(string userId, string searchTerm, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            var url = "https://general.example/api/users/" + userId + "/fishspecies?search=" + WebUtility.UrlEncode(searchTerm);
            (var species, var headers) = await _restApiService.GetPaginated<IList<FishSpeciesSummaryModel>>(url, numberOfItems, 0, token, paginationTokenRequired: true, cancellationToken: cancellationToken);

            // The next-page token comes from the response headers, not from the body.
            return (species, headers.PaginationToken);
        }

        public async Task<(IList<BodyOfWaterSummaryModel>, string)> GetUserFollowingBodiesOfWaterAsync(string userId, string searchTerm, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // Follows the fish-species call exactly; only the path segment and the result type
            // differ.
            var url = "https://general.example/api/users/" + userId + "/bodiesofwater?search=" + WebUtility.UrlEncode(searchTerm);
            (var species, var headers) = await _restApiService.GetPaginated<IList<BodyOfWaterSummaryModel>>(url, numberOfItems, 0, token, paginationTokenRequired: true, cancellationToken: cancellationToken);

            return (species, headers.PaginationToken);
        }

        public Task<(IList<AnglerSummaryModel>, string)> GetUserFollowerAnglersAsync(string userId, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // The URL already contains "?", so the paging parameters are joined with "&".
            var url = "angler/followers?followedUserId=" + userId;

            return GetPaginatedData<IList<AnglerSummaryModel>>(url, numberOfItems, token, cancellationToken);
        }
    }
}
