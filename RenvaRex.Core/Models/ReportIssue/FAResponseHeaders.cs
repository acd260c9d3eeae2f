namespace RenvaRex.Core.Models.ReportIssue
{
    /// <summary>
    /// The response headers the services read: paging token and direction, response id and ad
    /// placement.
    /// </summary>
    public class FAResponseHeaders
    {
        public string PaginationToken { get; set; }

        /// <summary>
        /// Null when the server did not say whether older items exist.
        /// </summary>
        public bool? PaginationMoreOlder { get; set; }

        public string ResponseId { get; set; }

        public int? AdsPlacementIndex { get; set; }
    }
}
