namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// Raised when the selection made a new media item (e.g. an edited copy).
/// </summary>
public class MediaCreationEventArgs : EventArgs
{
    public MediaCreationEventArgs(IMediaPickerItem item)
    {
        Item = item;
    }

    public IMediaPickerItem Item { get; }
}
