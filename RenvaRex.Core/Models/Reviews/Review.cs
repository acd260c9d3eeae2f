namespace RenvaRex.Core.Models.Reviews
{
    using RenvaRex.Core.Models.Angler;
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// One user's review of an entity: 1 to 5 stars, optional text and the helpful votes it got.
    /// </summary>
    public class Review
    {
        public string Id { get; set; }

        public int Rating { get; set; }

        public string Text { get; set; }

        public long Date { get; set; }

        public bool IsEdited { get; set; }

        /// <summary>
        /// The signed-in user's vote on this review; null when not voted.
        /// </summary>
        public bool? IsHelpful { get; set; }

        public int HelpfulCount { get; set; }

        public int UnhelpfulCount { get; set; }

        public Reviewer User { get; set; }

        /// <summary>
        /// A copy to edit without touching this review; the author is shared.
        /// </summary>
        public Review Clone() => (Review)MemberwiseClone();

        /// <summary>
        /// The review's author; Id is blank for anonymous reviews.
        /// </summary>
        public class Reviewer
        {
            public string Id { get; set; }

            public string UserName { get; set; }

            public string FullName { get; set; }

            public Media Photo { get; set; }

            public MembershipLevels AccountLevel { get; set; }
        }
    }
}
