/*
 * Abstract record that passes its step type and id straight to OnboardingStepId.
 */
using System;

namespace RenvaRex.Core.Models.Registration {
    public abstract record OnboardingStepPost(OnboardingStepType Type,string Id) : OnboardingStepId(Type,Id);
}
