/*
 * Categories for reporting a page, numbered explicitly 2, 3 and 5 to 10, so 4 is unused. The
 * values and member names match GroupReportTypes; only the last Display name differs between the
 * two.
 */
using System.ComponentModel.DataAnnotations;
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum FAPageReportTypes
    {
        [Display(Name = nameof(CopyrightOrTrademarkViolation))]
        CopyrightOrTrademarkViolation = 2,

        /// <summary>
        /// Other alone carries a DisplayItemOrder, with Order 100.
        /// </summary>
        [Display(Name = nameof(Other))] [DisplayItemOrder(Order = 100)]
        Other = 3,

        [Display(Name = nameof(VulgarRudeOrBadLanguage))]
        VulgarRudeOrBadLanguage = 5,

        [Display(Name = nameof(SexuallyExplicit))]
        SexuallyExplicit = 6,

        [Display(Name = nameof(HarassmentOrHateSpeech))]
        HarassmentOrHateSpeech = 7,

        [Display(Name = nameof(ThreateningViolentOrSuicidal))]
        ThreateningViolentOrSuicidal = 8,

        [Display(Name = nameof(SpamOrScam))]
        SpamOrScam = 9,

        /// <summary>
        /// The Display name PageShouldNotBeOnRenvaRex differs from the member name
        /// CommunityShouldNotBeOnRenvaRex, so the shown key and the identifier in code diverge.
        /// </summary>
        [Display(Name = "PageShouldNotBeOnRenvaRex")]
        CommunityShouldNotBeOnRenvaRex = 10
    }
}
