/*
 * Named, typed and identified entity that carries a review summary and a flag for having reviews.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Models;
    using RenvaRex.Core.Models.Reviews;
    using RenvaRex.Core.Models.Text;

    public interface IReviewEnabledEntity : IId, IEntityType, INameable
    {
        ReviewSummary ReviewSummary { get; }

        bool HasReviews { get; }
    }
}
