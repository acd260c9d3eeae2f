using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Marketing;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components;

/// <summary>
/// A screen's impression counting: the view reports what became visible (through the commands or
/// the methods) and each report goes to this component's own tracker, tagged with the screen.
/// </summary>
public class ImpressionTrackerViewModelComponent : IImpressionTrackerViewModelComponent
{
    private readonly IImpresionTracker _impresionTracker;

    public ImpressionTrackerViewModelComponent(IImpresionTracker impresionTracker)
    {
        _impresionTracker = impresionTracker;

        EntityBecameVisibleCommand = new MvxCommand<IImpressionTrackableEntity>(EntityBecameVisible);
        MediaBecameVisibleCommand = new MvxCommand<(Media media, IImpressionTrackableEntity entity)>(
            item => MediaBecameVisible(item.media, item.entity));
    }

    public IMvxCommand<IImpressionTrackableEntity> EntityBecameVisibleCommand { get; }

    public IMvxCommand<(Media media, IImpressionTrackableEntity entity)> MediaBecameVisibleCommand { get; }

    public void Initialize(string impressionTrackerTag)
    {
        _impresionTracker.Tag = impressionTrackerTag;
    }

    public void EntityBecameVisible(IImpressionTrackableEntity entity)
    {
        _impresionTracker.EntityBecameVisible(entity);
    }

    public void MediaBecameVisible(Media media, IImpressionTrackableEntity entity)
    {
        _impresionTracker.MediaBecameVisible(media, entity);
    }

    public void ClearTracker()
    {
        _impresionTracker.Clear();
    }
}
