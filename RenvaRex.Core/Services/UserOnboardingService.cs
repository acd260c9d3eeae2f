/*
 * Reads and saves onboarding steps through the shared REST service, with both calls using one
 * endpoint URL and differing only in HTTP verb.
 */
using RenvaRex.Core.Models.Registration;
using RenvaRex.Core.Services.Base;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public class UserOnboardingService : BaseRestApiService, IUserOnboardingService
    {
        public UserOnboardingService(
            INetworking networking,
            IRestApiService restApiService,
            IJsonService jsonService) : base(networking, restApiService, jsonService)
        {
        }

        public async Task<OnboardingGet> GetFirstOnboardingStep(CancellationToken cancellationToken)
        {
            var uriString = "https://general.renvarex.example/api/account/onboarding";

            // Only the tuple's first element is returned, and its other elements are dropped.
            var data = await _restApiService.Get<OnboardingGet>(uriString, null, true, cancellationToken);

            return data.Item1;
        }

        public async Task<OnboardingGet> SaveOnboardingStep(OnboardingStepPost stepData, CancellationToken cancellationToken)
        {
            var uriString = "https://general.renvarex.example/api/account/onboarding";

            // The cast gives null a type, so the call binds to the Post overload that takes a
            // string dictionary.
            var data = await _restApiService.Post<OnboardingGet, OnboardingStepPost>(uriString, stepData, (Dictionary<string, string>)null, true, cancellationToken);

            // The POST reply is read as OnboardingGet, the same type the GET returns.
            return data.Item1;
        }
    }
}
