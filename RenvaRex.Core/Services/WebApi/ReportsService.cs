/*
 * Reads report summaries in pages: the caller's own, a given user's, and those from users that
 * user follows. It also reads one report's detail and deletes a report. The list and detail
 * methods return the rest service's raw JResponse, so callers check Status themselves. DeleteAsync
 * goes through the base class, which checks connectivity and throws on failure.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Models.Reports;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.WebApi
{
    /// <summary>
    /// Allows handling the retrieveal of <see cref="Report"/>s.
    /// </summary>
    public class ReportsService : ApiService, IReportsService
    {
        public ILog Log { get; }

        public ReportsService(IRestService restService, ILog log, INetworking networking, IJsonService jsonService)
            : base(networking, restService, jsonService)
        {
            Log = log;
        }

        public Task<JResponse<ObservableCollection<ReportSummaryModel>>> GetMyReports(int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            var url = $"report?numberOfItems={numberOfItems}";

            // The pagination token is passed to the rest service as its own argument instead of
            // being added to the query the way the base paging helpers do.
            return _restService.GetRequestWithAuthorization<ObservableCollection<ReportSummaryModel>>(url, paginationToken, cancellationToken);
        }

        public Task<JResponse<ObservableCollection<ReportSummaryModel>>> GetUserReports(string userId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // userId is inserted into the path without encoding.
            var url = $"report/user/{userId}?numberOfItems={numberOfItems}";

            return _restService.GetRequestWithAuthorization<ObservableCollection<ReportSummaryModel>>(url, paginationToken, cancellationToken);
        }

        public Task<JResponse<ObservableCollection<ReportSummaryModel>>> GetFollowerReports(string userId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // This differs from GetUserReports only by the "/following" segment after the user id.
            var url = $"report/user/{userId}/following?numberOfItems={numberOfItems}";

            return _restService.GetRequestWithAuthorization<ObservableCollection<ReportSummaryModel>>(url, paginationToken, cancellationToken);
        }

        public Task<JResponse<Report>> GetReportDetail(string id, CancellationToken cancellationToken)
        {
            // Detail reads use the "report2" path, while deletion uses "report".
            var url = "report2" + "/" + id;

            return _restService.GetRequestWithAuthorization<Report>(url, cancellationToken);
        }

        public async Task<bool> DeleteAsync(string basicPostId, CancellationToken cancellationToken)
        {
            var url = "report" + "/" + basicPostId;

            // DeleteData checks connectivity first and throws on a Failed response.
            return await DeleteData<bool>(url, cancellationToken);
        }
    }
}
