namespace RenvaRex.Core.Models.Registration;

/// <summary>
/// Identifies one onboarding step by its kind and id; step data sent and received builds on it.
/// </summary>
public record OnboardingStepId(OnboardingStepType Type, string Id);
