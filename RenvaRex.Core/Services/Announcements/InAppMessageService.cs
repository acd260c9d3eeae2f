/*
 * Reads the pending in-app messages and reports that one has been seen, both against the general
 * API base. The list call returns only the body (Item1). The impression call ignores what the post
 * returns, but because it is awaited, any exception or cancellation still reaches the caller.
 */
using RenvaRex.Core.Models.Announcements;
using RenvaRex.Core.Services.Base;
using MvvmCross;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace RenvaRex.Core.Services.Announcements
{
    public class InAppMessageService : BaseRestApiService, IInAppMessageService
    {
        public InAppMessageService(INetworking networking, IRestApiService restApiService, IJsonService jsonService) : base(networking, restApiService, jsonService)
        {
        }

        public async Task<IList<InAppMessage>?> GetPendingInAppMessages(CancellationToken cancellationToken)
        {
            var endpoint = $"{Constants.Endpoints.General}api/inappmessages";
            return (await _restApiService.Get<IList<InAppMessage>>(endpoint, null, true, cancellationToken)).Item1;
        }

        public async Task PostInAppMessageImpression(string id, CancellationToken cancellationToken)
        {
            // The message id becomes the path segment before /seen.
            var endpoint = $"{Constants.Endpoints.General}api/inappmessages/{id}/seen";
            await _restApiService.Post<object, object>(endpoint, null, null, true, cancellationToken);
        }
    }
}
