/*
 * Holds the summary fields of a report, such as title, angler, report type, creation and optional
 * update timestamps, image and location; its display name comes from the angler rather than the
 * title.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Models.Reports;

public class ReportSummaryModel : INameable, ICacheableEntity, IUpdatableEntity
{
    public ReportSummaryModel()
    {
    }

    public string Id { get; set; }

    public string Title { get; set; }

    public string AnglerName { get; set; }

    public IdDescription<int> ReportType { get; set; }

    public long CreationDate { get; set; }

    public long? UpdateDate { get; set; }

    public Media? AnglerImage { get; set; }

    public string? LocationName { get; set; }

    /// <summary>
    /// Yields AnglerName, not Title, converted to AttributedText.
    /// </summary>
    public AttributedText Name => AnglerName;
}
