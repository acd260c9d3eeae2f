/*
 * Lists the newest legal documents and records the user's acceptance of a document identified by
 * type and version. Both methods return only Item1 of the REST call; for acceptance that value is
 * the boolean deserialized from the reply.
 */
using RenvaRex.Core.Models.Announcements;
using RenvaRex.Core.Services.Base;
using MvvmCross;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace RenvaRex.Core.Services.Announcements
{
    public class LegalDocumentsService : BaseRestApiService, ILegalDocumentsService
    {
        public LegalDocumentsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService) : base(networking, restApiService, jsonService)
        {
        }

        public async Task<bool> AcceptDocument(string type, string version, CancellationToken cancellationToken)
        {
            // Type and version become consecutive path segments, so type "terms" with version "3"
            // gives api/legal/terms/3.
            var endpoint = $"{Constants.Endpoints.General}api/legal/{type}/{version}";
            return (await _restApiService.Post<bool, object>(endpoint, null, null, true, cancellationToken)).Item1;
        }

        public async Task<IEnumerable<LegalDocument>?> CheckForNewLegalDocuments(CancellationToken cancellationToken)
        {
            string endpoint = $"{Constants.Endpoints.General}api/legal/newest";
            // The signature allows a null result, so callers should handle both null and an empty
            // sequence.
            return (await _restApiService.Get<IEnumerable<LegalDocument>>(endpoint, null, true, cancellationToken)).Item1;
        }
    }
}
