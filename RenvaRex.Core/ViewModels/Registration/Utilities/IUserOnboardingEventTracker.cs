/*
 * Contract for tracking onboarding events from an OnboardingGet response and at onboarding start
 * and completion, each with a new-user flag.
 */
using RenvaRex.Core.Models.Registration;

namespace RenvaRex.Core.ViewModels.Registration.Utilities;

public interface IUserOnboardingEventTracker
{
    void TrackResponseEvents(OnboardingGet response);

    void TrackOnboardingStarted(bool isNewUser);

    void TrackOnboardingCompleted(bool isNewUser);
}
