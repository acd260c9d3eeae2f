/*
 * Categories for reporting a comment, each with a Display name equal to its member name. Values
 * are set explicitly with a gap (4, 5, then 7 to 10), so a new member needs an unused number.
 */
using System.ComponentModel.DataAnnotations;
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum CommentReportTypes
    {
        [Display(Name = nameof(SpamOrScam))]
        SpamOrScam = 4,

        /// <summary>
        /// Other is the only member given a DisplayItemOrder, with Order 100.
        /// </summary>
        [Display(Name = nameof(Other))] [DisplayItemOrder(Order = 100)]
        Other = 5,

        [Display(Name = nameof(VulgarRudeOrBadLanguage))]
        VulgarRudeOrBadLanguage = 7,

        [Display(Name = nameof(SexuallyExplicit))]
        SexuallyExplicit = 8,

        [Display(Name = nameof(HarassmentOrHateSpeech))]
        HarassmentOrHateSpeech = 9,

        [Display(Name = nameof(ThreateningViolentOrSuicidal))]
        ThreateningViolentOrSuicidal = 10
    }
}
