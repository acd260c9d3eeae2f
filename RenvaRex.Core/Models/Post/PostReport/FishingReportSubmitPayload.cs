using RenvaRex.Core.Models.Post.Reports;

namespace RenvaRex.Core.Models.Post.PostReport;

/// <summary>
/// Create or update body for a fishing report.
/// </summary>
public class FishingReportSubmitPayload : PostSubmitPayload
{
    public FishingReportSubmitPayload(Report post) : base(post)
    {
    }
}
