namespace RenvaRex.Core.Models.Reviews
{
    /// <summary>
    /// Rating totals of an entity: how many reviews, their average and the count per star.
    /// </summary>
    public class ReviewSummary
    {
        public int RatingCount { get; set; }

        public float Average { get; set; }

        public int Rating1Count { get; set; }

        public int Rating2Count { get; set; }

        public int Rating3Count { get; set; }

        public int Rating4Count { get; set; }

        public int Rating5Count { get; set; }

        public bool HasReviews => RatingCount > 0;
    }
}
