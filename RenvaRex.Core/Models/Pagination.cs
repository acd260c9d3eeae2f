namespace RenvaRex.Core.Models
{
    /// <summary>
    /// Paging state sent back with a page: the token for the next call and whether more items exist
    /// in each direction (null when the server did not say).
    /// </summary>
    public class Pagination
    {
        public string Token { get; set; }

        public bool? HasMoreOlderResults { get; set; }

        public bool? HasMoreNewerResults { get; set; }
    }
}
