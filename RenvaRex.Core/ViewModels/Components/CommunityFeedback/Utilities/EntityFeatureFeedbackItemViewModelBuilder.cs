/*
 * Creates a feature row and fills it from a community feature and the user's optional answer.
 * Create only makes an empty row and hands it to Update, so refreshing an existing row runs the
 * same code. Each of the four actions is wrapped into a command bound to that row.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.CommunityFeedback;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback.Utilities;

/// <summary>
/// Fills a feature row from the community's answers and the user's own answer; the row's
/// commands hand the row to the given actions.
/// </summary>
public class EntityFeatureFeedbackItemViewModelBuilder : IEntityFeatureFeedbackItemViewModelBuilder
{
    public EntityFeatureFeedbackItemViewModel Create(EntityFeatureFeedback entityFeatureModel, UserEntityFeatureFeedback userEntityFeatureFeedbackModel, bool isEditMode, Func<EntityFeatureFeedbackItemViewModel, Task> featureSelectedAction, Func<EntityFeatureFeedbackItemViewModel, Task> yesToggleAction, Func<EntityFeatureFeedbackItemViewModel, Task> noToggleAction, Func<EntityFeatureFeedbackItemViewModel, Task> unknownToggleAction)
    {
        var item = new EntityFeatureFeedbackItemViewModel();
        Update(item, entityFeatureModel, userEntityFeatureFeedbackModel, isEditMode, featureSelectedAction, yesToggleAction, noToggleAction, unknownToggleAction);
        return item;
    }

    public void Update(EntityFeatureFeedbackItemViewModel entityFeatureFeedbackItemViewModel, EntityFeatureFeedback entityFeatureModel, UserEntityFeatureFeedback userEntityFeatureFeedbackModel, bool isEditMode, Func<EntityFeatureFeedbackItemViewModel, Task> featureSelectedAction, Func<EntityFeatureFeedbackItemViewModel, Task> yesToggleAction, Func<EntityFeatureFeedbackItemViewModel, Task> noToggleAction, Func<EntityFeatureFeedbackItemViewModel, Task> unknownToggleAction)
    {
        var item = entityFeatureFeedbackItemViewModel;
        item.FeatureId = entityFeatureModel.FeatureId;
        item.Name = entityFeatureModel.Name;
        // The summary counts only yes and no answers. A feature with YesCount 12 and NoCount 3
        // reads "12 yes · 3 no".
        item.SummaryText = $"{entityFeatureModel.YesCount} yes · {entityFeatureModel.NoCount} no";
        item.IsEditMode = isEditMode;
        // With no user answer the row's Answer is null, so none of IsYes, IsNo and IsUnknown is
        // true.
        item.Answer = userEntityFeatureFeedbackModel?.Answer;
        item.SelectedCommand = Command(item, featureSelectedAction);
        item.YesCommand = Command(item, yesToggleAction);
        item.NoCommand = Command(item, noToggleAction);
        item.UnknownCommand = Command(item, unknownToggleAction);
    }

    /// <summary>
    /// A null action gives a null command rather than one that does nothing. The lambda captures
    /// the row, so running the command passes this same row to the action.
    /// </summary>
    private static FAMvxAsyncCommand Command(EntityFeatureFeedbackItemViewModel item, Func<EntityFeatureFeedbackItemViewModel, Task> action) =>
        action == null ? null : new FAMvxAsyncCommand(() => action(item));
}
