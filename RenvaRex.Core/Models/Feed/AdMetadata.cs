namespace RenvaRex.Core.Models.Feed
{
    /// <summary>
    /// Extra content of a feed ad, fetched by the ad's id and copied into its feed item.
    /// </summary>
    public class AdMetadata
    {
        public int LikesCount { get; set; }

        public int CommentsCount { get; set; }

        public int ShareCount { get; set; }

        /// <summary>
        /// The signed-in user liked the ad.
        /// </summary>
        public bool LikeFlag { get; set; }
    }
}
