namespace RenvaRex.Core.Models.Registration;

/// <summary>
/// The answer to a fishing region step: the chosen centre and radius.
/// </summary>
public record FishingRegionSelectionStepPost(string Id) : OnboardingStepPost(OnboardingStepType.FishingRegionSelection, Id)
{
    public Coordinate Center { get; set; }
    public int Radius { get; set; }
}
