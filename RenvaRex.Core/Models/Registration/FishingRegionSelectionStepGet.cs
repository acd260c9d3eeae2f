namespace RenvaRex.Core.Models.Registration;

/// <summary>
/// The fishing region step: the region currently set, as centre and radius.
/// </summary>
public class FishingRegionSelectionStepGet : OnboardingStepGet
{
    public Coordinate Center { get; set; }
    public int? Radius { get; set; }
}
