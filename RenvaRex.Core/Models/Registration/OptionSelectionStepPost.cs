using System.Collections.Generic;

namespace RenvaRex.Core.Models.Registration;

/// <summary>
/// The answer to an option step: the ids of the chosen options.
/// </summary>
public record OptionSelectionStepPost(string Id) : OnboardingStepPost(OnboardingStepType.OptionSelection, Id)
{
    public List<string> Selection { get; set; } = new List<string>();
}
