namespace RenvaRex.Core.Models.Feed
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Common;
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// An entity a feed review prompt asks the user to rate.
    /// </summary>
    public class FeedItemReviewable
    {
        public string Id { get; set; }

        public EntityType Type { get; set; }

        public string Description { get; set; }

        public Media Photo { get; set; }

        public LocationInfo Location { get; set; }

        public IdDescription<string> Manufacturer { get; set; }

        public IdDescription<string> ProductGroup { get; set; }
    }
}
