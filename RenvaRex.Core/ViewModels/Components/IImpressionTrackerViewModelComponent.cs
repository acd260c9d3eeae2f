/*
 * Impression tracking under a tag given to Initialize. An entity, or a media item within an
 * entity, is reported when it becomes visible, either by calling a method directly or through the
 * matching command.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Marketing;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components;

public interface IImpressionTrackerViewModelComponent
{
    IMvxCommand<IImpressionTrackableEntity> EntityBecameVisibleCommand { get; }
    IMvxCommand<(Media media, IImpressionTrackableEntity entity)> MediaBecameVisibleCommand { get; }

    void Initialize(string impressionTrackerTag);
    void EntityBecameVisible(IImpressionTrackableEntity entity);
    void MediaBecameVisible(Media media, IImpressionTrackableEntity entity);
    void ClearTracker();
}
