namespace RenvaRex.Core.Models.CommunityFeedback
{
    using RenvaRex.Core.ViewModels.Components.CommunityFeedback;

    /// <summary>
    /// The signed-in user's answer about one feature of an entity.
    /// </summary>
    public class UserEntityFeatureFeedback
    {
        public int FeatureId { get; set; }

        public EntityFeatureFeedbackAnswer Answer { get; set; }
    }
}
