/*
 * Onboarding flow: fetch the first step, then save each step; every save returns data in the same
 * shape as the first step.
 */
using RenvaRex.Core.Models.Registration;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services;

public interface IUserOnboardingService
{
    Task<OnboardingGet> GetFirstOnboardingStep(CancellationToken cancellationToken);

    Task<OnboardingGet> SaveOnboardingStep(OnboardingStepPost stepData, CancellationToken cancellationToken);
}
