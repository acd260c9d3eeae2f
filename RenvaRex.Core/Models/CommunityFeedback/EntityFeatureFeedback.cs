namespace RenvaRex.Core.Models.CommunityFeedback
{
    /// <summary>
    /// The community's answers about one feature of an entity (e.g. a boat ramp at a water): its
    /// name and how many said yes and no.
    /// </summary>
    public class EntityFeatureFeedback
    {
        public int FeatureId { get; set; }

        public string Name { get; set; }

        public int YesCount { get; set; }

        public int NoCount { get; set; }
    }
}
