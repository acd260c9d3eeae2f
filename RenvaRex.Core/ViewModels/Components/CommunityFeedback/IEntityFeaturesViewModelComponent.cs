/*
 * A component that shows feedback on an entity's features as a list of item view models. The list
 * is shown as either read-only or editable, with loading, expand/collapse and contribute state for
 * binding. One Initialize loads by entity id and type and honours a cancellation token. The other
 * takes feature feedback and the user's own feedback that were already fetched. Both take a
 * nullable forceMode and separate maximum item counts for the read and edit modes.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.CommunityFeedback;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

public interface IEntityFeaturesViewModelComponent
{
    IEnumerable<EntityFeatureFeedbackItemViewModel> Items { get; }
    string ContributeText { get; }
    bool ShowContributeMessage { get; }
    bool IsLoading { get; }
    bool ShowEditList { get; }
    bool ShowReadonlyList { get; }
    bool ShowExpandToggle { get; }
    string ExpandToggleText { get; }
    bool IsExpanded { get; }
    IMvxCommand ContributeCommand { get; }
    IMvxCommand ToggleExpandCommand { get; }
    IMessageViewModelComponent MessageViewModelComponent { get; }
    Task Initialize(string entityId, EntityType entityType, EntityFeaturesMode? forceMode, int maxFeaturesCountRead, int maxFeaturesCountEdit, CancellationToken cancellationToken);
    Task Initialize(string entityId, EntityType entityType, EntityFeaturesMode? forceMode, int maxFeaturesCountRead, int maxFeaturesCountEdit, IEnumerable<EntityFeatureFeedback> entityFeaturesFeedback, IEnumerable<UserEntityFeatureFeedback> userFeaturesFeedback);
    void ViewDestroy();
}
