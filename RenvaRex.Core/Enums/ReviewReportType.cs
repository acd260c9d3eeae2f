/*
 * Lists reasons for reporting a review, each with a Display name equal to its member name.
 */
using System.ComponentModel.DataAnnotations;
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum ReviewReportType
    {
        [Display(Name = "SpamOrScam")]
        SpamOrScam = 1,

        [Display(Name = "VulgarRudeOrBadLanguage")]
        VulgarRudeOrBadLanguage = 3,

        [Display(Name = "SexuallyExplicit")]
        SexuallyExplicit = 4,

        [Display(Name = "HarassmentOrHateSpeech")]
        HarassmentOrHateSpeech = 5,

        [Display(Name = "ThreateningViolentOrSuicidal")]
        ThreateningViolentOrSuicidal = 6,

        /// <summary>
        /// Other keeps code 2 though it is declared last; its DisplayItemOrder of 100 is separate
        /// from that numeric code.
        /// </summary>
        [Display(Name = "Other")]
        [DisplayItemOrder(Order = 100)]
        Other = 2,
    }
}
