namespace RenvaRex.Core.Services.Base
{
    /// <summary>
    /// Headers of the paging protocol used by IRestApiService.GetPaginated. A page request sends
    /// the page size, the pagination mode and, when it has one, the token of the page; the answer
    /// names the next page's token (none on the last page). The mode is the int argument of
    /// GetPaginated: a feed direction, an API version, or one of the header schemes below.
    /// </summary>
    public static class PaginationHeaderNames
    {
        public const string Token = "X-Pagination-Token";

        public const string NumberOfItems = "X-Pagination-NumberOfItems";

        public const string Mode = "X-Pagination-Mode";

        /// <summary>
        /// "false" in an answer when no older items follow.
        /// </summary>
        public const string MoreOlder = "X-Pagination-MoreOlder";

        public const string ResponseId = "X-Response-Id";

        public const string AdsPlacementIndex = "X-Ads-Placement-Index";

        /// <summary>
        /// Mode of lists paged in a fixed order (entity media).
        /// </summary>
        public const int Order = 3;

        /// <summary>
        /// Mode of lists whose token is a delimiter of the last item sent (records).
        /// </summary>
        public const int MobileDelimiter = 4;
    }
}
