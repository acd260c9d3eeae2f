/*
 * Builds an item view model from a feature's feedback model and the user's own feedback on it.
 * Create makes a new item, while Update applies the same inputs to an existing item. Each of the
 * four callbacks receives the item and returns a Task, so the handlers for selecting a feature and
 * for toggling yes, no or unknown can run asynchronously.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Models.CommunityFeedback;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback.Utilities;

public interface IEntityFeatureFeedbackItemViewModelBuilder
{
    EntityFeatureFeedbackItemViewModel Create(EntityFeatureFeedback entityFeatureModel, UserEntityFeatureFeedback userEntityFeatureFeedbackModel, bool isEditMode, Func<EntityFeatureFeedbackItemViewModel, Task> featureSelectedAction, Func<EntityFeatureFeedbackItemViewModel, Task> yesToggleAction, Func<EntityFeatureFeedbackItemViewModel, Task> noToggleAction, Func<EntityFeatureFeedbackItemViewModel, Task> unknownToggleAction);
    void Update(EntityFeatureFeedbackItemViewModel entityFeatureFeedbackItemViewModel, EntityFeatureFeedback entityFeatureModel, UserEntityFeatureFeedback userEntityFeatureFeedbackModel, bool isEditMode, Func<EntityFeatureFeedbackItemViewModel, Task> featureSelectedAction, Func<EntityFeatureFeedbackItemViewModel, Task> yesToggleAction, Func<EntityFeatureFeedbackItemViewModel, Task> noToggleAction, Func<EntityFeatureFeedbackItemViewModel, Task> unknownToggleAction);
}
