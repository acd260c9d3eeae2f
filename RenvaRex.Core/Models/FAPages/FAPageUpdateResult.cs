namespace RenvaRex.Core.Models.FAPages
{
    /// <summary>
    /// The page version after an update, and its local uri.
    /// </summary>
    public class FAPageUpdateResult
    {
        public int Version { get; set; }
        public string LocalUri { get; set; }
    }
}
