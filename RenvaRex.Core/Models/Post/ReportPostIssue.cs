using System.ComponentModel.DataAnnotations;
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// A user's report against a post: the post, the chosen reason and the free text.
/// </summary>
public class ReportPostIssue
{
    public ReportPostIssue(string postId, int postType, int reportType, string text, string userId)
    {
        PostId = postId;
        PostType = postType;
        ReportType = reportType;
        Text = text;
        UserId = userId;
    }

    public string PostId { get; set; }

    /// <summary>
    /// The post's EntityType value.
    /// </summary>
    public int PostType { get; set; }

    /// <summary>
    /// A <see cref="ReportTypes"/> value.
    /// </summary>
    public int ReportType { get; set; }

    public string Text { get; set; }

    public string UserId { get; set; }

    public enum ReportTypes
    {
        [Display(Name = nameof(CopyrightOrTrademarkViolation))]
        CopyrightOrTrademarkViolation = 2,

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
        SpamOrScam = 9
    }
}
