/*
 * Declares the asynchronous angler operations. Every method takes a CancellationToken. The paged
 * lookups return their items together with a string token, which the caller keeps for the next
 * request. The following and follower lookups take the same parameters as the ones in
 * IFollowServiceNew but return IEnumerable instead of IList.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.FishSpecies;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Angler profiles, search, contacts, invitations, follows, blocks and recommendations.
    /// </summary>
    public interface IAnglersService
    {
        /// <summary>
        /// Looks up a profile by id; GetUserProfileByUsername below returns the same model, found
        /// by username instead.
        /// </summary>
        Task<AnglerDetailModel> GetUserProfile(string userId, CancellationToken cancellationToken);

        Task<AnglerDetailModel> GetUserProfileByUsername(string username, CancellationToken cancellationToken);

        /// <summary>
        /// Leaves out the members named by excludeMembersOf. The returned string goes back in as
        /// paginationToken for the next page.
        /// </summary>
        Task<(IEnumerable<AnglerSummaryModel>, string)> SearchAnglers(string searchText, string excludeMembersOf, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        /// <summary>
        /// The user's Facebook friends who use the app, found with their Facebook access token.
        /// </summary>
        Task<JResponse<IList<AnglerSummaryModel>>> GetAnglersFromFacebook(string facebookAccessToken, bool excludeFollowings, string excludeMembersOf, CancellationToken cancellationToken);

        /// <summary>
        /// Takes phone numbers and emails mixed in one sequence. Unlike the search, it returns one
        /// list with no paging token.
        /// </summary>
        Task<IList<ContactAnglerSummaryModel>> GetAnglersFromContacts(IEnumerable<string> phonesAndEmails, bool includeFollowed, string excludeMembersOf, CancellationToken cancellationToken);

        /// <summary>
        /// Returns feed entities rather than angler summaries. The contacts' emails and phones go
        /// along with the request.
        /// </summary>
        Task<IEnumerable<FeedItemEntity>> GetRecommendedAnglers(int numberOfItems, IEnumerable<string> emailsAndPhones, CancellationToken cancellationToken);

        /// <summary>
        /// This overload carries an InviteContext and its contextId with the invitation; the
        /// overload below sends only the message and the recipients.
        /// </summary>
        Task<bool> SendInvitations(string message, InviteContext inviteContext, string contextId, IEnumerable<string> emailsAndPhones, CancellationToken cancellationToken);

        Task<bool> SendInvitations(string message, IEnumerable<string> emailsAndPhones, CancellationToken cancellationToken);

        Task<bool> InviteToGroup(string userId, string groupId, CancellationToken cancellationToken);

        /// <summary>
        /// reportReasonType is a plain int rather than an enum. The cancellation token is optional
        /// here, unlike in the other methods.
        /// </summary>
        Task<string> ReportAnglerIssue(string userId, int reportReasonType, string reason, CancellationToken cancellationToken = default);

        /// <summary>
        /// followFlag is the current state: true unfollows, false follows.
        /// </summary>
        Task<bool> ToggleFollowAsync(string anglerId, bool followFlag, CancellationToken cancellationToken);

        /// <summary>
        /// entityType chooses the kind of followed entity, which is why the list holds
        /// IFollowableEntity values. The typed methods below return concrete summary models
        /// instead.
        /// </summary>
        Task<(IList<IFollowableEntity>, string)> GetUserFollowingAsync(EntityType entityType, string userId, string searchTerm, string excludeMembersOf, int numberItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IEnumerable<AnglerSummaryModel>, string)> GetUserFollowingAnglersAsync(string userId, string searchTerm, string excludeMembersOf, int numberOfItems, string token, CancellationToken cancellationToken);

        Task<(IEnumerable<FishSpeciesSummaryModel>, string)> GetUserFollowingFishSpeciesAsync(string userId, string searchTerm, int numberOfItems, string token, CancellationToken cancellationToken);

        Task<(IEnumerable<BodyOfWaterSummaryModel>, string)> GetUserFollowingBodiesOfWaterAsync(string userId, string searchTerm, int numberOfItems, string token, CancellationToken cancellationToken);

        Task<(IEnumerable<AnglerSummaryModel>, string)> GetUserFollowerAnglersAsync(string userId, int numberOfItems, string token, CancellationToken cancellationToken);

        /// <summary>
        /// BlockUser and UnblockUser return no result, so the caller learns of a failure only
        /// through the task.
        /// </summary>
        Task BlockUser(string userId, CancellationToken cancellationToken);

        Task UnblockUser(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the entity type as well as the id, so the same call removes recommendations of any
        /// EntityType.
        /// </summary>
        Task<bool> RemoveRecommendation(EntityType entityType, string entityId, CancellationToken cancellationToken);
    }
}
