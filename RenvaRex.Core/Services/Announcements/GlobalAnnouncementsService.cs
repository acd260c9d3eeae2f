/*
 * Wraps the announcement endpoints under the general API base: it fetches the current announcement
 * or one by id, and posts the user's response to an announcement. Both fetch methods take the body
 * (Item1) and copy the ResponseId from the response headers (Item2) onto the returned model, so
 * later code can tie the announcement to the response that delivered it.
 */
using RenvaRex.Core.Models.Announcements;
using RenvaRex.Core.Services.Base;
using MvvmCross;
using System.Threading;
using System.Threading.Tasks;
namespace RenvaRex.Core.Services.Announcements
{
    public class GlobalAnnouncementsService : BaseRestApiService, IGlobalAnnouncementsService
    {
        public GlobalAnnouncementsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService) : base(networking, restApiService, jsonService)
        {
        }

        public async Task<GlobalAnnouncement?> GetCurrentAnnouncement(CancellationToken cancellationToken)
        {
            var endpoint = $"{Constants.Endpoints.General}api/announcement/";
            var result = await _restApiService.Get<GlobalAnnouncement>(endpoint, null, true, cancellationToken);
            var response = result.Item1;
            var headers = result.Item2;
            // A null body is returned as is with no copy; null headers leave ResponseId null
            // because of the null-conditional access.
            if (response != null)
                response.ResponseId = headers?.ResponseId;
            return response;
        }

        public async Task<GlobalAnnouncement?> GetAnnouncement(string id, CancellationToken cancellationToken)
        {
            var endpoint = $"{Constants.Endpoints.General}api/announcement/{id}";
            var result = await _restApiService.Get<GlobalAnnouncement>(endpoint, null, true, cancellationToken);
            var response = result.Item1;
            var headers = result.Item2;
            if (response != null)
                response.ResponseId = headers?.ResponseId;
            return response;
        }

        public async Task<object?> PostAnnouncementAction(string id, GlobalAnnouncementActions action, CancellationToken cancellationToken)
        {
            // The action is sent as its underlying integer in the query string, so an action whose
            // value is 2 gives ?response=2; the request has no body and only Item1 of the result
            // is returned.
            var endpoint = $"{Constants.Endpoints.General}api/announcement/{id}?response={(int)action}";
            return (await _restApiService.Post<object, object>(endpoint, null, null, true, cancellationToken)).Item1;
        }
    }
}
