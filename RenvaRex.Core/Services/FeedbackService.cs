/*
 * Posts one Feedback object as the request body and completes when the call does, returning
 * nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Help;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Sends the user's feedback to api/feedback, signed in.
    /// </summary>
    public class FeedbackService : BaseRestApiService, IFeedbackService
    {
        public FeedbackService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restApiService, jsonService) { }

        public async Task SendFeedbackAsync(Feedback feedback, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/feedback";
            // The response is typed object and discarded, so callers learn only that the awaited
            // call finished.
            await _restApiService.Post<object, Feedback>(url, feedback, null, true, cancellationToken);
        }
    }
}
