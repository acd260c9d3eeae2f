namespace RenvaRex.Core.Models.Feed
{
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// An entity recommended to the user, such as an angler to follow.
    /// </summary>
    public class FeedItemEntity
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Why it is recommended, e.g. "In your contacts".
        /// </summary>
        public string Description { get; set; }

        public Media Photo { get; set; }

        public bool IsFollowing { get; set; }
    }
}
