using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Reviews;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages.Reviews
{
    /// <summary>
    /// Sent after the user created, edited or deleted a review of an entity. PreviousRating is the
    /// rating the review had before an edit, null for a new review.
    /// </summary>
    public class ReviewMessage : MvxMessage
    {
        public enum CUDAction
        {
            Create,
            Update,
            Delete
        }

        public ReviewMessage(object sender, Review review, CUDAction action, EntityType entityType, string entityId, int? previousRating = null)
            : base(sender)
        {
            Review = review;
            Action = action;
            EntityType = entityType;
            EntityId = entityId;
            PreviousRating = previousRating;
        }

        public Review Review { get; }

        public CUDAction Action { get; }

        public EntityType EntityType { get; }

        public string EntityId { get; }

        public int? PreviousRating { get; }
    }
}
