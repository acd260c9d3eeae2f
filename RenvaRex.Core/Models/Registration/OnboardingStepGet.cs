namespace RenvaRex.Core.Models.Registration;

/// <summary>
/// An onboarding step as the server sends it; each step type has its own subtype with the data
/// the step shows.
/// </summary>
[Newtonsoft.Json.JsonConverter(typeof(OnboardingStepGetConverter))]
public class OnboardingStepGet
{
    public string Id { get; set; }
    public OnboardingStepType Type { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
}
