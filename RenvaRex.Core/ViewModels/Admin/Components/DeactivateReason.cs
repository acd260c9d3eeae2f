/*
 * Each reason's display name is its member name, and the numbers start at 1, so no reason has the
 * value 0.
 */
using System.ComponentModel.DataAnnotations;
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.ViewModels.Admin.Components;

/// <summary>
/// Why an admin suspends or terminates an account.
/// </summary>
public enum DeactivateReason
{
    [Display(Name = nameof(SpamOrScam))]
    SpamOrScam = 1,

    [Display(Name = nameof(VulgarRudeOrBadLanguage))]
    VulgarRudeOrBadLanguage = 2,

    [Display(Name = nameof(SexuallyExplicit))]
    SexuallyExplicit = 3,

    [Display(Name = nameof(HarassmentOrHateSpeech))]
    HarassmentOrHateSpeech = 4,

    [Display(Name = nameof(ThreateningViolentOrSuicidal))]
    ThreateningViolentOrSuicidal = 5,

    /// <summary>
    /// Only Other carries an item order, of 100, while the rest have none.
    /// </summary>
    [Display(Name = nameof(Other))] [DisplayItemOrder(Order = 100)]
    Other = 6,
}
