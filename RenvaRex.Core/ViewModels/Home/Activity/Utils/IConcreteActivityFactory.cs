/*
 * Turns a general activity summary into a concrete post or angler activity, or into whatever
 * concrete type CreateConcreteActivity returns.
 */
using RenvaRex.Core.Models.Activity;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils;

public interface IConcreteActivityFactory
{
    PostActivity CreatePostActivity(ActivitySummaryModel activity);
    AnglerActivity CreateAnglerActivity(ActivitySummaryModel activity);
    ActivitySummaryModel CreateConcreteActivity(ActivitySummaryModel activity);
}
