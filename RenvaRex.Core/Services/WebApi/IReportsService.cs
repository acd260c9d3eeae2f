/*
 * Report lists come one page at a time, numberOfItems long and continued by paginationToken, each
 * wrapped in a JResponse; detail and delete work by id.
 */
using System.Collections.ObjectModel;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Models.Reports;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// Fishing reports: lists by author and detail.
/// </summary>
public interface IReportsService
{
    /// <summary>
    /// Takes no user id, unlike the two lists below.
    /// </summary>
    Task<JResponse<ObservableCollection<ReportSummaryModel>>> GetMyReports(int numberOfItems, string paginationToken, CancellationToken cancellationToken);

    Task<JResponse<ObservableCollection<ReportSummaryModel>>> GetUserReports(string userId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

    Task<JResponse<ObservableCollection<ReportSummaryModel>>> GetFollowerReports(string userId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

    Task<JResponse<Report>> GetReportDetail(string id, CancellationToken cancellationToken);

    /// <summary>
    /// Takes the basic post id and returns a bool.
    /// </summary>
    Task<bool> DeleteAsync(string basicPostId, CancellationToken cancellationToken);
}
